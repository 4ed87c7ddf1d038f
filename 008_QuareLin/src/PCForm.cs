/*
 * Main window of the desktop PLC editor. The constructors read command-line switches and a .plc
 * path, then PCForm_Init rearranges the inherited menu and layout and wires drag-and-drop,
 * printing and symbol-view events. Excel import, clipboard paste and the import dialog all pass
 * rows to One_Symbol_Import, which checks each row, asks the user through flags in a shared
 * eAskUsr value, and adds the symbol. Excel commands call CheckExcelProcesses before creating the
 * Application and KillExcel after quitting it; both use the myXLSHashtable snapshot.
 * Form1_PrintEvent resets the paging fields, and each pd_PrintPage call advances them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;  //System.Reflection
using System.Diagnostics;  //Information of processes
using System.Drawing.Printing;
using System.Drawing.Imaging;

using ScrollableControl;
using MelbeDor;
using PlcSymb;

namespace QuareLin  
{
    /// <summary>
    /// Desktop variant of PlcForm. Both constructors pass true to the base and finish in
    /// PCForm_Init.
    /// </summary>
    public class PCForm : PlcForm
    {
		/// <summary>
		/// Excel automation instance. The xls commands create it on demand and quit it, release it
		/// and clear it in their finally blocks; OnClosing does the same if it is still set.
		/// </summary>
		private Microsoft.Office.Interop.Excel.Application App;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Raised by the Text setter after every assignment, with a null EventArgs.
		/// </summary>
		public event EventHandler EventChangePlcText;
		
		protected override void WaitCursorOn()
		{
			this.Cursor = Cursors.WaitCursor;
		}
	
		protected override void WaitCursorOff()
		{
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Reads no arguments and leaves SaveRegistry as the base sets it.
		/// </summary>
		public PCForm() : base(true)
        {
			PCForm_Init();
		}
		
		/// <summary>
		/// Scans every argument before the form is built. Arguments that start with '/' and do not
		/// end in .plc are switches; any argument ending in .plc becomes the file to open, and the
		/// last one wins. Example: {"/noreg", "C:\a.plc", "b.plc"} sets SaveRegistry to false and
		/// opens b.plc.
		/// </summary>
		public PCForm(string[] args) : base(true)
        {

			string fileName = "";
			this.SaveRegistry = true;
			
			// Ensures the registry tree is deleted at most once, even if /clrreg is given several
			// times.
			bool empty = false;
		
			//argumenetligenre bak
			for(int i=0; i < args.Length; i++)
			{
				
				// A path of this machine may also start with '/'; a .plc is never a switch.
				if(args[i].StartsWith("/") && !args[i].EndsWith(".plc",StringComparison.OrdinalIgnoreCase))
				{
					// Switches are compared exactly and case-sensitively; unknown switches are
					// ignored.
					if ( args[i].Equals("/clrreg") && empty == false)  //Delete registry
					{
						//delete registry
						try
						{
							Microsoft.Win32.RegistryKey rkey;
							// CreateSubKey opens the key or creates it, and DeleteSubKeyTree then
							// removes the PLCEditor subtree. Any failure, such as a missing
							// subtree, is swallowed, and empty still becomes true.
							rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
							rkey.DeleteSubKeyTree ("PLCEditor");
							rkey.Close();
						}
						catch{}
						
						empty = true;
					}
					else if(args[i].Equals("/noreg"))
					{
						this.SaveRegistry = false;
					}
				}
				else if (args[i].EndsWith(".plc",StringComparison.OrdinalIgnoreCase))
				{
					fileName = args[i];
				}
			}
		
		
			// The registry is cleared before initialisation runs, and the file is opened only
			// afterwards, once InitializeComponent has built the controls.
			PCForm_Init();
		
			// With no .plc argument, fileName stays empty and no file is opened.
			if(fileName != "")
				this.OpenPlcFile(fileName, true);
		}
		
		public void PCForm_Init()
		{
			Config.SetFullPathName(false);
			InitializeComponent();

            QuareLin_Language.Culture = Language.Culture; //For new library key (Always EN Culture)
	        // Sets en-US on the UI thread for all later formatting and parsing done on it.
	        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            this.SuspendLayout();

            ControlBox = true;
            // Removes the base's own caption bar and lets the client panel fill the window, so the
            // standard sizable frame and caption take its place.
            Controls.Remove(captionBar);
            ClientPanel.Dock = DockStyle.Fill;
            FormBorderStyle = FormBorderStyle.Sizable;
			
			//PC  main language menu set
            mainMenuVELRETOR.MenuItems.Add(miLang);
            
			// Create a new MainMenu control to hold this sub-menu.
			MainMenu mm = new MainMenu();
			//again for right-to-left
			for (int i = mainMenuVELRETOR.MenuItems.Count - 1; i >= 0; i--)
			{
				// Walking from the last item down and inserting each at index 0 keeps the original
				// order. Example: for A, B, C, inserting C gives C, then B gives B, C, then A
				// gives A, B, C.
				mm.MenuItems.Add(0, mainMenuVELRETOR.MenuItems[i]);
			}
            // Attaches the rebuilt menu as the form's native menu bar.
            Menu = mm;
            /////////////////////////////////////////
			
			PCVersion = true;
		
			Config.EnableButtonClick = AudioByClick.Down;
			
			//for Windows Default + mainmenu
			OffsetSoftkeyHeight = -4;  //NO annimation
			OffsetStatusHeight = -4;

			MaximizeBox = true;
			MinimizeBox = true;

			this.XPLocationExamine = false;
			this.CloseReally = true;
			// Centres the form on the primary screen. Example: a 1920x1080 screen and a 1000x500
			// form give (460, 290).
			this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);


			PrintEvent += new PrintDelegate(Form1_PrintEvent);
			fSymbolicView.DoubleClick += new EventHandler(fSymbolicView_DoubleClick);


			MenuItemEnabled();  

            
            OffsetLeftWidth = -4;  //NO annimation
            OffsetRightWidth = -4;
			// Widens the display rectangle by 4 pixels on every side. It starts at (-4, -4) and is
			// 8 pixels wider and taller, matching the -4 offsets set above.
			DisplayScreen.ClientRectangle = new Rectangle(-4, -4, DisplayScreen.ScreenSize.Width + 8, DisplayScreen.ScreenSize.Height + 8);
            
            // PCVersion was set to true just above, so the saved location is always read here,
            // after the centring.
            if (PCVersion)
                this.GetSavedLocation();


			// DragEnter accepts any file drop; DragDrop then checks the file itself.
			this.AllowDrop = true;  //Drag and DROP
			this.DragEnter += new DragEventHandler(PCForm_DragEnter);
			this.DragDrop += new DragEventHandler(PCForm_DragDrop);
			
			this.SetFormStyle();
			// Passing false resumes layout without forcing an immediate layout pass.
			this.ResumeLayout(false);
		}
		
        public override String Text 
        { 
            get 
            {
                return base.Text;
            }
            set 
            { 
                // Assigns first, so subscribers see the new caption when the event fires.
                base.Text = value;

                if (EventChangePlcText != null)
                    EventChangePlcText(this, null);
            }   
        }

    //######################################### DRAG and DROP EVENTS  #################################################  
        private void PCForm_DragDrop(object sender, DragEventArgs e)
		{
			// Handle FileDrop data.
			string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			// Only the first dropped file is used; any others are ignored, and an empty drop does
			// nothing.
			if (FileList != null && FileList.Length > 0)
			{
				FileInfo fi = new FileInfo(FileList[0]);
				// The extension is lower-cased, so ".PLC" is accepted. A missing file or any other
				// extension shows the incorrect-data message.
				if (fi.Exists && fi.Extension.ToLower() == ".plc")
				{
					OpenFile(fi.FullName);
					return;
				}
				VELRETORMessageBox.Show(this, CommonText.TextIncorrectData);
			}
		}

		private void PCForm_DragEnter(object sender, DragEventArgs e)
		{
			// Shows the copy cursor for any file drop, whatever its extension.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

	// ############################################ standard functions  ###################################################

		protected override void OnHandleCreated(EventArgs e)
		{
			// Centres the form again when its window handle is created, before the base handler
			// runs.
			this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
			base.OnHandleCreated (e);
		}

		/// <summary>
		/// Empty override: this form does no location check and does not call the base version.
		/// </summary>
		public override void LocationCheck()
		{
		}

        protected override void OnResize(EventArgs e)
        {

            base.OnResize(e);
        }
		

		void fSymbolicView_DoubleClick(object sender, EventArgs e)
		{
			// A double-click in the symbol list opens the edit dialog for a symbol.
			EditSymbolicNameButton_Command();  //Edit symbol
		}

  //######################################### Printing ##################################################

		void Form1_PrintEvent()
		{
			// Sets up one print job. pd.Print then calls pd_PrintPage once per page until
			// HasMorePages is false. Any exception, including one from a missing printer, is shown
			// in a plain message box.
			try
			{
				PrintDocument pd = new PrintDocument();
				pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
				
				// Dimension 0 of Elements is the column and dimension 1 the line, so these hold
				// the counts, not the upper bounds.
				maxX = this.ActiveLadder.Elements.GetUpperBound(0) + 1;
				maxY = this.ActiveLadder.Elements.GetUpperBound(1) + 1;
				
				currentLine = 0;
				hasSecondPage = false;
				
				pd.Print();
				
			}
			catch (Exception ex)
			{
				MessageBox.Show("Print err " + ex.Message);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
            this.SetEnable(true);
		}

		/// <summary>
		/// Each page holds 15 ladder lines; a block of lines may need a second page for wide
		/// columns.
		/// </summary>
		const int linesPerPage = 15;

		const int columnPerPage = 10;

		/// <summary>
		/// First line of the block being printed. It advances by linesPerPage only after a block is
		/// finished.
		/// </summary>
		int currentLine;

		int maxX, maxY;

		/// <summary>
		/// Set while painting a block's first page when an element beyond the page's columns is
		/// found, so the next call prints the same block again for the wide columns.
		/// </summary>
		bool hasSecondPage = false;

		private void pd_PrintPage(Object sender, PrintPageEventArgs e)
		{
			LadderDiagramCtrl tmpLadderDiagram = this.ActiveLadder;

			// The flag is copied before the loop because the first-page pass can set hasSecondPage
			// partway through.
			int start = currentLine;
			int finish = currentLine + linesPerPage;
			bool secondpage = hasSecondPage;
			for(int line = start; line < finish && line < maxY; line++)
			{
				if(secondpage)
				{
					// The second-page pass paints columns 10 and up, passing (10, start) as the
					// Point argument.
					for(int column = columnPerPage; column < maxX; column++)
					{

						if(tmpLadderDiagram.Elements[column, line] != null)
						{
							tmpLadderDiagram.Elements[column, line].Paint(
								e.Graphics, 
								new Point(columnPerPage, start));
						}
					}
				}
				else
				{
					for(int column = 0; column < maxX; column++)
					{

						if(tmpLadderDiagram.Elements[column, line] != null)
						{
							// The first-page pass paints columns 0 through 10. A non-null element
							// past column 10 is not painted here and only marks the block for a
							// second page.
							if(column > columnPerPage)
							{
								hasSecondPage = true;
							}
							else
							{
								tmpLadderDiagram.Elements[column, line].Paint(
									e.Graphics, 
									new Point(0, start));
							}
						}
					}
				}
			}
			if(!hasSecondPage | secondpage) currentLine += linesPerPage;
			if(secondpage) hasSecondPage = false;
			if(currentLine < maxY)
				e.HasMorePages = true;
			else
				e.HasMorePages = false;
		}
	//############################################ EXIT functions  ###################################################
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base runs first; after that, an Excel instance that is still held is quit and
            // released, and any error is ignored.
            base.OnClosing(e);

            //Kill Excel
            try
            {
                if (App != null)
                {
                    App.Quit();
                    Marshal.ReleaseComObject(App);
                }
            }
            catch { }
            App = null;
        }

	//############################################ Mouse functions  ###################################################

        protected override void OnMouseWheel(MouseEventArgs e)
        {
			// Passes the wheel clicks and delta to the base helper before the normal wheel
			// handling.
			SetMouseWheelValue(e, e.Clicks, e.Delta);

            base.OnMouseWheel(e);
        }

        //#################################################################################################
        protected override void ShowVerisonInfo(String VerLang) 
		{
			// Builds the about text from the executable's file name, its last write time in the
			// language's date format, a fixed editor version, and the loaded program's file
			// version.
			FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName);
			
			String str1;
			str1 = fileInfo.Name;
			str1 += "\r\n" + fileInfo.LastWriteTime.ToString(Language.GetDateTimeFormat);
			str1 += "\r\n" + "PLC editor version: " + 33.ToString();
            str1 += "\r\n" + "PLC file version: " + this.PlcProgram.FileVersion.ToString();
            TelmeDor.VELRETORMessageBox.Show(this, str1, VerLang, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Asterisk, VELRETORMessageBoxDefaultButton.Button1);
		}

        protected override void MenuItemEnabled()
		{
			base.MenuItemEnabled();
		}
//######################################### XLS toolbar commands ################################################

        //####################### Symbolic xls import ######################################

        public override void miImport_xls_Command()
		{
			//Open file
			FileDialogOpenNew fd = new FileDialogOpenNew(this);
			// Only *.xls files are offered.
			fd.Filter = QuareLin_Language.xls_Opendoc + "|*.xls";
			ImportSymbolxls import = null;
			
			if (DialogResult.OK == fd.ShowDialog())
			{
				// The default button is the second one, and any answer but Yes cancels the import.
				if(VELRETORDialogResult.Yes != VELRETORMessageBox.Show(this, CommonText.TextImportThisFile + "\r\n" + fd.FileName, QuareLin_Language.do_importing, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2))
				{
					return;
				}
				
				// The process snapshot has to be taken before the Application is created, so that
				// KillExcel can tell which Excel process is new.
				CheckExcelProcesses();
				
				if(App == null)
					App = new Microsoft.Office.Interop.Excel.Application();
                
				try
				{
					Rectangle rect = this.RectangleToScreen(this.ClientRectangle);
					import = new ImportSymbolxls(fd.FileName, App, this.fSymbolicView, rect.X + this.Width / 2, rect.Y + this.Height / 2); //Create form
					import.do_ImportEvent += new ImportSymbolxls.Import_SymbolEvent(One_Symbol_Import); //Add event
					if (import != null)
						import.ShowDialog(); //import

					import.do_ImportEvent -= new ImportSymbolxls.Import_SymbolEvent(One_Symbol_Import); //Remove event
				}
				catch (Exception ex)
				{
					// Messages that start with Handled_string are meant for the user and are shown
					// without the prefix. Any other exception is shown with the
					// unhandled-exception label.
					if (ex.Message.StartsWith(QuareLin_Language.Handled_string))//Show handled exception, Unhandled exception = Debug error
					{
						string err = ex.Message.Replace(QuareLin_Language.Handled_string, "");
						VELRETORMessageBox.Show(this, err);
					}
					else
					{
						VELRETORMessageBox.Show(this, QuareLin_Language.unhandled_exception + ": " + ex.Message);
					}
				}
				finally   //Always do it
				{
					//Kill Excel
					if (App != null)
					{
						// Cleanup runs even after an exception: quit Excel, collect garbage,
						// release the COM object, then kill any Excel process not in the snapshot.
						App.Quit();
						System.GC.Collect();
						FreeObject(App);
						KillExcel();
					}

                    App = null;

					//Update Symbolic view				
					ActiveLadder.Refresh();
					// Refreshes the ladder so that imported symbol names appear.
					ActiveLadder.Invalidate();
				} 
			}
			fd.Dispose();
		}

		//######################### Symbolic xls export #####################################################
		
		public override void miExport_xls_Command()
		{
			// Export uses the same process snapshot, lazy creation and cleanup as import. The
			// finally block also runs when the dialog is cancelled; App is then null and nothing
			// happens.
			FileDialogSaveNew fd = new FileDialogSaveNew(this);
			fd.Filter = QuareLin_Language.xls_Opendoc + "|*.xls";
			
			try
			{
				if (DialogResult.OK == fd.ShowDialog())
				{
					CheckExcelProcesses();
					
                    if (App == null)
						App = new Microsoft.Office.Interop.Excel.Application();
     
					Rectangle rect = this.RectangleToScreen(this.ClientRectangle);
					ExportSymbolxls export = new ExportSymbolxls(fd.FileName, App, this.fSymbolicView, rect.X + this.Width / 2, rect.Y  + this.Height / 2); //Create form
					export.ShowDialog();
				}
				fd.Dispose();
			}
			catch (Exception ex)
			{
				if (ex.Message.StartsWith(QuareLin_Language.Handled_string))//Show handled exception, Unhandled exception = Debug error
				{
					string err = ex.Message.Replace(QuareLin_Language.Handled_string, "");
					VELRETORMessageBox.Show(this, err);
				}
				else
				{
					VELRETORMessageBox.Show(this, QuareLin_Language.unhandled_exception + ": " + ex.Message);
				}
			}
			finally   //Always do it
			{
				//Kill Excel
				if (App != null)
				{
					App.Quit();
					System.GC.Collect();
					FreeObject(App);
					KillExcel();
				}
				App = null;
			} 
		}

	//############################ Kill the processes of Excel ############################## Begin ########################################################################

		void FreeObject(object o)
		{
			try
			{
				// Releases the COM wrapper. Any exception is swallowed so that cleanup can go on
				// to KillExcel.
				Marshal.ReleaseComObject(o);
			}
			catch{}
			finally
			{
				o = null;
			}
		}

		
		//First delete the existing old excel process
		Hashtable myXLSHashtable;
		void CheckExcelProcesses()
		{
			// Rebuilds the table on every call, so each command compares only against its own
			// snapshot.
			Process[] currentExcelProc = Process.GetProcessesByName("excel"); //PLC name can't be excel
			myXLSHashtable = new Hashtable();
			int i=0;
			
			foreach (Process proc in currentExcelProc)
			{
				myXLSHashtable.Add(proc.Id, i);
				i++;
			}
		}

		//Then Kill the NEW excel process
		private void KillExcel()
		{
			// Requires CheckExcelProcesses to have filled myXLSHashtable first. Kills every Excel
			// process whose ID is missing from the snapshot, that is, any process started since it
			// was taken.
			foreach (Process proc in Process.GetProcessesByName("excel")) //PLC name can't be excel
			{
				if (!myXLSHashtable.ContainsKey(proc.Id))
					proc.Kill();
			}
		}

		//####################################  Kill the processes of Excel ############################## End #########################################################################

//########################################  COPY SYMBOLS ##########################################################################################

		public override void miSymbolsCopy_Command()
		{
			try
			{
				string Symb = "";
				int SymbCounter = 0;
				// Writes one line per selected row as Name, address, comment and group, separated
				// by tabs and ending in CRLF. This is the column order miSymbolsPaste_Command
				// splits on.
				for( int i = 0; i < fSymbolicView.SelectedItems.Count; i++ ) //Do for each selected item
				{		
					tPlcSymb mySymb = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.SelectedItems[i].SubItems[0].Text);
					Symb += mySymb.Name + "\t";
					Symb += mySymb.AddressRefStr + "\t";
					Symb += mySymb.Comment + "\t";
					Symb += mySymb.Group.ToString(); //NC6 tool  only!
					Symb += "\r\n";
					SymbCounter++;
				}
				
				// With nothing selected, the clipboard is left unchanged and no status is written.
				if(Symb != "")
				{
					Clipboard.SetText(Symb);
					WriteToStatus(QuareLin_Language.do_copied_symbols + ": " + SymbCounter.ToString());
				}
			}
			catch (Exception e)
			{
				VELRETORMessageBox.Show(this, e.Message);
			}
		}
		
//########################################  INSERT SYMBOLS COPIED FROM CLIPBOARD ##########################################################################################

		public override void miSymbolsPaste_Command()
		{
			// Returns silently when editing is disabled.
			if(EditDisabled)
				return;
			
			
			try
			{
				string[] newlinehandler = new string[] {"\r\n"};
				
				// Splits only on CRLF and drops empty lines, so text with LF-only line ends
				// arrives as a single row.
				string[] words = Clipboard.GetText().Split(newlinehandler, StringSplitOptions.RemoveEmptyEntries);
				
				// Both values are shared by reference across all rows. A "don't show again"
				// choice, a cancel of overwrite questions, or Yes-to-all therefore holds for the
				// rest of the paste.
				eAskUsr AskUser = eAskUsr.AllEnable;
				bool Overwrite = false;

				int paste_counter = 0;

				for( int i = 0; i < words.Length; i++ ) //Do for each line
				{		
					string[] description = words[i].Split('\t'); //0=Name, 1 = Address, 2 = Comment, 3 = GROUP (NC6 tool  only!)
					
					if(One_Symbol_Import(description, ref Overwrite, ref AskUser))
						paste_counter++;
				}
				
				// Re-sorts the list by whichever sort mode is active, so pasted symbols land in
				// place.
				if(fSymbolicView.SortByPhysical)
					fSymbolicView.SortByPhys();
				else if(fSymbolicView.SortBySymbol)
					fSymbolicView.SortBySym();
				
				WriteToStatus(QuareLin_Language.do_inserted_symbols + ": " + paste_counter.ToString());
			}
			catch (Exception e)
			{
				VELRETORMessageBox.Show(this, e.Message);
			}
			
			//Update Symbolic view				
			ActiveLadder.Refresh();
			ActiveLadder.Invalidate();
		}
//##############################################################################################################################

		private bool One_Symbol_Import(string[] sNewSymb, ref bool Overwrite, ref eAskUsr AskUser)
		{
			// Plain row format with the group column read. Paste and the xls import dialog use
			// this form.
			return One_Symbol_Import(sNewSymb, ref Overwrite, ref AskUser, false, true);
		}


		
////###############################################################################################################################	
//		sNewSymb[0] = Name
//		sNewSymb[1] = Address
//		sNewSymb[2] = Comment
//		sNewSymb[3] = GROUP (NC6 tool  only!)
		
		public bool One_Symbol_Import(string[] sNewSymb, ref bool Overwrite, ref eAskUsr AskUser, bool VELRETOR_6_format, bool ReadGroup)
		{
			// Returns true only when AddSymb succeeds. Checks run in order: column count, group,
			// address, base/offset/bit for references, then name, then overwrite. Each failed
			// check follows one pattern: if its AskUser flag is clear the row is skipped silently;
			// otherwise a dialog is shown, and choosing Ignore clears the flag so later rows skip
			// silently. The row is skipped either way.
			bool RetVal = false; //Return value
			
			//There is no address
			if(sNewSymb.Length < 3) // + group
				return RetVal;
			
			string[] sAddrRef = new string[] {"", "", ""};  //Converted text buffer
			
			// VELRETOR 6 rows need six columns. Columns 3 to 5 preset the base, offset and bit.
			if (VELRETOR_6_format) //VELRETOR 6 symbol format
			{
				if(sNewSymb.Length < 6)
					return RetVal;
				
				sAddrRef[0] = sNewSymb[3];
				sAddrRef[1] = sNewSymb[4];
				sAddrRef[2] = sNewSymb[5];
			}
			
			// This copy is used only for address parsing; symbols are added to the program's own
			// table.
			tPlcSymb PlcSymbTable = new tPlcSymb(this.PlcProgram.SymbolicView.PlcSymbTable);
			
			
			//GROUP value
			tPlcSymb.GroupEnum eGroup = tPlcSymb.GroupEnum.Normal; //default group	
			
			// An empty group column falls back to Normal. Symbols in group NC are never imported. Any
			// other unknown non-empty group skips the row without asking.
			if(ReadGroup)//Optional question (Metal control)
			{
				if(sNewSymb.Length > 3) // make sure there is a group definition BEFORE calling
				{
					// Group names are matched exactly against the enum names, so "normal" counts
					// as an unknown group.
					if(sNewSymb[3] == tPlcSymb.GroupEnum.Normal.ToString()) 
					{
						eGroup = tPlcSymb.GroupEnum.Normal;   //Normal
					}
					else if(sNewSymb[3] == tPlcSymb.GroupEnum.Import.ToString())
					{
						eGroup = tPlcSymb.GroupEnum.Import;   //Import
					}
					else if(sNewSymb[3] == tPlcSymb.GroupEnum.NC.ToString())
					{
						if( (AskUser & eAskUsr.Show_NCSymbPasteErr) == 0) 
							return RetVal; //Do not ask, just return			
						
						if(AskShowErrorAgain(this, QuareLin_Language.nc_symbol_paste_err + "! \"" + sNewSymb[0] + "\"", ""))
							return RetVal;  //Skip this symbol

						AskUser = AskUser & (~eAskUsr.Show_NCSymbPasteErr);
						return RetVal;  //Skip this symbol
					}
					else if (!(sNewSymb[3] == null || sNewSymb[3] == "")) //Overwrite if there is no type, first try
					{
						return RetVal;
					}
				}
			}
			
			//Check the address		
			if(PlcSymbTable.GetReferenceData(sNewSymb[1], ref sAddrRef) < 0  && !AddSymbolForm.CheckNewTextStatic(sNewSymb[1]))
			{
				if( (AskUser & eAskUsr.Show_InvalidAddress) == 0) 
					return RetVal; //Do not ask, just return
				
				if(AskShowErrorAgain(this, QuareLin_Language.invalid_address + ": \"" + sNewSymb[1] + "\"", ""))
					return RetVal;

				AskUser = AskUser & (~eAskUsr.Show_InvalidAddress);
				return RetVal;  //Skip this symbol
			}
			
			//Reference
			if(sNewSymb[0].Length > 0) //There is a symbolic name
			{
				if(sAddrRef[0] != "") //There is a reference
				{
					tPlcSymb _base =  this.PlcProgram.SymbolicView.PlcSymbTable.GetSymb(sAddrRef[0]); //get base address: 150-200 <> e|x|wd 150
					
					if(_base == null) //There is no base address
					{	
						if( (AskUser & eAskUsr.Show_InvalidBase) == 0) 
							return RetVal; //Do not ask, just return
						
						if(AskShowErrorAgain(this, QuareLin_Language.invalid_base + ": \"" + sAddrRef[0] + "\"", ""))
							return RetVal;

						AskUser = AskUser & (~eAskUsr.Show_InvalidBase);
						return RetVal;  //Skip this symbol
					}
					
					// Reference symbols are stored by base, offset and bit, so the address column
					// is cleared.
					sNewSymb[1] = "";

					//Check the reference offset
					bool offsError = false;
					try
					{
						// The offset must be all digits. An empty offset passes this loop, but
						// Convert.ToInt32 then throws, and the catch below marks it as an error.
						foreach(char c in sAddrRef[1])
						{
							if (c < '0' || c > '9')
								offsError = true;
						}
						
						// The base index plus the offset must stay below NumberPlcMemSize.
						// Example: if that were 1000, base Index 990 with offset "20" gives 1010
						// and fails.
						if (!offsError && Config.NumberPlcMemSize <= Convert.ToInt32(sAddrRef[1]) + _base.Index)
							offsError = true;
					}
					catch
					{
						offsError = true;
					}
					
					if(offsError)
					{
						if( (AskUser & eAskUsr.Show_InvalidRefOffs) == 0) 
							return RetVal; //Do not ask, just return
						
						if(AskShowErrorAgain(this, QuareLin_Language.invalid_refoffs + ": \"" + sAddrRef[1] + "\"", ""))
							return RetVal;

						AskUser = AskUser & (~eAskUsr.Show_InvalidRefOffs);
						return RetVal;  //Skip this symbol
					}

					//Check the reference bit
					bool bitError = false;
					try
					{
						if (sAddrRef[2] != null && sAddrRef[2] != "")
						{
							// "-1" means no bit and is stored as empty. Otherwise the bit must be
							// within 0..31, and when the base type is non-negative, so must bit +
							// type. Example: bit 28 with type 7 gives 35 and fails.
							if (sAddrRef[2] == "-1")
								sAddrRef[2] = "";
							else
							{
								int bit = Convert.ToInt32(sAddrRef[2]);
								int type = Convert.ToInt32(_base.Type);
								int lastBit = bit;
								if (0 <= type)
									lastBit = bit + type;
								
								if (bit < 0 || bit > 31 || lastBit < 0 || lastBit > 31)
									bitError = true;
							}
						}
					}
					catch
					{
						bitError = true;
					}
					
					if(bitError)
					{
						if( (AskUser & eAskUsr.Show_InvalidRefBit) == 0) 
							return RetVal; //Do not ask, just return
						
						if(AskShowErrorAgain(this, QuareLin_Language.invalid_refbit + ": \"" + sAddrRef[2] + "\"", ""))
							return RetVal;

						AskUser = AskUser & (~eAskUsr.Show_InvalidRefBit);
						return RetVal;  //Skip this symbol
					}
				}
			}
			else //emplty symbol name
			{
				if( (AskUser & eAskUsr.Show_InvalidSymbName) == 0) 
					return RetVal; //Do not ask, just return
				
				if(AskShowErrorAgain(this, QuareLin_Language.invalid_symbolic_name + ": \"" + sNewSymb[0] + "\"", ""))
					return RetVal;

				AskUser = AskUser & (~eAskUsr.Show_InvalidSymbName);
				return RetVal;  //Skip this symbol
			}
			
			// Only the first character is tested, so "5abc" is rejected here while "a5" goes on to
			// the character filter. The name cannot be empty at this point.
			if(AddSymbolForm.AllNum(sNewSymb[0][0].ToString())) //Cannot be full number, ex 50
			{
				if( (AskUser & eAskUsr.Show_InvalidSymbName) == 0) 
					return RetVal; //Do not ask, just return
				
				if(AskShowErrorAgain(this, QuareLin_Language.invalid_symbolic_name + ": \"" + sNewSymb[0] + "\"", ""))
					return RetVal;

				AskUser = AskUser & (~eAskUsr.Show_InvalidSymbName);
				return RetVal;  //Skip this symbol
			}
			
			
			// Every character must pass IsSymbolicCharacter.
			foreach(char ch in sNewSymb[0]) //Do a character filter (to pass by a=0x61=48 and A filters)
			{
				if (!AddSymbolForm.IsSymbolicCharacter(ch)) 
				{
					if( (AskUser & eAskUsr.Show_InvalidSymbName) == 0) 
						return RetVal; //Do not ask, just return
					
					if(AskShowErrorAgain(this, QuareLin_Language.invalid_symbolic_name + ": \"" + sNewSymb[0] + "\"", ""))
						return RetVal;

					AskUser = AskUser & (~eAskUsr.Show_InvalidSymbName);
					return RetVal;  //Skip this symbol
				}
			}
			
			//Delete the symbol if Overwriting Is selected by the user
			if (Overwrite)
			{
				// Once the user has chosen Yes-to-all, an existing symbol of the same name is
				// deleted before the add, without asking again.
				tPlcSymb TmpSymb = null;
				if(this.PlcProgram.SymbolicView.PlcSymbTable.GetSymb(sNewSymb[0], out TmpSymb))
				{
					if(!this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]))
					{
						if( (AskUser & eAskUsr.Show_OverwriteErr) == 0) 
							return RetVal; //Do not ask, just return
						
						if(AskShowErrorAgain(this, QuareLin_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", ""))
							return RetVal;

						AskUser = AskUser & (~eAskUsr.Show_OverwriteErr);
						return RetVal;  //Skip this symbol
					}
				}
			}			
			
			//¤¤¤¤¤¤¤¤¤¤¤¤¤¤¤
			RetVal = this.PlcProgram.SymbolicView.PlcSymbTable.AddSymb(sNewSymb[0], sNewSymb[1], sNewSymb[2], sAddrRef[0], sAddrRef[1], sAddrRef[2], eGroup);// Save
			//¤¤¤¤¤¤¤¤¤¤¤¤¤¤¤
			
			if ((AskUser & eAskUsr.Ask_Overwrite) != 0 && RetVal==false) //check if asking is allowed
			{
				// A failed add is handled as a clash with an existing symbol of the same name.
				tPlcSymb in_plc_used_symb = this.PlcProgram.SymbolicView.PlcSymbTable.GetSymb(sNewSymb[0]);
				
				// Symbols in group NC are never replaced; the row is reported and skipped.
				if(in_plc_used_symb.Group == tPlcSymb.GroupEnum.NC)
				{
					if( (AskUser & eAskUsr.Show_NCSymbOwrErr) == 0) 
						return RetVal; //Do not ask, just return
					
					if(AskShowErrorAgain(this, QuareLin_Language.nc_symbol_overwrite_err + "! \"" + sNewSymb[0] + "\"", ""))
						return RetVal;

					AskUser = AskUser & (~eAskUsr.Show_NCSymbOwrErr);
					return RetVal;
				}

				// The question shows the existing address (plain, or base | offset | bit) next to
				// the new one.
				string msg = QuareLin_Language.plcsymb_exist_overwrite_1 + " \"" + in_plc_used_symb.Name + "\" " + QuareLin_Language.plcsymb_exist_overwrite_2 + "\r\n" + QuareLin_Language.plcsymb_exist_overwrite_3 + ": ";

				if(in_plc_used_symb.BaseName == "" || in_plc_used_symb.BaseName == null)
					msg += in_plc_used_symb.AddStr;
				else
				{
					msg += in_plc_used_symb.BaseName + " | " + in_plc_used_symb.Offset;
					if(0 <= in_plc_used_symb.Bit)
						msg += " | " + in_plc_used_symb.Bit;
				}

				msg += "\r\n" + QuareLin_Language.plcsymb_exist_overwrite_4 + ": ";

				if(sAddrRef[0] == "")
					msg += sNewSymb[1];
				else
				{
					msg += sAddrRef[0] + " | " + sAddrRef[1];
					if(sAddrRef[2] != "-1" && sAddrRef[2] != "")
						msg += " | " + sAddrRef[2];
				}


				// Yes-to-all replaces this symbol and sets Overwrite for later rows. Yes replaces
				// only this one. Cancel clears Ask_Overwrite, so later clashes are skipped
				// silently. Any other answer leaves RetVal false, and the row is skipped.
				switch(VELRETORMessageBox.Show(this, msg, QuareLin_Language.Symbol_overwrite, VELRETORMessageBoxButtons.YesNoAll, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2))
				{	
					case VELRETORDialogResult.YesAll:
						Overwrite = true;  //Overwrie
						if(this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]))
						{
							RetVal = this.PlcProgram.SymbolicView.PlcSymbTable.AddSymb(sNewSymb[0], sNewSymb[1], sNewSymb[2], sAddrRef[0], sAddrRef[1], sAddrRef[2], eGroup);// Save
							if(RetVal == false)
							{
								if(!AskShowErrorAgain(this, QuareLin_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", ""))
									AskUser = AskUser & (~eAskUsr.Show_OverwriteErr);
							}
						}
						else
						{
							if( (AskUser & eAskUsr.Show_OverwriteErr) == 0) 
								return RetVal; //Do not ask, just return

							if(!AskShowErrorAgain(this, QuareLin_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", ""))
								 AskUser = AskUser & (~eAskUsr.Show_OverwriteErr);

							return RetVal;  //Skip this symbol
						}

						break;
					case VELRETORDialogResult.Yes:  
						if(this.PlcProgram.SymbolicView.PlcSymbTable.DelSymb(sNewSymb[0]))
						{
							RetVal = this.PlcProgram.SymbolicView.PlcSymbTable.AddSymb(sNewSymb[0], sNewSymb[1], sNewSymb[2], sAddrRef[0], sAddrRef[1], sAddrRef[2], eGroup);// Save
							if(RetVal == false)
							{
								if(!AskShowErrorAgain(this, QuareLin_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", ""))
									AskUser = AskUser & (~eAskUsr.Show_OverwriteErr);

								return RetVal;  //Skip this symbol
							}
						}
						else
						{
							if( (AskUser & eAskUsr.Show_OverwriteErr) == 0) 
								return RetVal; //Do not ask, just return

							if(!AskShowErrorAgain(this, QuareLin_Language.invalid_overwriteerr + ": \"" + sNewSymb[0] + "\"", ""))
								AskUser = AskUser & (~eAskUsr.Show_OverwriteErr);

							return RetVal;  //Skip this symbol
						}

						break;
					case VELRETORDialogResult.CANCEL: //Overwrite dont ask again
						AskUser = AskUser & ~(eAskUsr.Ask_Overwrite);
						break;
				}
			}
				
			//set modify
			if(this.Modified == false && RetVal == true)
				this.Modified = true;
			
			return RetVal;
		}
		
		////####################################################################################################################################
	
	
		private bool AskShowErrorAgain (TelmeDor.VELRETORFormPanelBase  fatherForm, string Msg, string Caption)
		{
			
			// Places the dialog relative to the given form, or an empty rectangle when there is
			// none. Returns false only for Ignore, which callers treat as "don't show this error
			// again".
			System.Drawing.Rectangle fatherFormRect;
			fatherFormRect = new Rectangle();  //If there is no father
			
			if(fatherForm != null) //Extend rectangle
				fatherFormRect = new System.Drawing.Rectangle(fatherForm.Location, fatherForm.Size);
			
			if (DialogResult.Ignore == new MessageCheckBox(fatherFormRect, Msg, Caption).ShowDialog()) //Choise dialog
				return false;
			
			return true; 
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets sizes on inherited controls and the form's own size, icon, name and caption.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PCForm));
            this.SuspendLayout();
            // 
            // fSymbolicView
            // 
            this.fSymbolicView.Size = new System.Drawing.Size(100, 205);
            // 
            // myStatusBar
            // 
            this.myStatusBar.Location = new System.Drawing.Point(0, 450);
           
            // 
            // PCForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(995, 474);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form1";
            this.Text = "VELRETOR PLC Editor";

            this.ResumeLayout(false);
        }
	}
}
