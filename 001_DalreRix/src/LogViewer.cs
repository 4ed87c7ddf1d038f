/*
 * A Windows Forms log viewer that shows up to ten log files, one per tab, plus an overview panel
 * with one cell per tab. The first tab always hosts lViewerControl, and each tab added later gets
 * its own viewer in floglist. All per-tab arrays are indexed by tab position, so adding, closing
 * and shifting pages must keep them in step. Open, drag and drop and Refresh all go through
 * FileOpen, which loads the log into the selected tab's viewer and shows a Machine.png found
 * beside the log in that tab's overview cell. SetPanelLogSize arranges the cells as a grid
 * whenever the tab count changes or the form is resized.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using CalraDor;

namespace DalreRix
{
	public class LogViewer : CalraDor.TouchRealForm
	{
		/// <summary>
		/// Directory of the executing module, with a backslash appended by the constructor when it
		/// is missing.
		/// </summary>
		private string strMainDir;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.OpenFileDialog openDialog;
		private System.Windows.Forms.SaveFileDialog saveDialog;
		private CalraDor.Btn btnRefresh;
		private System.Windows.Forms.MainMenu mainmenu;
		private System.Windows.Forms.MenuItem menuItemPage;
		private System.Windows.Forms.MenuItem menuItemPageNew;
		private System.Windows.Forms.MenuItem menuItemPageClose;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemExp;
		private System.Windows.Forms.MenuItem menuItemRefresh;
		private System.Windows.Forms.MenuItem menuItemFont;
		private System.Windows.Forms.MenuItem menuItemOnes;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;

		/// <summary>
		/// Per-page slots indexed by tab position, ten at most, which matches the page limit in
		/// menuItemPageNew_Click. Slot 0 of floglist stays null because the first page holds
		/// lViewerControl instead.
		/// </summary>
		private MiriRel.LogViewerControl[] floglist = new MiriRel.LogViewerControl[10];
		private TelmeDor.VELRETORPanel[] panellistMain = new TelmeDor.VELRETORPanel[10];
		private Panel[] panellist = new Panel[10];
		private TelmeDor.ImageControl[] pictMachine = new TelmeDor.ImageControl[10];
		private TelmeDor.ImageControl[] pictGrafik = new TelmeDor.ImageControl[10];
		private MiriRel.LogViewerControl lViewerControl;
		/// <summary>
		/// File last opened on each tab, read by Refresh and by the title update; null or empty
		/// means the tab has no file yet.
		/// </summary>
		private string[] openFile = new string[10];
		private string strMachine = "Machine";
		private string strCaption = "LogViewer";
		private TelmeDor.VelretorMenuItem milogdfrom;
		private TelmeDor.VelretorMenuItem milogdto;
		private TelmeDor.VelretorMenuItem milog7;
		/// <summary>
		/// Overview panel added straight to the form, holding one bordered cell per page with a
		/// machine picture on the left and a diagram on the right.
		/// </summary>
		private Panel panelOnes;

		public LogViewer()
		{
			TelmeDor.Config.SetFullPathName(false);
			try 
			{
				// Makes the executable's directory the current directory. Both paths get a
				// trailing backslash before the case-insensitive compare, and any failure is
				// swallowed, leaving the current directory unchanged.
				this.strMainDir = new System.IO.FileInfo(
					System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName).Directory.FullName;
				if (this.strMainDir.Length > 0)
					if (this.strMainDir[this.strMainDir.Length-1] != '\\')
						this.strMainDir += "\\";
				string dir = System.Environment.CurrentDirectory;
				if (dir.Length > 0)
					if (dir[dir.Length-1] != '\\')
						dir += "\\";
				if (dir.Length != this.strMainDir.Length || dir.ToLower() != this.strMainDir.ToLower())
					System.Environment.CurrentDirectory = this.strMainDir;
			} catch {}
			MiriRel.LogViewerControl.PCVersion = true;
			InitializeComponent();
			// The caption bar is removed and the form made sizable, so the normal window frame
			// takes its place.
			this.Controls.Remove(captionBar);
			ClientPanel.Dock = DockStyle.Fill;
			FormBorderStyle = FormBorderStyle.Sizable;
			Font = new Font(TelmeDor.Config.FontNameForm, 14, FontStyle.Bold);
			strMachine = TelmeDor.CommonText.LogMachine;
			strCaption = TelmeDor.CommonText.LogCaption;
			Text = strCaption;
			this.Icon = DalreRix.Properties.Resources.LogViewer;
			tabPage1.Text = strMachine + " - 1";
			btnRefresh.Text = TelmeDor.CommonText.MenuRefresh;
			menuItemRefresh.Text = TelmeDor.CommonText.MenuRefresh;
			menuItemFont.Text = TelmeDor.CommonText.MenuFont;
			menuItemExp.Text = TelmeDor.CommonText.MenuExport;
			menuItemOpen.Text = TelmeDor.CommonText.MenuOpen;
			menuItemPageClose.Text = TelmeDor.CommonText.TextClose;
			menuItemPageNew.Text = TelmeDor.CommonText.MenuNew;
			menuItemPage.Text = TelmeDor.CommonText.MenuWindow;
			menuItemOnes.Text = TelmeDor.CommonText.MenuOnlyOne;

			CalraDor.DisplayConfig.UserSideFormWidth = 0;	
			CalraDor.DisplayConfig.UserSideBarWidth = 0;	
			CalraDor.DisplayConfig.UserMenuBarHeight = 0;

			this.ControlBox = true;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			CloseReally = true;

			XPLocationExamine = false;
			this.OffsetSoftkeyHeight = -4;
			this.OffsetStatusHeight  = -4;
			this.OffsetLeftWidth     = -4;
			this.OffsetRightWidth    = -4;
			this.AllowDrop = true;
			// Only the width adapts to the screen, and the height keeps its designer value. For
			// example, 1024x768 has a ratio of 1.33, which is not above 4/3, so w is 512;
			// 1920x1080 has a ratio of 1.78, so w is 480.
			int w = this.Width;
			int h = this.Height;
			if (((float)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / (float)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height) <= (4.0/3.0))
				w = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2;
			else
				w = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 4;
			this.Bounds = new Rectangle((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - w) / 2, 
				(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - h) / 2, 
				w, h);
			// Reaches 4 px beyond each screen edge, in line with the -4 offsets set above.
			TelmeDor.DisplayScreen.ClientRectangle = new Rectangle(-4, -4, 
				TelmeDor.DisplayScreen.ScreenSize.Width + 8, 
				TelmeDor.DisplayScreen.ScreenSize.Height + 8);

			this.openDialog.Filter     = TelmeDor.CommonText.TextFilesFilterTxt + "|" + TelmeDor.CommonText.TextFilesFilterLog;  
			this.saveDialog.Filter     = TelmeDor.CommonText.TextFilesFilterTxt;  

			CalraDor.StyleForm m = new CalraDor.StyleForm();
			CalraDor.Display.CurrentStyle = m.StyleGray;
			MiriRel.LogViewerControl.PCVersion = true;
			m.Dispose();
			if (panelOnes != null)
				panelOnes.Bounds = ClientPanel.Bounds;
			// Cell 0 is built here because the first tab exists from the start. It stays docked to
			// fill until a second page is added.
			panellistMain[0] = new TelmeDor.VELRETORPanel();
			panellistMain[0].BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Normal;
			panellist[0] = new Panel();
			panellistMain[0].Controls.Add(panellist[0]);
			panellistMain[0].Bounds = new Rectangle(1, 1, this.ClientSizeMain.Width - 1, this.ClientSizeMain.Height - 1);
			panellistMain[0].Dock = DockStyle.Fill;
			this.panelOnes.Controls.Add(panellistMain[0]);
			panellist[0].Bounds = new Rectangle(1, 1, panellistMain[0].Width - 1, panellistMain[0].Height - 1);
			pictMachine[0] = new TelmeDor.ImageControl();
			pictMachine[0].Bounds = new Rectangle(0, 0, panellist[0].Width / 2, panellist[0].Height);
			pictMachine[0].Dock = DockStyle.Left;
			panellist[0].Controls.Add(pictMachine[0]);
			pictGrafik[0] = new TelmeDor.ImageControl();
			pictGrafik[0].Bounds = new Rectangle(panellist[0].Width / 2, 0, panellist[0].Width / 2, panellist[0].Height);
			pictGrafik[0].Dock = DockStyle.Fill;
			panellist[0].Controls.Add(pictGrafik[0]);
			pictGrafik[0].BringToFront();	// docked last, so the diagram fills what the machine picture leaves

			lViewerControl.DateLabelEnabled = false;
			lViewerControl.SetParentForm(this);
			// Only the first page's viewer is wired to these events; viewers on added pages are
			// not.
			lViewerControl.EventItemsClick += new MiriRel.LogViewerControl.EventItemsClickDelegate(lViewerControl_EventItemsClick);
			lViewerControl.EventSetCurrentLine += new System.EventHandler(this.lViewerControl_EventSetCurrentLine);
			lViewerControl.SetMyFormStyle(this.BackColor, this.ForeColor);
		}

		/// <summary>
		/// Applies the current display palette to the refresh button before the base class styles
		/// the rest of the form.
		/// </summary>
		public override void SetFormStyle()
		{
			if (btnRefresh != null)
				btnRefresh.SetColors(
					CalraDor.Display.ColorSelectedText,	// final Color selectedForeColor, 
					CalraDor.Display.ColorSelectedBack,	// final Color selectedBackColor, 
					this.ForeColor,						    // final Color inactiveForeColor, 
					CalraDor.Display.ColorAlternateBack,	// final Color inactiveBackColor, 
					CalraDor.Display.ColorActiveBorder,	// final Color borderColor, 
					CalraDor.Display.ColorInactiveText,	// final Color disableForeColor, 
					CalraDor.Display.ColorInactiveBack,	// final Color disableBackColor, 
					CalraDor.Display.ColorInactiveBorder);// final Color disableBorderColor
			base.SetFormStyle();
		}


		/// <summary>
		/// Empty overrides, so the base form's stored-size, resize and location-check steps do
		/// nothing on this form.
		/// </summary>
		public override void StoreOriginalSizes() {}
		public override void DoResizeControls() {}
		public override void LocationCheck(){}

		/// <summary>
		/// Sends the wheel to the viewer on the selected tab: lViewerControl for tab 0, otherwise
		/// its floglist entry when one exists.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (tabControl1.SelectedIndex > 0)
			{
				if (floglist[tabControl1.SelectedIndex] != null)
					floglist[tabControl1.SelectedIndex].MouseWheelEvent(e, e.Clicks, e.Delta);
			}
			else
				lViewerControl.MouseWheelEvent(e, e.Clicks, e.Delta);
			base.OnMouseWheel (e);
		}
		/// <summary>
		/// The overview starts hidden, and menuItemOnes_Click toggles it. The button is placed
		/// after base.OnLoad, using bounds the first viewer supplies.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			panelOnes.Visible = false;
			lViewerControl.SetLoad(true);

			this.SetFormStyle();
			base.OnLoad (e);
			if (btnRefresh != null)
				btnRefresh.Bounds = lViewerControl.GetBoundsForCenter(5, true);
		}
		
		/// <summary>
		/// Keeps the overview panel matched to the client area, re-lays out its grid and recentres
		/// the button on the selected viewer. Any exception here is swallowed.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			try
			{
				if (panelOnes != null)
				{
					panelOnes.Bounds = ClientPanel.Bounds;
					this.SetPanelLogSize();
				}
				
				if (btnRefresh != null)
				{
					if (tabControl1.SelectedIndex > 0)
					{
						if (floglist[tabControl1.SelectedIndex] != null)
							btnRefresh.Bounds = floglist[tabControl1.SelectedIndex].GetBoundsForCenter(5, true);
					}
					else
						btnRefresh.Bounds = lViewerControl.GetBoundsForCenter(5, true);
				}
				
			}
			catch {}
		}

		protected override void OnDragEnter(DragEventArgs drgevent) 
		{
			if(drgevent.Data.GetDataPresent(DataFormats.FileDrop))
				drgevent.Effect = DragDropEffects.Copy;
			else
				drgevent.Effect = DragDropEffects.None;
			base.OnDragEnter(drgevent);
		}
		
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// Only the first dropped file is opened, into the selected tab.
			string[] filenames = (string[])drgevent.Data.GetData(DataFormats.FileDrop, false);
			FileOpen(filenames[0]);
			base.OnDragDrop(drgevent);
		}
		#region Events
		/// <summary>
		/// Puts the selected tab's file name into the title. An index outside the array, such as -1
		/// with no selection, falls through to the catch and leaves the bare caption.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (openFile[tabControl1.SelectedIndex] != null && openFile[tabControl1.SelectedIndex].Length > 0)
					Text = strCaption + " - " + openFile[tabControl1.SelectedIndex];
				else
					Text = strCaption + " -";
			}
			catch { Text = strCaption; }
		}
		private void menuItemPageNew_Click(object sender, System.EventArgs e)
		{
			// At most ten pages, the size of every per-page array.
			if (tabControl1.Controls.Count < 10)
			{
				tabControl1.SuspendLayout();
				this.SuspendLayout();
				TabPage tabPage2 = new TabPage();
				// The count before adding is the new tab's position and so its slot in every
				// array.
				int index = tabControl1.Controls.Count;
				tabPage2.Text = this.strMachine + " - " + (index + 1).ToString();
				floglist[index] = new MiriRel.LogViewerControl();
				floglist[index].Visible = true;
				floglist[index].Font = this.Font;
				floglist[index].Bounds = new Rectangle(0,0,tabPage1.Width, tabPage1.Height);
				floglist[index].Dock = DockStyle.Fill;
				floglist[index].SetMyFormStyle(this.BackColor, this.ForeColor);
				floglist[index].SetLoad(true);
				floglist[index].SetParentForm(this);
				floglist[index].DateLabelEnabled = false;
				tabPage2.Controls.Add(floglist[index]);
				tabControl1.Controls.Add(tabPage2);
				tabControl1.SelectedTab = tabPage2;
				tabControl1.ResumeLayout(false);
				this.ResumeLayout(false);
			
				// Cell 0 is undocked so that SetPanelLogSize can place it in the grid alongside
				// the new cell.
				panellistMain[0].Dock = DockStyle.None;
				panellist[0].Dock = DockStyle.None;
				panellistMain[index] = new TelmeDor.VELRETORPanel();
				panellistMain[index].BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Normal;
				// Placeholder size only; SetPanelLogSize below sets the real bounds.
				panellistMain[index].Bounds = new Rectangle(0, 0, 100, 100);
				this.panelOnes.Controls.Add(panellistMain[index]);
				panellist[index] = new Panel();
				panellist[index].Bounds = new Rectangle(1, 1, panellistMain[index].Width - 1, panellistMain[index].Height - 1);
				panellistMain[index].Controls.Add(panellist[index]);

				pictMachine[index] = new TelmeDor.ImageControl();
				pictMachine[index].Bounds = new Rectangle(1, 1, panellist[index].Width / 2, panellist[index].Height - 2);
				pictMachine[index].Dock = DockStyle.Left;
				panellist[index].Controls.Add(pictMachine[index]);
				pictGrafik[index] = new TelmeDor.ImageControl();
				pictGrafik[index].Bounds = new Rectangle(panellist[index].Width / 2, 1, 
					panellist[index].Width / 2 - 2, panellist[index].Height - 2);
				pictGrafik[index].MouseDown +=new MouseEventHandler(LogViewer_MouseDown);
				panellist[index].Controls.Add(pictGrafik[index]);
				SetPanelLogSize();
			}
		}

		/// <summary>
		/// Shows the clicked control and its bounds in a message box. Only the diagrams of pages
		/// added after the first are hooked to it.
		/// </summary>
		private void LogViewer_MouseDown(object sender, MouseEventArgs e)
		{
			Control c = (Control)sender;
			MessageBox.Show(sender + " " + c.Bounds);
		}

		/// <summary>
		/// Lays out one overview cell per page. Rows come from the page count divided by 3, rounded
		/// up, except that 7, 8 and 10 pages use 2 rows.
		/// </summary>
		private void SetPanelLogSize()
		{
			int cnt = tabControl1.Controls.Count;
			int rows = cnt / 3;
			if (cnt % 3 != 0)
				rows++;
			if (cnt == 7 || cnt == 8)
				rows = 2;
			if (cnt == 10)
				rows = 2;
			string txt = "";
			// Dividing by rows - 0.01 pushes an exact quotient just above the integer and a half
			// just above .5, so Convert.ToInt32 rounds up. With 5 pages and 2 rows, 5/1.99 = 2.51
			// gives 3 columns, whereas 5/2 = 2.5 would round to even, 2, and leave too few cells.
			// With 6 pages, 6/1.99 = 3.02 gives 3.
			int columns = Convert.ToInt32((double)cnt / (rows - 0.01));
			int w = panelOnes.Width / columns;
			int h = panelOnes.Height / rows;
			int x = 0;
			int dx = 0;
			txt = "\r\n" + cnt + " " + (rows + 0.2) + " " + ((double)cnt / (double)rows).ToString();
			for (int i = 0; i < panellistMain.Length; i++)
			{
				if (panellistMain[i] != null)
				{
					x = 0;
					// A cell reaching within 10 px of the right edge takes the leftover width,
					// capped at 8 px. For example, with a 1000 px panel and 3 columns, w is 333
					// and the last cell grows by 1 px.
					if (i % columns * w + x + w > panelOnes.Width - 10)
					{
						dx = panelOnes.Width - (i % columns * w + x + w);
						if (dx > 8)
							dx = 8;
					}
					else
						dx = 0;
					// Page i sits in column i % columns and row i / columns, in tab order.
					panellistMain[i].Bounds = new Rectangle(i % columns * w + x, i / columns * h, w + dx, h);
					panellist[i].Bounds = new Rectangle(1, 1, panellistMain[i].Width - 1, panellistMain[i].Height - 1);
					txt += panellist[i].Bounds + "\r\n";
					// The diagram fills whatever the machine picture leaves in the cell.
					pictGrafik[i].Bounds = 
						new Rectangle(pictMachine[i].Width, 0, panellist[i].Width - pictMachine[i].Width, panellist[i].Height);
				}
				else
					txt += "null" + "\r\n";
			}
			// Keeps the first cell's machine picture no wider than the second's.
			if (panellistMain.Length > 1 && pictMachine[1]!= null && pictMachine[0] != null)
				if (pictMachine[1].Width < pictMachine[0].Width)
					pictMachine[0].Width = pictMachine[1].Width;
		}

		/// <summary>
		/// Closes the selected page. When the first tab is selected, the last page is closed
		/// instead, so the first tab and lViewerControl are never removed.
		/// </summary>
		private void menuItemPageClose_Click(object sender, System.EventArgs e)
		{
			if (tabControl1.Controls.Count > 1)
			{
				tabControl1.SuspendLayout();
				this.SuspendLayout();
				int index = tabControl1.SelectedIndex;
				if (index == 0)
					index = tabControl1.Controls.Count - 1;
				TabPage tabpage = (TabPage)tabControl1.Controls[index];
				tabControl1.Controls.Remove(tabpage);
				tabpage.Dispose();
				if (floglist[index] != null)
				{
					floglist[index].Dispose();
					floglist[index] = null;
				}
				// Selection stays at the same position, clamped to the new last tab.
				int indexsel = index;
				if (indexsel > tabControl1.Controls.Count - 1)
					indexsel = tabControl1.Controls.Count - 1;
				tabControl1.SelectedTab = (TabPage)tabControl1.Controls[indexsel];
				tabControl1.ResumeLayout(false);
				this.ResumeLayout(false);
				if (panellistMain[index] != null)
				{
					panelOnes.Controls.Remove(panellistMain[index]);
					if (pictMachine[index] != null)
						pictMachine[index].Dispose();
					if (pictGrafik[index] != null)
						pictGrafik[index].Dispose();
					if (panellist[index] != null)
						panellist[index].Dispose();
					panellistMain[index].Dispose();
				}
				// Cleared even when no overview cell existed; the pages after it then move down a
				// slot, so each slot stays at its tab's position, and SetPanelLogSize skips the
				// freed last slot.
				panellistMain[index] = null;
				int last = panellistMain.Length - 1;
				for (int i = index; i < last; i++)
				{
					floglist[i] = floglist[i + 1];
					openFile[i] = openFile[i + 1];
					panellistMain[i] = panellistMain[i + 1];
					panellist[i] = panellist[i + 1];
					pictMachine[i] = pictMachine[i + 1];
					pictGrafik[i] = pictGrafik[i + 1];
				}
				floglist[last] = null;
				openFile[last] = null;
				panellistMain[last] = null;
				panellist[last] = null;
				pictMachine[last] = null;
				pictGrafik[last] = null;
				// Refreshes the title, because the selected tab may now map to a different file
				// after the shift.
				tabControl1_SelectedIndexChanged(null, EventArgs.Empty);
				SetPanelLogSize();
			}
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			if (openDialog.ShowDialog() == DialogResult.OK)
				FileOpen(openDialog.FileName);
		}

		/// <summary>
		/// Exports from the selected tab's viewer to the chosen file.
		/// </summary>
		private void menuItemExp_Click(object sender, System.EventArgs e)
		{
			if(saveDialog.ShowDialog() == DialogResult.OK)
			{
				if (tabControl1.SelectedIndex > 0)
				{
					if (floglist[tabControl1.SelectedIndex] != null)
						floglist[tabControl1.SelectedIndex].FileExport(saveDialog.FileName);
				}
				else
					lViewerControl.FileExport(saveDialog.FileName);
			}
		}

		private void menuItemRefresh_Click(object sender, System.EventArgs e)
		{
			// Reopens the tab's recorded file. It is reached through btnRefresh_Click only when a
			// name exists.
			FileOpen(this.openFile[tabControl1.SelectedIndex]);
		}

		private void menuItemFont_Click(object sender, System.EventArgs e)
		{
			// The chosen font applies to the form. New pages copy it when created, and existing
			// pages keep the font they were given.
			fontDialog.Font = this.Font;
			if (fontDialog.ShowDialog() == DialogResult.OK)
				this.Font = fontDialog.Font;
		}
		/// <summary>
		/// When the overview is shown, each cell's diagram is refreshed from its page's viewer, so
		/// the cells reflect the current logs.
		/// </summary>
		private void menuItemOnes_Click(object sender, System.EventArgs e)
		{
			panelOnes.Visible = !panelOnes.Visible;
			if (panelOnes.Visible)
			{
				panelOnes.BringToFront();
				for (int i = 0; i < pictGrafik.Length; i++)
				{
					if (i == 0)
					{
						if (lViewerControl != null)
							pictGrafik[i].GlyphImage = lViewerControl.GetBitmapCircle();
					}
					else if (floglist[i] != null)
						pictGrafik[i].GlyphImage = floglist[i].GetBitmapCircle();
				}

			}
		}

		/// <summary>
		/// The file name is recorded for the tab before the import. On an added page without a
		/// viewer, the name is still stored but nothing is loaded.
		/// </summary>
		private void FileOpen(string name)
		{
			openFile[this.tabControl1.SelectedIndex] = name;
			Text = strCaption + " - " + name;
			if (tabControl1.SelectedIndex > 0)
			{
				if (floglist[tabControl1.SelectedIndex] != null)
				{
					floglist[tabControl1.SelectedIndex].FileImport(name);
					try
					{
						FileInfo fi = new FileInfo(name);
						// The machine picture is expected as Machine.png in the log's own folder.
						// If it is absent the cell is cleared, and an error clears it and reports
						// the message.
						FileInfo fi1 = new FileInfo(Path.Combine(fi.DirectoryName, "Machine.png"));
						if (fi1.Exists)
							this.pictMachine[tabControl1.SelectedIndex].GlyphImage = new Bitmap(fi1.FullName);
						else
							pictMachine[tabControl1.SelectedIndex].GlyphImage = null;
					}
					catch (Exception ex)
					{
						pictMachine[tabControl1.SelectedIndex].GlyphImage = null;
						TelmeDor.VELRETORMessageBox.Show(this, "Error: " + ex.Message);
					}
				}
			}
			else
			{
				lViewerControl.FileImport(name);
				try
				{
					FileInfo fi = new FileInfo(name);
					FileInfo fi1 = new FileInfo(Path.Combine(fi.DirectoryName, "Machine.png"));
					if (fi1.Exists)
						this.pictMachine[tabControl1.SelectedIndex].GlyphImage = new Bitmap(fi1.FullName);
					else
						pictMachine[tabControl1.SelectedIndex].GlyphImage = null;
				}
				catch (Exception ex)
				{
					pictMachine[tabControl1.SelectedIndex].GlyphImage = null;
					TelmeDor.VELRETORMessageBox.Show(this, "Error: " + ex.Message);
				}
			}

		}
		#endregion
		/// <summary>
		/// With a file recorded for the tab it reloads that file, and otherwise it opens the file
		/// dialog.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			string pageFile = this.openFile[tabControl1.SelectedIndex];
			if (pageFile != null && pageFile.Length > 0)
				menuItemRefresh_Click(null, e);
			else
				menuItemOpen_Click(null, e);
		}
		/// <summary>
		/// Subscribes to the shared new-line event only once; the SetrefreshLine flag stops
		/// repeated events from adding duplicate handlers.
		/// </summary>
		private void lViewerControl_EventSetCurrentLine(object sender, System.EventArgs e)
		{
			if (!lViewerControl.SetrefreshLine)
			{
				MiriRel.CMessages.EventNewCurrentLine += 
					new MiriRel.CMessages.EventNewCurrentLineDelegate(CMessages_EventNewCurrentLine);
				lViewerControl.SetrefreshLine = true;
			}
		}

		/// <summary>
		/// New current lines always go to the first page's viewer.
		/// </summary>
		private void CMessages_EventNewCurrentLine(string NewLine, EventArgs e)
		{
			lViewerControl.SetNewCurrentLine(NewLine);
		}


		/// <summary>
		/// senderInd selects the item clicked in the first viewer. For 1 and 2, a double click
		/// checks the from or to date and applies it, and a single click may clear a checked date.
		/// </summary>
		private void lViewerControl_EventItemsClick(int senderInd, bool dclick, EventArgs e)
		{
			switch (senderInd)
			{
					// Von Datum
				case 1:
					if (dclick)
					{
						milogdfrom.Checked = true;
						milogdfrom_Command();
					}
					else
						UnChecked(milogdfrom.Checked);
					break;
					// Bis Datum
				case 2:
					if (dclick)
					{
						milogdto.Checked = true;
						milogdto_Command();
					}
					else
						UnChecked(milogdfrom.Checked);
					break;
					// Ansicht
				case 3:
					// Case 3 clears the diagram check. Case 4 syncs it with the viewer's
					// VisibleDiagram. In both, the soft-key text is refreshed only when the form
					// is active.
					if (milog7.Checked)
					{
						milog7.Checked = false;
						if (base.Activ && softkeyForm != null)
							softkeyForm.softkey.ChangeText();
					}
					break;
				case 4:
					if (milog7.Checked != lViewerControl.VisibleDiagram)
					{
						milog7.Checked = lViewerControl.VisibleDiagram;
						if (softkeyForm != null && base.Activ)
							softkeyForm.softkey.ChangeText();
					}
					break;
			}
		}

		/// <summary>
		/// true clears a checked from date, false a checked to date, and each tells the viewer
		/// through SetDate before unchecking.
		/// </summary>
		private void UnChecked(bool from)
		{
			if (from)
			{
				if (milogdfrom.Checked)
				{
					lViewerControl.SetDate(true);
					milogdfrom.Checked = false;
				}
			}
			else
			{
				if (milogdto.Checked)
				{
					lViewerControl.SetDate(false);
					milogdto.Checked = false;
				}
			}
		}

		/// <summary>
		/// Clears the from date before applying the to date, so the two are never checked together;
		/// milogdfrom_Command does the reverse.
		/// </summary>
		void milogdto_Command()
		{
			UnChecked(true);
			lViewerControl.SetDateTo(milogdto.Checked);
		}
		void milogdfrom_Command()
		{
			UnChecked(false);
			lViewerControl.SetDateFrom(milogdfrom.Checked);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the menu, dialogs and first tab, with lViewerControl filling that tab. Setting
		/// the button's child index to 0 last puts it above the docked tab control.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			mainmenu = new System.Windows.Forms.MainMenu(components);
			menuItemPage = new System.Windows.Forms.MenuItem();
			menuItemPageNew = new System.Windows.Forms.MenuItem();
			menuItemPageClose = new System.Windows.Forms.MenuItem();
			menuItemOpen = new System.Windows.Forms.MenuItem();
			menuItemExp = new System.Windows.Forms.MenuItem();
			menuItemRefresh = new System.Windows.Forms.MenuItem();
			menuItemFont = new System.Windows.Forms.MenuItem();
			menuItemOnes = new System.Windows.Forms.MenuItem();
			btnRefresh = new CalraDor.Btn(components);
			lViewerControl = new MiriRel.LogViewerControl();
			openDialog = new System.Windows.Forms.OpenFileDialog();
			saveDialog = new System.Windows.Forms.SaveFileDialog();
			fontDialog = new System.Windows.Forms.FontDialog();
			tabControl1 = new System.Windows.Forms.TabControl();
			tabPage1 = new System.Windows.Forms.TabPage();
			milogdfrom = new TelmeDor.VelretorMenuItem();
			milogdto = new TelmeDor.VelretorMenuItem();
			milog7 = new TelmeDor.VelretorMenuItem();
			panelOnes = new System.Windows.Forms.Panel();

			ClientPanel.SuspendLayout();
			tabControl1.SuspendLayout();
			SuspendLayout();
			// 
			// captionBar
			// 
			captionBar.Text = "LogViewer";
			// 
			// ClientPanel
			// 
			ClientPanel.Controls.Add(btnRefresh);
			ClientPanel.Controls.Add(tabControl1);
			ClientPanel.Controls.SetChildIndex(tabControl1, 0);
			ClientPanel.Controls.SetChildIndex(btnRefresh, 0);
			// 
			// mainmenu
			// 
			mainmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[]	{
																				 menuItemPage,
																				 menuItemOpen,
																				 menuItemExp,
																				 menuItemRefresh,
																				 menuItemFont,
																				 menuItemOnes});
			// 
			// menuItemPage
			// 
			menuItemPage.Index = 0;
			menuItemPage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[]	{
																					 menuItemPageNew,
																					 menuItemPageClose});
			menuItemPage.Text = "Page";
			// 
			// menuItemPageNew
			// 
			menuItemPageNew.Text = "New";
			menuItemPageNew.Click += new System.EventHandler(this.menuItemPageNew_Click);
			// 
			// menuItemPageClose
			// 
			menuItemPageClose.Text = "Close";
			menuItemPageClose.Click += new System.EventHandler(this.menuItemPageClose_Click);
			// 
			// menuItemOpen
			// 
			menuItemOpen.Index = 1;
			menuItemOpen.Text = "Open";
			menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// menuItemExp
			// 
			menuItemExp.Index = 2;
			menuItemExp.Text = "Export";
			menuItemExp.Click += new System.EventHandler(this.menuItemExp_Click);
			// 
			// menuItemRefresh
			// 
			menuItemRefresh.Index = 3;
			menuItemRefresh.Text = "Refresh";
			menuItemRefresh.Click += new System.EventHandler(this.btnRefresh_Click);	// as the button: Open when the page has no file
			// 
			// menuItemFont	
			// 
			menuItemFont.Index = 4;
			menuItemFont.Text = "Font";
			menuItemFont.Click += new System.EventHandler(this.menuItemFont_Click);
			// 
			// menuItemOnes
			// 
			menuItemOnes.Index = 5;
			menuItemOnes.Text = "Only one";
			menuItemOnes.Click += new System.EventHandler(this.menuItemOnes_Click);
			// 
			// btnRefresh
			// 
			btnRefresh.BorderColor = System.Drawing.SystemColors.ControlLight;
			btnRefresh.BorderRounded = true;
			btnRefresh.BorderStyle = CalraDor.Btn.tBorderStyle.Normal;
			btnRefresh.ButtonImage = null;
			btnRefresh.ButtonSecondImage = null;
			btnRefresh.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			btnRefresh.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			btnRefresh.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			btnRefresh.Location = new System.Drawing.Point(251, 11);
			btnRefresh.Name = "btnRefresh";
			btnRefresh.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			btnRefresh.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			btnRefresh.Size = new System.Drawing.Size(86, 20);
			btnRefresh.StayDown = false;
			btnRefresh.TabIndex = 18;
			btnRefresh.Text = "Refresh";
			btnRefresh.TransparentImage = false;
			btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// lViewerControl
			// 
			lViewerControl.Location = new System.Drawing.Point(0, 0);
			lViewerControl.Name = "lViewerControl";
			lViewerControl.Size = new System.Drawing.Size(278, 187);
			lViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// tabControl1
			// 
			tabControl1.Controls.Add(tabPage1);
			tabControl1.SelectedIndex = 0;
			tabControl1.Location = new System.Drawing.Point(0, 0);
			tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControl1.Name = "tabControl1";
			tabControl1.Size = new System.Drawing.Size(286, 213);
			tabControl1.TabIndex = 19;
			tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			tabPage1.Location = new System.Drawing.Point(0, 0);
			tabPage1.Name = "tabPage1";
			tabPage1.Size = new System.Drawing.Size(286, 213);
			tabPage1.TabIndex = 0;
			tabPage1.Text = "Machine - 1";
			tabPage1.UseVisualStyleBackColor = true;
			tabPage1.Controls.Add(lViewerControl);
			// 
			// LogViewer
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size (594, 456);
			Menu = mainmenu;
			Name = "LogViewer";
			Text = "LogViewer";
			Controls.Add(panelOnes);
			ClientPanel.ResumeLayout(false);
			tabControl1.ResumeLayout(false);
			ResumeLayout(false);

		}
	}
}
