/*
 * Holds an integer grid position and tests whether it falls inside the rectangle spanned by two
 * corners.
 */
namespace MelbeDor
{
	/// <summary>
	/// Summary description for MatrixCoord.
	/// </summary>
	public class MatrixCoord
	{
		public int X;
		public int Y;
		
		public MatrixCoord(int xcoord,int ycoord)
		{
			X=xcoord; Y=ycoord;
		}

		/// <summary>
		/// Bounds are inclusive and the corners may come in either order: (3,3) lies between (5,2)
		/// and (1,4).
		/// </summary>
		public bool Between(MatrixCoord a,MatrixCoord b)
		{
			return ((a.X <= X && X <= b.X) || 
				(a.X >= X && X >= b.X)
				) && 
				(
				(a.Y <= Y && Y <= b.Y) || 
				(a.Y >= Y && Y >= b.Y));
		}
	}
}
