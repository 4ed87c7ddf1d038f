/*
 * Matches the elements of two ladder diagrams and marks their differences by color. The
 * constructor flattens each diagram row by row into its non-null elements and cuts off the equal
 * runs at both ends; Compare must then be called to align the rest. ALG_B scores one half of X
 * against Y in two rows of memory, and ALG_C splits Y where the two half scores sum highest and
 * recurses on both sides. Aligned elements are linked through Pair; X-only turn pink, Y-only
 * green-yellow, mismatched pairs cyan.
 */
using System.Windows.Forms;
using System.Drawing;
using MelbeDor.Elements;

namespace MelbeDor
{
	class LongestCommonSequence
	{
		public LadderElement[] X;
		public LadderElement[] Y;
		int[,] K;
		int[] L1, L2;
		public LongestCommonSequence(LadderDiagramCtrl a, LadderDiagramCtrl b)
		{
			X = CreateSequence(a);
			Y = CreateSequence(b);
			int minLength = System.Math.Min(X.Length, Y.Length);
			int first = minLength;
			int Xlast = 0, Ylast = 0;
			for (int i = 0; i < minLength; i++)
			{
				if (!X[i].Compare(Y[i]))
				{
					first = i;
					break;
				}
			}
			// Xlast and Ylast are set before each test, so they end one past the last differing
			// element. Example: X=[a,b,c,d], Y=[a,e,d] give first=1, then d=d, then c≠e stops with
			// Xlast=3, Ylast=2, leaving X=[b,c] and Y=[e].
			for (int i = 1; i <= minLength; i++)
			{
				Xlast = X.Length - i + 1;
				Ylast = Y.Length - i + 1;
				if (!X[X.Length - i].Compare(Y[Y.Length - i]))
				{
					break;
				}
			}
            // Trimmed prefix and suffix elements get no color and no Pair; if no middle remains,
            // both full arrays are kept.
            if (Xlast > first && Ylast > first)
            {
	            int xlen = Xlast - first;
	            int ylen = Ylast - first;
	
	            if (xlen < 0) { xlen = 0; }
	            if (ylen < 0) { ylen = 0; }
	
	            LadderElement[] X1 = new LadderElement[xlen];
	            LadderElement[] Y1 = new LadderElement[ylen];
	            for (int i = 0; i < xlen; i++) { X1[i] = X[first + i]; }
	            for (int i = 0; i < ylen; i++) { Y1[i] = Y[first + i]; }
	
	            X = X1;
	            Y = Y1;
            }
		}
		/// <summary>
		/// L1 and L2 are sized to the full Y, so every recursive call can reuse them.
		/// </summary>
		public void Compare()
		{
			int m = X.Length;
			int n = Y.Length;
			K = new int[2, n + 1];
			L1 = new int[n + 1];
			L2 = new int[n + 1];
			ALG_C(m, n, 0, 0);
		}
		private LadderElement[] CreateSequence(LadderDiagramCtrl ldc)
		{
			int numX = ldc.GetArraySizeX();
			int numY = ldc.GetArraySizeY();
			int count = 0;
			for (int y = 0; y < numY; y++)
			{
				for (int x = 0; x < numX; x++)
				{
					if (ldc.Elements[x, y] != null) count++;
				}
			}
			LadderElement[] le = new LadderElement[count];
			count = 0;
			for (int y = 0; y < numY; y++)
			{
				for (int x = 0; x < numX; x++)
				{
					if (ldc.Elements[x, y] != null)
					{
						le[count] = ldc.Elements[x, y];
						count++;
					}
				}
			}
			return le;
		}
		void Green(int index)
		{
			Y[index].BackColor = Color.GreenYellow;
		}
		void Red(int index)
		{
			X[index].BackColor = Color.Pink;
		}
		void Blue(int index, bool first)
		{
			if (first)
			{
				X[index].BackColor = Color.Cyan;
			}
			else
			{
				Y[index].BackColor = Color.Cyan;
			}
		}
		void SetPair(int a, int b)
		{
			X[a].Pair = Y[b];
			Y[b].Pair = X[a];
		}
		/// <summary>
		/// Scores are +2 for a match, -2 for a gap and -3 for a substitution; LL receives the final
		/// row, the best score of these m X elements against each prefix of the n Y elements, or
		/// against suffixes when reverse is set.
		/// </summary>
		void ALG_B(int m, int n, int A, int B, ref int[] LL, bool reverse)
		{
			K[1, 0] = 0;
			for (int j = 0; j < n; j++) { K[1, j + 1] = K[1, j] - 2; }
			for (int i = 0; i < m; i++)
			{
				for (int j = 0; j < n + 1; j++) { K[0, j] = K[1, j]; }
				K[1, 0] = (i + 1) * -2;
				for (int j = 0; j < n; j++)
				{
					if (Compare(A, m, i, B, n, j, reverse))
					{
						K[1, j + 1] = K[0, j] + 2;
					}
					else
					{
						K[1, j + 1] = System.Math.Max(System.Math.Max(K[1, j], K[0, j + 1]) - 2, K[0, j] - 3);
					}
				}
			}
			for (int j = 0; j < n + 1; j++)
			{
				LL[j] = K[1, j];
			}
		}
		void ALG_C(int m, int n, int A, int B)
		{
			//Base
			if ((m > 0) && ((n == 0)))
			{
				for (int i = 0; i < m; i++) { Red(A + i); }
				return;
			}
			if (m == 0)
			{
				for (int i = 0; i < n; i++) { Green(B + i); }
				return;
			}
			// A single pair is always linked, and colored cyan on both sides when the elements
			// differ.
			if ((m == 1) && (n == 1))
			{
				SetPair(A, B);
				if (Compare(A, m, 0, B, n, 0, false))
				{
					SetPair(A, B);
				}
				else
				{
					Blue(A, true);
					Blue(B, false);
					SetPair(A, B);
				}
				return;
			}
			// Only the first matching Y element is paired with X[A]; the rest are only in Y.
			if ((m == 1) && (n > 0))
			{
				bool foundMatch = false;
				for (int i = 0; i < n; i++)
				{
					if (!foundMatch && Compare(A, m, 0, B, n, i, false))
					{
						SetPair(A, B + i);
						foundMatch = true;
					}
					else
					{
						Green(B + i);
					}
				}
                if (!foundMatch)
                {
                    Red(A);
                }
				return;
			}
			// For each column i, L1[i] scores the first half of X against the first i Y elements
			// and L2[n-i] scores the second half against the rest; the lowest i with the highest
			// sum splits Y.
			int q = m / 2;
			ALG_B(q, n, A, B, ref L1, false);
			ALG_B(m - q, n, A + q, B, ref L2, true);
			int qMax = 0;
			int Lmax = L1[0] + L2[n - 0];
			for (int i = 0; i < n + 1; i++)
			{
				int LS = L1[i] + L2[n - i];
				if (LS > Lmax)
				{
					Lmax = LS;
					qMax = i;
				}
			}
			int qfirst = 0;
			for (int i = 0; i < n + 1; i++)
			{
				int LS = L1[i] + L2[n - i];
				if ((LS == Lmax) && (i <= qMax))
				{
					qfirst = i;
					break;
				}
			}
			ALG_C(q, qfirst, A, B);
			ALG_C(m - q, n - qfirst, A + q, B + qfirst);
		}
		/// <summary>
		/// With reverse, i and j count back from the ends of the current ranges, so ALG_B scores
		/// suffixes with the same loop.
		/// </summary>
		bool Compare(int A, int m, int i, int B, int n, int j, bool reverse)
		{
			if (reverse)
			{
				return X[A + m - i - 1].Compare(Y[B + n - j - 1]);
			}
			return X[A + i].Compare(Y[B + j]);
		}
	}
}
