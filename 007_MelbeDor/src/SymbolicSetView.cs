/*
 * Shows live PLC memory values next to each symbol in a list view, in five columns placed right
 * after the first: Bit, Float, Int, Uint and Hex. SetAnotherValue walks every row and asks
 * StringExtract for that row's five strings. StringExtract reads the address text from sub-item 6
 * and looks the word up in AlnoTo.PLC.PLCStates.PlcMemory. Only cells whose text changed are
 * rewritten.
 */
using System;
using System.Windows.Forms;
using AlnoTo;
using TelmeDor;

namespace MelbeDor
{
	
	public class SymbolicSetView : SymbolicListView
	

	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Inserting these at indexes 1 to 5 shifts the base columns right, so sub-items 1 to 5
		/// hold the derived values.
		/// </summary>
		private System.Windows.Forms.ColumnHeader h7 = new System.Windows.Forms.ColumnHeader();
		private System.Windows.Forms.ColumnHeader h8 = new System.Windows.Forms.ColumnHeader();
		private System.Windows.Forms.ColumnHeader h9 = new System.Windows.Forms.ColumnHeader();
		private System.Windows.Forms.ColumnHeader h10 = new System.Windows.Forms.ColumnHeader();
		private System.Windows.Forms.ColumnHeader h11 = new System.Windows.Forms.ColumnHeader();
		
		public SymbolicSetView() : base()
		{
			
			InitializeComponent();
			
			//Initialize columns
			h7.Text = "Bit";
			h8.Text = "Float";
			h9.Text = "Int";
			h10.Text = "Uint";
			h11.Text = "Hex";
			
			h7.Width = 60;
			h8.Width = 60;
			h9.Width = 60;
			h10.Width = 60;
			h11.Width = 60;

			
			//Add columns to the listview control
			Columns.Insert(1, h7);
			Columns.Insert(2, h8);
			Columns.Insert(3, h9);
			Columns.Insert(4, h10);
			Columns.Insert(5, h11);

            // Leaves the view with no context menu.
            ContextMenu = null;
			
		}
		
		public void SetAnotherValue()
		{
			if (Items.Count > 0)
			{


				// Layout is suspended while cells change, then resumed once after the loop.
				SuspendLayout();

				for (int i = 0; i < Items.Count; i++)
				{
					string[] sa = StringExtract(i);
					// Each cell is written only when its text differs, so unchanged values cause
					// no redraw.
					if (Items[i].SubItems[1].Text != sa[0])
						Items[i].SubItems[1].Text = sa[0];

					if (Items[i].SubItems[2].Text != sa[1])
						Items[i].SubItems[2].Text = sa[1];

					if (Items[i].SubItems[3].Text != sa[2])
						Items[i].SubItems[3].Text = sa[2];

					if (Items[i].SubItems[4].Text != sa[3])
						Items[i].SubItems[4].Text = sa[3];

					if (Items[i].SubItems[5].Text != sa[4])
						Items[i].SubItems[5].Text = sa[4];

				}

				ResumeLayout();

			}
		}
		
		/// <summary>
		/// Returns the five display strings for row i, ordered as the inserted columns: bit, float,
		/// int, uint, hex.
		/// </summary>
		public string[] StringExtract(int i)
		{
			string[] sa = new string[5];
			string s;
			int rd, a, c;
			TelmeDor.CMath.IntBits v = new TelmeDor.CMath.IntBits(0);

			try
			{
				s = Items[i].SubItems[6].Text;

				// An address such as "12.3" splits into word index 12 and bit 3, while "12" alone
				// selects the whole word.
				string[] saw = s.Split('.');

				if (saw.Length > 0)
				{
                    // If the text is empty or does not start with a digit, every entry stays null.
                    if (saw[0].Length > 0 && (saw[0][0] >= '0' && saw[0][0] <= '9'))
                    {

                        c = Convert.ToInt32(saw[0]);
                        rd = AlnoTo.PLC.PLCStates.PlcMemory[c];
                        // With a bit part, only the Bit column gets a value and the other four are
                        // blank.
                        if (saw.Length > 1)
                        {
                            v.IntNumber = rd;
                            a = Convert.ToInt32(saw[1]);
                            sa[0] = v[a].ToString();
                            sa[1] = "";
                            sa[2] = "";
                            sa[3] = "";
                            sa[4] = "";
                        }
                        else
                        {
                            sa[0] = "";
                            // The float needs two words, c and c+1, and is left blank for the last
                            // two rows of the list.
                            if (i < Items.Count - 2)
                            {
                                // Shows "err" when c+1 falls outside the configured memory size.
                                if (c + 1 > TelmeDor.Config.NumberPlcMemSize - 1 || c + 1 < 0)
                                {
                                    sa[1] = "err";
                                }
                                else
                                {
                                    int rd2 = AlnoTo.PLC.PLCStates.PlcMemory[c + 1];
                                    FloatConverter fc = new TelmeDor.FloatConverter(rd, rd2);
                                    // Commas become dots, so the float always shows a dot as the
                                    // decimal separator.
                                    sa[1] = fc.dVal.ToString().Replace(",", ".");
                                }
                            }
                            else
                            {
                                sa[1] = "";
                            }
                            sa[2] = rd.ToString();
                            // For rd = -1 the columns show Int "-1", Uint "4294967295" and Hex
                            // "FFFFFFFF".
                            sa[3] = ((uint)rd).ToString();
                            sa[4] = string.Format("{0:X}", rd);
                        }
                    }
                    
                }
			}
			catch (Exception e)
			{	
                string _s = e.Message;
                // Any exception, such as a bad number or an index outside PlcMemory, fills all
                // five columns with "err".
                sa[0] = "err";
				sa[1] = "err";
				sa[2] = "err";
				sa[3] = "err";
				sa[4] = "err";
			}
			return sa;
		}


        public override bool SetFilter(ref PlcSymb.tPlcSymb PlcSymb)
		{
			return base.SetFilter(ref PlcSymb);
		}

        /// <summary>
        /// Disposes the components container before the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }
    }
}
