/*
 * Shows a grid of PLC scope symbols, starting with twelve rows, and refreshes a live value for
 * each used row on every form timer tick. Each row keeps its symbol id in the row header text,
 * with "-1" marking an unused row, and its Value1 and Value2 cells hold the two numbers passed
 * with that id to the oscilloscope service. A row gets an id either when a name is chosen in the
 * Name combo, which the validation handler resolves through the oscilloscope service, or through
 * the Add command's pick dialog. Save writes one "id;value1;value2;" line per row, Load reads that
 * layout or a grouped six-line layout, and New resets the grid to twelve empty rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelbeDor
{
	/// <summary>
	/// Watch window for PLC scope symbols.
	/// </summary>
	public class WatchTest : CalraDor.TouchForm
	{
		#region Private data
		/// <summary>
		/// Scratch storage for the timer tick: filled for each row from the grid and passed to the
		/// oscilloscope read. No other method uses these four fields, because miLoad_Command
		/// declares its own local id.
		/// </summary>
		private double dValue;		//watch value
		private uint id;				//id watch symbol
		private uint param1;			//param 1 watch symbol
		private uint param2;			//param 2 watch symbol
		private System.ComponentModel.IContainer components = null;
		private TelmeDor.DataListView WatchData;
		private CalraDor.FileDialogOpenNew velretorOpenFileDialog;
		private CalraDor.FileDialogSaveNew velretorSaveFileDialog;
		private TelmeDor.VelretorMenuItem miNew;
		private TelmeDor.VelretorMenuItem miAdd;
		private TelmeDor.VelretorMenuItem miDel;
		private TelmeDor.VelretorMenuItem miLoad;
		private TelmeDor.VelretorMenuItem miSave;
		private TelmeDor.VelretorMenuItem miWatch6;
		private TelmeDor.VelretorMenuItem miWatch7;
		private TelmeDor.VelretorMenuItem miWatch8;
		private TelmeDor.VelretorMenuItem miWatch9;
		#endregion


		/// <summary>
		/// Constructor.
		/// </summary>
		public WatchTest()
		{
			this.ChannelIndex = -1;
			InitializeComponent();

			SetMultiChannel = false;
			MultiChannel = false;
			AutoDrawCaption = false;
			captionBar.MoveBtnVisible = true;

			// change cmd 'Add' and 'Del', clear new menu
			mainMenuVELRETOR.MenuItems.RemoveAt(0);
			// Removes the first two entries of the main menu and appends two blank items at its
			// end, so the menu keeps its item count. If the base menu starts empty, the removed
			// pair are miAdd and miDel, whose Enabled flags Add and Del still toggle.
			mainMenuVELRETOR.MenuItems.RemoveAt(0);
			for (int i = 0; i < 2; i++)
			{
				mainMenuVELRETOR.MenuItems.Add(new TelmeDor.VelretorMenuItem());
			}

			velretorOpenFileDialog.SetParentForm(this);
			velretorSaveFileDialog.SetParentForm(this);
			// miLoad_Command picks the file layout from FilterIndex, so the order of these two
			// filters matters. The save dialog offers only the first, which matches the
			// one-line-per-row layout it writes.
			velretorOpenFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterWch + "|" + TelmeDor.CommonText.TextFilesFilterAna;
			velretorSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterWch;

			// initial WatchData
			WatchData.Location = new Point(0, 0);
			// The row header shows each item's Text, which holds the numeric scope id; the timer
			// and Save read the id from there, not from the Name cell.
			WatchData.RowHeadersText = "Id";

			// Column indices match each item's SubItems indices: 0 name, 1 and 3 parameter names,
			// 2 and 4 editable parameter values, 5 live value, 6 comment.
			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			WatchData.Columns[0].CellType = TelmeDor.CellType.ComboBox;
			WatchData.Columns[0].Text = "Name";
			WatchData.Columns[0].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[0].Width = 120;
			WatchData.Columns[0].ComboList = new TelmeDor.DataListView.DataComboList();
			// The combo entries are copied from Config.ListPlcScopeSymb once, at construction.
			foreach(string s in TelmeDor.Config.ListPlcScopeSymb)
			{
				WatchData.Columns[0].ComboList.Add(s);
			}

			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			WatchData.Columns[1].CellType = TelmeDor.CellType.StaticText;
			WatchData.Columns[1].Text = "Param1";
			WatchData.Columns[1].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[1].Width = 70;

			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			// Value1 and Value2 are the only edit-box columns, and WatchData_ValidatingData
			// rejects entries outside 0 to NumberPlcMemSize-1.
			WatchData.Columns[2].CellType = TelmeDor.CellType.EditBox;
			WatchData.Columns[2].Text = "Value1";
			WatchData.Columns[2].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[2].Width = 40;

			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			WatchData.Columns[3].CellType = TelmeDor.CellType.StaticText;
			WatchData.Columns[3].Text = "Param2";
			WatchData.Columns[3].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[3].Width = 70;

			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			WatchData.Columns[4].CellType = TelmeDor.CellType.EditBox;
			WatchData.Columns[4].Text = "Value2";
			WatchData.Columns[4].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[4].Width = 40;

			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			WatchData.Columns[5].CellType = TelmeDor.CellType.StaticText;
			WatchData.Columns[5].Text = "Value";
			WatchData.Columns[5].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[5].Width = 120;

			WatchData.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			WatchData.Columns[6].CellType = TelmeDor.CellType.StaticText;
			WatchData.Columns[6].Text = "Comment";
			WatchData.Columns[6].TextAlign = TelmeDor.TextAlignH.Left;
			WatchData.Columns[6].Width = 180;

			// add 12 items
			for (int i = 0; i < 12; i++)
			{
				// Each placeholder row has id "-1", which the timer skips, the name "None",
				// parameter values "0" and seven subitems, the count every other method indexes
				// into.
				WatchData.Items.Add(new TelmeDor.DataListViewItem());
				WatchData.Items[i].Text = "-1";
				WatchData.Items[i].SubItems.Add("None");
				WatchData.Items[i].SubItems.Add("");
				WatchData.Items[i].SubItems.Add("0");
				WatchData.Items[i].SubItems.Add("");
				WatchData.Items[i].SubItems.Add("0");
				WatchData.Items[i].SubItems.Add("");
				WatchData.Items[i].SubItems.Add("");
			}
			WatchData.InvalidateColumn();
			// Edits in the Name column and in both value columns go through this handler before
			// the cell takes the new text.
			WatchData.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(WatchData_ValidatingData);

			// start timer
			TimerEnabled = true;
			// The tick handler is attached after the rows exist, because each tick walks every
			// item.
			TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(WatchTest_TimerTick);

			SetMyFormStyle();
			ServiceWindow = true;
			EnableCaptionTextCutoff = true;
		}


		#region Public methods


		/// <summary>
		/// Resize controls.
		/// </summary>
		public override void DoResizeControls()
		{
		}


		/// <summary>
		/// Store original sizes.
		/// </summary>
		public override void StoreOriginalSizes()
		{
		}


		/// <summary>
		/// Set form style.
		/// </summary>
		public override void SetFormStyle()
		{
			// Base styling runs first, so the grid colours set by SetMyFormStyle are applied on
			// top of it.
			base.SetFormStyle(); //first call api
			SetMyFormStyle();
		}


		/// <summary>
		/// Set my form style - for WatchTest form.
		/// </summary>
		private void SetMyFormStyle()
		{
			// Called from the constructor and from every SetFormStyle, so the grid follows the
			// current Display palette each time the form style is reapplied.
			this.SuspendLayout();
			{
				//  set DataListView colors
				WatchData.SetColors(CalraDor.Display.ColorActiveCaptionText,
					CalraDor.Display.ColorActiveCaption,
					CalraDor.Display.ColorInactiveBack,
					CalraDor.Display.ColorActiveText,
					CalraDor.Display.ColorActiveBack,
					CalraDor.Display.ColorAlternateBack,
					CalraDor.Display.ColorActiveForm,
					CalraDor.Display.ColorActiveCaptionText,
					CalraDor.Display.ColorActiveCaption,
					CalraDor.Display.ColorActiveBorder,
					CalraDor.Display.ColorHeaderBorder,
					CalraDor.Display.ColorHeaderText,
					CalraDor.Display.ColorHeaderBack,
					CalraDor.Display.ColorAltHeaderBack);
			}
			this.ResumeLayout();
		}


		/// <summary>
		/// Mouse wheel event.
		/// </summary>
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			// Wheel scrolling goes to the grid before the base class handles the event.
			if (WatchData != null)
			{
				WatchData.ScrollWheel(Clicks, Delta);
			}
			base.MouseWheelEvent(e, Clicks, Delta);
		}
		#endregion


		#region Protected methods
		/// <summary>
		/// Dispose all.
		/// </summary>
		protected override void DisposeAll()
		{
			if (velretorOpenFileDialog != null) velretorOpenFileDialog.Dispose();
			// Nulling each dialog after disposing it makes a repeated DisposeAll skip it.
			velretorOpenFileDialog = null;
			if (velretorSaveFileDialog != null) velretorSaveFileDialog.Dispose();
			velretorSaveFileDialog = null;
			base.DisposeAll();
		}


		/// <summary>
		/// On resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}
		#endregion


		/// <summary>
		/// WatchData:  validating new text in cell.
		/// </summary>
		private void WatchData_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
		{
			// Choosing a name resets the whole row: the id is looked up again, both parameter
			// values return to "0" and the old reading is cleared. The timer then reads the new
			// symbol with zero parameters.
			if (col == 0)
			{
				string name = "";
				string param1Name = "";
				string param2Name = "";
				string comment = "";
				int i = -1;
				// For "None", i stays -1, so the row header becomes "-1" and the timer skips the
				// row; every text cell, the name included, ends up empty.
				if (value != "None")
				{
					i = AlnoTo.Direct.Service.Oscilloscope.GetScopeId(value);
					// GetScopeSymb returning 1 means it filled in the texts. Any other result
					// keeps the chosen name and shows "----" for the rest, while the id from
					// GetScopeId is still stored and read by the timer.
					if (AlnoTo.Direct.Service.Oscilloscope.GetScopeSymb((uint)i, ref name, ref param1Name, ref param2Name, ref comment) != 1)
					{
						name = value;
						param1Name = "----";
						param2Name = "----";
						comment = "----";
					}
				}

				WatchData.Items[row].Text = i.ToString();
				WatchData.Items[row].SubItems[0].Text = name;
				WatchData.Items[row].SubItems[1].Text = param1Name;
				WatchData.Items[row].SubItems[2].Text = "0";
				WatchData.Items[row].SubItems[3].Text = param2Name;
				WatchData.Items[row].SubItems[4].Text = "0";
				WatchData.Items[row].SubItems[5].Text = "";
				WatchData.Items[row].SubItems[6].Text = comment;

				WatchData.InvalidateAll();
			}

			// Example: with NumberPlcMemSize 1024, "1023" passes, while "1024", "-1" or "abc" set
			// e.Cancel.
			if (col == 2 || col == 4)
			{
				int x;
				if (!int.TryParse(value, out x) || x < 0 || x > (TelmeDor.Config.NumberPlcMemSize - 1))
				{
					e.Cancel = true;
				}
			}
		}


		/// <summary>
		/// Timer tick.
		/// </summary>
		private void WatchTest_TimerTick(object sender, EventArgs e)
		{
			for (int i = 0; i < WatchData.Items.Count; i++)
			{
				// Rows whose header is "-1" are never read.
				if (WatchData.Items[i].Text != "-1")
				{
					try
					{
						// A row whose id or parameter cell does not parse as an unsigned number
						// throws here and shows "err." in the Value cell. An exception from the
						// oscilloscope read also shows "err.".
						id = Convert.ToUInt32(WatchData.Items[i].Text);
						param1 = Convert.ToUInt32(WatchData.Items[i].SubItems[2].Text);
						param2 = Convert.ToUInt32(WatchData.Items[i].SubItems[4].Text);

						AlnoTo.Direct.Service.Oscilloscope.GetScopeValRtPlc(id, param1, param2, ref dValue);
						// F6 gives six decimals in the current culture, and replacing commas turns
						// "12,500000" into "12.500000", so the value always shows a dot as the
						// separator.
						WatchData.Items[i].SubItems[5].Text = string.Format("{0:F6}", dValue).Replace(",", ".");
					}
					catch
					{
						WatchData.Items[i].SubItems[5].Text = "err.";
					}
				}
			}
			// The data area is repainted once, after all rows are updated.
			WatchData.InvalidateData();
		}


		/// <summary>
		/// Add
		/// </summary>
		private void miAdd_Command()
		{
			PickScopeDef pickDef = new PickScopeDef();
			// Centres the pick dialog over this form.
			pickDef.Location = new Point(
				Location.X + (Width - pickDef.Width) / 2,
				Location.Y + (Height - pickDef.Height) / 2);
			DialogResult res = pickDef.ShowDialog();
			if (res == DialogResult.OK)
			{
				// A row is appended only while the grid has fewer than twelve rows. It gets the
				// same seven subitems as a placeholder row, but with the picked symbol's id and
				// texts.
				if (WatchData.Items.Count < 12)
				{
					//new row
					WatchData.Items.Add(new TelmeDor.DataListViewItem());

					//load new values
					int row = WatchData.Items.Count - 1;
					int i = AlnoTo.Direct.Service.Oscilloscope.GetScopeId(pickDef.Selected);
					string name = "";
					string param1Name = "";
					string param2Name = "";
					string comment = "";
					if (AlnoTo.Direct.Service.Oscilloscope.GetScopeSymb((uint)i, ref name, ref param1Name, ref param2Name, ref comment) != 1)
					{
						name = pickDef.Selected;
						param1Name = "----";
						param2Name = "----";
						comment = "----";
					}

					//set values
					WatchData.Items[row].Text = i.ToString();
					WatchData.Items[row].SubItems.Add(name);
					WatchData.Items[row].SubItems.Add(param1Name);
					WatchData.Items[row].SubItems.Add("0");
					WatchData.Items[row].SubItems.Add(param2Name);
					WatchData.Items[row].SubItems.Add("0");
					WatchData.Items[row].SubItems.Add("");
					WatchData.Items[row].SubItems.Add(comment);
					WatchData.InvalidateColumn();
				}

				//disable Add
				if (WatchData.Items.Count >= 12)
				{
					// Add is disabled once twelve or more rows exist, also when the dialog was
					// confirmed with the grid already full; miDel_Command enables it again.
					miAdd.Enabled = false;
				}
			}
			// The pick dialog is disposed whatever the user answered.
			pickDef.Dispose();
		}


		/// <summary>
		/// Del
		/// </summary>
		private void miDel_Command()
		{
			if (WatchData.Items.Count > 0)
			{
				int i = WatchData.CurrentRowIndex;
				// Without a valid current row the last row is removed; for example, index -1 on a
				// five-row grid removes row 4. Add is enabled again whenever fewer than twelve
				// rows remain.
				if (i < 0 || i > (WatchData.Items.Count - 1))
				{
					i = WatchData.Items.Count - 1;
				}

				WatchData.Items.RemoveAt(i);
				WatchData.InvalidateColumn();
			}

			//enable Add
			if (WatchData.Items.Count < 12) miAdd.Enabled = true;
		}


		/// <summary>
		/// New
		/// </summary>
		private void miNew_Command()
		{
			try
			{
				// Existing rows are reused and missing ones appended, so the grid ends with
				// exactly twelve empty rows. Rows beyond twelve, for example from a larger loaded
				// file, are removed after the loop.
				for (int i = 0; i < 12; i++)
				{
					if (WatchData.Items.Count <= i)
					{
						WatchData.Items.Add("-1");
						WatchData.Items[i].SubItems.Add("None");
						WatchData.Items[i].SubItems.Add("");
						WatchData.Items[i].SubItems.Add("0");
						WatchData.Items[i].SubItems.Add("");
						WatchData.Items[i].SubItems.Add("0");
						WatchData.Items[i].SubItems.Add("");
						WatchData.Items[i].SubItems.Add("");
					}
					else
					{
						WatchData.Items[i].Text = "-1";
						WatchData.Items[i].SubItems[0].Text = "None";
						WatchData.Items[i].SubItems[1].Text = "";
						WatchData.Items[i].SubItems[2].Text = "0";
						WatchData.Items[i].SubItems[3].Text = "";
						WatchData.Items[i].SubItems[4].Text = "0";
						WatchData.Items[i].SubItems[5].Text = "";
						WatchData.Items[i].SubItems[6].Text = "";
					}
				}
				if (WatchData.Items.Count > 12)
				{
					WatchData.Items.RemoveRange(12, WatchData.Items.Count - 12);
				}

				// The row count may have changed, so the scrollbar is recalculated.
				WatchData.InvalidateScrollbar(true);
				// The title loses any file name from an earlier Load or Save.
				Text = "Watch window";
			}
			catch (Exception ex)
			{
				TelmeDor.VELRETORMessageBox.Show(this, "Watch: new error\r\n" + ex.Message);
			}
		}


		/// <summary>
		/// Load
		/// </summary>
		private void miLoad_Command()
		{
			try
			{
				if (velretorOpenFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The import must be confirmed. Any answer other than Yes returns before the
					// file is opened.
					if (TelmeDor.VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextImportThisFile + "\r\n" + velretorOpenFileDialog.FileName,
						"Import", TelmeDor.VELRETORMessageBoxButtons.YesNo,
						TelmeDor.VELRETORMessageBoxIcon.Question, TelmeDor.VELRETORMessageBoxDefaultButton.Button2) != TelmeDor.VELRETORDialogResult.Yes) return;

					using (System.IO.StreamReader sr = new System.IO.StreamReader(velretorOpenFileDialog.FileName))
					{
						// FilterIndex 2 selects the grouped layout handled below; any other index
						// reads each line as written by miSave_Command.
						bool isWatch = (velretorOpenFileDialog.FilterIndex == 2);	//first index is 1

						System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
						string line = "";

						string rowLine = "";
						int i = 0;
						int iRow = 0;
						int id = 0;				//id watch symbol
						string sName = "";		//name watch symbol
						string sParam1 = "";	//param 1 watch symbol
						string sComment = "";	//comment of watch symbol
						string sParam2 = "";	//param 2 watch symbol
						while (!sr.EndOfStream)
						{
							line = sr.ReadLine();
							if (isWatch)
							{
								// Lines are taken in groups of six. The first is a symbol name
								// converted to its id with GetScopeId, the next two are appended
								// as parameter values, and lines four to six are read but not
								// used. For example, a name resolving to 5 followed by "3" and "7"
								// yields "5;3;7;". A final group of fewer than six lines is never
								// added.
								i += 1;
								switch (i)
								{
									case 1:
										rowLine = AlnoTo.Direct.Service.Oscilloscope.GetScopeId(line) + ";";
										break;
									case 2:
										rowLine = rowLine + line + ";";
										break;
									case 3:
										rowLine = rowLine + line + ";";
										break;
								}
								if (i >= (3 * 2))
								{
									lines.Add(rowLine);
									i = 0;
								}
							}
							else
							{
								lines.Add(line);
							}
						}

						foreach (string str in lines)
						{
							// Splitting "5;3;7;" gives four parts, the last one empty, so ss[1]
							// and ss[2] are the parameter values. A non-numeric id makes Convert
							// throw into the catch below, leaving the rows already processed
							// changed.
							string[] ss = str.Split(';');

							id = -1;
							if (ss.Length > 2)
								id = Convert.ToInt32(ss[0]);

							// A negative id, as saved for an empty "-1" row, gives a "None" row. A
							// non-negative id that GetScopeSymb does not fill gives "unknow" with
							// "----" texts but keeps its id, so the timer still reads it.
							if (id > -1)
							{
								if (AlnoTo.Direct.Service.Oscilloscope.GetScopeSymb((uint)id, ref sName, ref sParam1,
										ref sParam2, ref sComment) != 1)
								{
									sName = "unknow";
									sParam1 = "----";
									sParam2 = "----";
									sComment = "----";
								}
							}
							else
							{
								sName = "None";
								sParam1 = "";
								sParam2 = "";
								sComment = "";
							}

							// Rows are reused from the top and new rows are only appended; rows
							// beyond the file's row count are cleared to empty rows afterwards,
							// and a file with more than twelve rows grows the list past twelve.
							if (WatchData.Items.Count <= iRow)
							{
								WatchData.Items.Add(id.ToString());
								WatchData.Items[iRow].SubItems.Add(sName);
								WatchData.Items[iRow].SubItems.Add(sParam1);
								WatchData.Items[iRow].SubItems.Add(ss[1]);
								WatchData.Items[iRow].SubItems.Add(sParam2);
								WatchData.Items[iRow].SubItems.Add(ss[2]);
								WatchData.Items[iRow].SubItems.Add("");
								WatchData.Items[iRow].SubItems.Add(sComment);
							}
							else
							{
								WatchData.Items[iRow].Text = id.ToString();
								WatchData.Items[iRow].SubItems[0].Text = sName;
								WatchData.Items[iRow].SubItems[1].Text = sParam1;
								WatchData.Items[iRow].SubItems[2].Text = ss[1];
								WatchData.Items[iRow].SubItems[3].Text = sParam2;
								WatchData.Items[iRow].SubItems[4].Text = ss[2];
								WatchData.Items[iRow].SubItems[5].Text = "";
								WatchData.Items[iRow].SubItems[6].Text = sComment;
							}
							iRow += 1;
						}

						// Rows left over from before the load, beyond the file's row count, become
						// empty "-1" rows.
						for (int r = iRow; r < WatchData.Items.Count; r++)
						{
							WatchData.Items[r].Text = "-1";
							WatchData.Items[r].SubItems[0].Text = "None";
							WatchData.Items[r].SubItems[1].Text = "";
							WatchData.Items[r].SubItems[2].Text = "0";
							WatchData.Items[r].SubItems[3].Text = "";
							WatchData.Items[r].SubItems[4].Text = "0";
							WatchData.Items[r].SubItems[5].Text = "";
							WatchData.Items[r].SubItems[6].Text = "";
						}

						Text = "Watch window - " + velretorOpenFileDialog.FileName;
						// Reports the loaded file name, in quotes, through the application message
						// event.
						TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + velretorOpenFileDialog.FileName + "'");
					}
					WatchData.InvalidateScrollbar(true);
				}
			}
			catch (Exception ex)
			{
				TelmeDor.VELRETORMessageBox.Show(this, "Watch: File open error\r\n" + ex.Message);
			}
		}


		/// <summary>
		/// Save
		/// </summary>
		private void miSave_Command()
		{
			try
			{
				if (velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Whether the file already existed is recorded before writing. It blocks
					// overwriting while NCAccessProtect[0] is set, and it is passed on to
					// EventFileModifiedFire.
					bool fileExisted = (new System.IO.FileInfo(velretorSaveFileDialog.FileName).Exists);
					if (fileExisted && AlnoTo.Common.State.NCAccessProtect[0])
					{
						TelmeDor.VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
						return;
					}

					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(velretorSaveFileDialog.FileName))
					{
						// One line per row, as "id;value1;value2;", for example "5;3;7;", or
						// "-1;0;0;" for an empty row. This is the layout miLoad_Command reads when
						// the grouped filter is not selected.
						for (int i = 0; i < WatchData.Items.Count; i++)
						{
							sw.WriteLine(
								WatchData.Items[i].Text + ";" +
								WatchData.Items[i].SubItems[2].Text + ";" +
								WatchData.Items[i].SubItems[4].Text + ";");
						}
						Text = "Watch window - " + velretorSaveFileDialog.FileName;
					}

					// Fired after the using block has closed the writer, so the file is complete
					// when the events run.
					TelmeDor.VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog.FileName, fileExisted);
					TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 193, "'" + velretorSaveFileDialog.FileName + "'");
				}
			}
			catch (Exception ex)
			{
				TelmeDor.VELRETORMessageBox.Show(this, "Watch: File save error\r\n" + ex.Message);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					// The container holds the components created in InitializeComponent; it is
					// disposed only on an explicit Dispose, not from a finalizer.
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			WatchData = new TelmeDor.DataListView();
			velretorOpenFileDialog = new CalraDor.FileDialogOpenNew(components);
			velretorSaveFileDialog = new CalraDor.FileDialogSaveNew(components);
			miAdd = new TelmeDor.VelretorMenuItem();
			miDel = new TelmeDor.VelretorMenuItem();
			miLoad = new TelmeDor.VelretorMenuItem();
			miSave = new TelmeDor.VelretorMenuItem();
			miNew = new TelmeDor.VelretorMenuItem();
			miWatch6 = new TelmeDor.VelretorMenuItem();
			miWatch7 = new TelmeDor.VelretorMenuItem();
			miWatch8 = new TelmeDor.VelretorMenuItem();
			miWatch9 = new TelmeDor.VelretorMenuItem();
			SuspendLayout();
			//
			// mainMenuVELRETOR
			//
			mainMenuVELRETOR.MenuItems.Add(miAdd);
			mainMenuVELRETOR.MenuItems.Add(miDel);
			mainMenuVELRETOR.MenuItems.Add(miNew);
			mainMenuVELRETOR.MenuItems.Add(miLoad);
			mainMenuVELRETOR.MenuItems.Add(miSave);
			mainMenuVELRETOR.MenuItems.Add(miWatch6);
			mainMenuVELRETOR.MenuItems.Add(miWatch7);
			mainMenuVELRETOR.MenuItems.Add(miWatch8);
			mainMenuVELRETOR.MenuItems.Add(miWatch9);
			//
			// WatchData
			//
			WatchData.BackColor = SystemColors.Window;
			WatchData.BackColorAlternating = SystemColors.ControlLight;
			WatchData.BackgroundColor = SystemColors.AppWorkspace;
			WatchData.CaptionBackColor = SystemColors.ActiveCaption;
			WatchData.CaptionForeColor = SystemColors.ActiveCaptionText;
			WatchData.CaptionText = "";
			WatchData.CaptionTextUnit = "";
			WatchData.CaptionVisible = false;
			WatchData.CurrentRowIndex = -1;
			WatchData.Dock = DockStyle.Fill;
			WatchData.Location = new Point(3, 3);
			WatchData.Name = "WatchData";
			WatchData.ReadOnly = false;
			WatchData.RowHeadersCommon = 0;
			WatchData.RowHeadersVisible = true;
			WatchData.SelectFullRow = false;
			WatchData.Size = new Size(428, 305);
			WatchData.TabIndex = 0;
			WatchData.RowHeadersTextMax = "";
			//
			// velretorOpenFileDialog
			//
			velretorOpenFileDialog.FileName = "";
			velretorOpenFileDialog.Filter = "";
			velretorOpenFileDialog.FilterIndex = 1;
			velretorOpenFileDialog.InitialDirectory = "";
			//
			// velretorSaveFileDialog
			//
			velretorSaveFileDialog.FileName = "";
			velretorSaveFileDialog.Filter = "";
			velretorSaveFileDialog.FilterIndex = 1;
			velretorSaveFileDialog.InitialDirectory = "";
			//
			// miNew
			//
			miNew.MenuImage = null;
			miNew.Text = "New";
			miNew.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			miNew.Command += new TelmeDor.VelretorMenuItem.tCommand(miNew_Command);
			//
			// miAdd
			//
			miAdd.MenuImage = null;
			miAdd.Text = "Add";
			miAdd.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			miAdd.Command += new TelmeDor.VelretorMenuItem.tCommand(miAdd_Command);
			//
			// miDel
			//
			miDel.MenuImage = null;
			miDel.Text = "Del";
			miDel.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			miDel.Command += new TelmeDor.VelretorMenuItem.tCommand(miDel_Command);
			//
			// miLoad
			//
			miLoad.MenuImage = null;
			miLoad.Text = "Load sett.";
			miLoad.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			miLoad.Command += new TelmeDor.VelretorMenuItem.tCommand(miLoad_Command);
			//
			// miSave
			//
			miSave.MenuImage = null;
			miSave.Text = "Save sett.";
			miSave.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			miSave.Command += new TelmeDor.VelretorMenuItem.tCommand(miSave_Command);
			//
			// WatchTest
			//
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(698, 335);
			ClientPanel.Controls.Add(WatchData);
			Location = new Point(0, 0);
			Name = "WatchTest";
			Text = "Watch window";
			ResumeLayout(false);

		}
	}
}
