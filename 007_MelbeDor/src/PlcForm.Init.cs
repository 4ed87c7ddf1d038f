/*
 * Sets up the PLC ladder editor form and its registry-backed settings. PlcFormInit runs once while
 * the form is built: it scales toolbar icons for the screen DPI and moves the designer menus into
 * the main menu. It then builds the language and recent-file submenus from the registry, finds the
 * PLC file location, and connects the child views to one shared modified flag and callback. Last
 * it creates the PlcProgram, the toolbox groups and the two ladder channels, all between
 * SuspendLayout and ResumeLayout. Later, Load, resize and menu handlers rely on that setup: they
 * store control offsets relative to the form's client origin and keep the recent-file list in
 * most-recent-first order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using RaldeRex;
using AlnoTo;
using MelbeDor.Icons;
using MelbeDor.PlcInterpreter;
using System.IO;
using Microsoft.Win32;
using AlnoTo.PLC;
using MelbeDor.Undo;

namespace MelbeDor
{
    public partial class PlcForm : TouchForm
    {
        /// <summary>
        /// Holds the icon size as it was before any DPI scaling; -1 means it has not been captured
        /// yet. Because the field is static, every PlcForm shares it, so a second form or a second
        /// init scales from the same base and does not scale an already scaled size.
        /// </summary>
        private static int toolBarIconUnscaledSize = -1;

        /// <summary>
        /// When WithName is false, the PLC file name found in the registry or config file is
        /// cleared but its directory is kept, so the editor opens with no file loaded. The body
        /// inside the inner block must finish first, because the toolbox groups and ladder setup
        /// after it use controls that InitializeComponent creates.
        /// </summary>
        public void PlcFormInit(bool WithName)
        {
            PLCStates.Init();
            AlnoTo.Parameters.Params.InitVariablesOnly();    // alcuni valori devono essirer disponibili entro il PLC.
            PLC_Language.Culture = TelmeDor.Language.Culture;
            int idx;
            {
                using (Graphics g = CreateGraphics())
                {
                    // Scales the toolbar icon size from the 96 DPI baseline and rounds to the
                    // nearest pixel. For example, 32 at 144 DPI gives 32 * 1.5 + 0.5 = 48.5,
                    // stored as 48. The unscaled size is kept from the first call and always used.
                    if (toolBarIconUnscaledSize < 0)
                        toolBarIconUnscaledSize = Icons.ToolBarIconBase.xySize;
                    Icons.ToolBarIconBase.xySize = (int)(toolBarIconUnscaledSize * g.DpiX / 96f + 0.5);
                }
                TelmeDor.Config.SetFullPathName(!PCVersion);

                InitializeComponent();
                // Can only be set after InitializeComponent, which creates fSymbolicView.
                fSymbolicView.WriteToStatus = WriteToStatus;

                ServiceWindow = true;

                // Paired with the ResumeLayout at the end of the method, so the many control and
                // menu changes in between trigger a single layout pass.
                SuspendLayout();
                MelbeDor.Elements.LadderElement.StaticInit();
                ScrollableControl.ScrClientArea.StaticInit();

                comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
                PLC_Language.Culture = TelmeDor.Language.Culture;
                isTouchForm = false;
                MoveEnabled = false;

                captionBar.MoveBtnVisible = true;
                captionBar.MenuBtnVisible = true;

                // Taken out before the transfer loop below, so it is not moved into
                // mainMenuVELRETOR with the other top-level menus; it is only filled with language
                // entries here.
                mainMenu1.MenuItems.Remove(miLang);
                // Inizializziamo il menu principale

                idx = GetLanguage();
                // Adds one radio item per entry of LanguageStrings, labelled from
                // LanguageStringsName at the same position. ItemIndex is that position, and
                // miLangSub_Click uses it to choose the culture. The item at the index GetLanguage
                // returned starts checked, for example the second item when the stored language is
                // the second string.
                for (int i = 0; i < TelmeDor.Config.LanguageStrings.Length; i++)
                {
                    VelretorMenuItem si = new VelretorMenuItem();
                    si.Type = VelretorMenuItem.tItemMode.Radio;
                    if (idx == i)
                        si.Checked = true;
                    si.Command += miLangSub_Command;
                    si.Click += miLangSub_Click;
                    si.ItemIndex = i;
                    si.Text = TelmeDor.Config.LanguageStringsName[i];

                    miLang.MenuItems.Add(si);
                }
                openFileDialogPlc.SetParentForm(this);
                openFileDialogPlc.Filter = TelmeDor.CommonText.TextFilesFilterPlc + "|" +
                                           TelmeDor.CommonText.TextFilesFilterAll;

                saveFileDialogPlc.SetParentForm(this);
                saveFileDialogPlc.Filter = TelmeDor.CommonText.TextFilesFilterPlc;
                miExportPlc.Text = TelmeDor.CommonText.MenuExport + " PLC";

                // The count is read once because the collection shrinks. The loop always takes
                // index 0, so it relies on each Add taking the item out of mainMenu1, which a
                // WinForms MenuItem does when it gets a new parent. With three menus, three passes
                // move them in their original order.
                int mmCount = mainMenu1.MenuItems.Count;
                for (int i = 0; i < mmCount; i++)
                {
                    mainMenuVELRETOR.MenuItems.Add(mainMenu1.MenuItems[0]);
                }
                mainMenu1 = null;
                
                // The same delegate is handed to every child view below through SetCallBack.
                CallBack = getEditDisable;
                strFileArray = new List<string>();
                // Cerca alcuni valori nel registro di Sistema
                if (fSaveRegistry)
                {
                    try
                    {
                        RegistryKey rk = null;
                        int iFileElem = 0;
                        // When the main key is not CurrentUser, the recent-file list is read from
                        // the main key first. If that holds no values, the same path under
                        // CurrentUser is used instead. CreateSubKey opens or creates each level,
                        // and rk follows the chain down to MRUFileList.
                        if (TelmeDor.Config.RkeyMain != Registry.CurrentUser)
                        {
                            rk = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                            rk.OpenSubKey(TelmeDor.Config.RegistryPathName, true);
                            rk = rk.CreateSubKey("PLCEditor");
                            rk.OpenSubKey("PLCEditor", true);
                            rk = rk.CreateSubKey("MRUFileList");
                            rk.OpenSubKey("MRUFileList", true);
                            iFileElem = rk.ValueCount;
                            if (iFileElem == 0)
                            {
                                rk = Registry.CurrentUser.CreateSubKey(TelmeDor.Config.RegistryPathName);
                                rk.OpenSubKey(TelmeDor.Config.RegistryPathName, true);
                                rk = rk.CreateSubKey("PLCEditor");
                                rk.OpenSubKey("PLCEditor", true);
                                rk = rk.CreateSubKey("MRUFileList");
                                rk.OpenSubKey("MRUFileList", true);
                                iFileElem = rk.ValueCount;
                            }
                        }
                        else
                        {
                            rk = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                            rk.OpenSubKey(TelmeDor.Config.RegistryPathName, true);
                            rk = rk.CreateSubKey("PLCEditor");
                            rk.OpenSubKey("PLCEditor", true);
                            rk = rk.CreateSubKey("MRUFileList");
                            rk.OpenSubKey("MRUFileList", true);
                            iFileElem = rk.ValueCount;
                        }

                        // The recent-files menu only becomes a normal item when at least one entry
                        // exists.
                        if (iFileElem > 0)
                            miRecent.Type = VelretorMenuItem.tItemMode.Normal;
                        string[] names = rk.GetValueNames();
                        // At most ten entries are loaded, File1 to File10 as OnClosed writes them
                        // (Mono's registry returns the names in no set order). ItemIndex is the
                        // entry's position in strFileArray, and miItem_Click indexes the list with it.
                        for (int i = 0; i < iFileElem; i++)
                        {
                            if (i > 9) { break; }
                            // If a FileN value is missing, GetValue returns null and ToString
                            // throws. The empty catch then stops loading, and the entries added so
                            // far stay in the menu.
                            strFileArray.Add(rk.GetValue("File" + (i + 1)).ToString());
                            VelretorMenuItem riItem = new VelretorMenuItem();
                            riItem.ItemIndex = i;
                            riItem.Click += miItem_Click;
                            riItem.Text = (i + 1) + " " + strFileArray[i];
                            miRecent.MenuItems.Add(riItem);
                        }

                        rk.Close();
                    }
                    catch
                    {
                    }
                }

                // Every child editor gets the same language list and this form as parent.
                mCodesView1.SetLanguageListItems(TelmeDor.Config.LanguageStrings);
                plcMessageView1.SetLanguageListItems(TelmeDor.Config.LanguageStrings);
                plcButtons1.SetLanguageListItems(TelmeDor.Config.LanguageStrings);
                mCodesView1.SetFatherForm(this);
                plcMessageView1.SetFatherForm(this);
                plcButtons1.SetFatherForm(this);
                newKeyboard.SetFatherForm(this);

                // Any child view reporting a change lands in Eventmodify, which sets Modified on
                // the form.
                mCodesView1.Eventmodify += Eventmodify;
                plcMessageView1.Eventmodify += Eventmodify;
                plcButtons1.Eventmodify += Eventmodify;
                newPlcButtons1.Eventmodify += Eventmodify;
                newKeyboard.Eventmodify += Eventmodify;

                mCodesView1.SetCallBack(CallBack);
                plcMessageView1.SetCallBack(CallBack);
                plcButtons1.SetCallBack(CallBack);
                newKeyboard.SetCallBack(CallBack);

                mCodesView1.Font = Font;
                plcMessageView1.Font = Font;
                plcButtons1.Font = Font;

                Load += PlcForm_Load;

                // Built after the child views are configured. It receives LadderControls while the
                // list is still empty; the list is filled further down with ladderDiagram1 and
                // ladderDiagram2. Both diagrams and the symbolic view share this one program
                // object.
                fPlcProgram = new PlcProgram(LadderControls, summaryBox, fSymbolicView,
                                             plcMessageView1, plcButtons1, newPlcButtons1,
                                             mCodesView1, newKeyboard, this);
                ladderDiagram1.DoubleClick += ladderDiagram1_DoubleClick;
                ladderDiagram2.DoubleClick += ladderDiagram2_DoubleClick;
                ladderDiagram1.PlcProgram = fPlcProgram;
                ladderDiagram2.PlcProgram = fPlcProgram;

                fSymbolicView.PlcProgram = fPlcProgram;
                fPlcFileName = "";
                fPlcFileExt = ".plc";
                // Only the non-PC version looks up a PLC file location. The registry is tried
                // first. If it gives neither a directory nor a name, the config file supplies
                // both, one per line. Without that file, the default PLC folder under the config
                // path is used with no file name.
                if (!PCVersion)
                {
                    try
                    {
                        PlcNameFromRegistry(out fPlcDirName, out fPlcFileName);
                        if (fPlcDirName == "" && fPlcFileName == "")
                        {
                            FileInfo fi = new FileInfo(TelmeDor.Config.PathNameConfig + PcFileNameConfig);
                            // ReadLine returns null for a line the file does not have, so a
                            // one-line file leaves fPlcFileName null.
                            if (fi.Exists)
                                using (StreamReader sr = new StreamReader(
                                    TelmeDor.Config.PathNameConfig + PcFileNameConfig, TelmeDor.Config.EncodingDefault,
                                    true, 512))
                                {
                                    fPlcDirName = sr.ReadLine();
                                    fPlcFileName = sr.ReadLine();
                                }
                            else
                            {
                                fPlcDirNameDefault = TelmeDor.Config.PathNameConfig + "PLC\\";
                                fPlcDirName = fPlcDirNameDefault;
                                fPlcFileName = "";
                            }
                        }

                        // Clears only the name, so a caller passing false still opens in the
                        // stored directory.
                        if (!WithName)
                            fPlcFileName = "";
                    }
                    catch
                    {
                        // Any failure while reading the registry or config file falls back to the
                        // default PLC folder with no file.
                        fPlcDirNameDefault = TelmeDor.Config.PathNameConfig + "PLC\\";
                        fPlcDirName = fPlcDirNameDefault;
                        fPlcFileName = "";
                    }
                }

                TimerTick += PlcForm_TimerTick;

            }

            // Toolbox icon groups are created after the component block, so their containers
            // exist; CreateLineGroup below is one of them.
            CreateLineGroup();
            CreateOutsGroup();
            CreateTimGroup();
            CreateFixCompGroup();
            CreateFloatCompGroup();
            CreateMsgGroup();
            CreateMovGroup();
            CreateAdbGroup();
            CreateFloatGroup();
            CreateConvertGroup();
            CreateToolGroup();
            CreateSbsGroup();

            // LadderControls ends up with the main channel at position 0 and the first interrupt
            // channel at position 1. Each diagram also gets its tab caption from the PLC language
            // strings.
            ladderDiagram1.Channel = ConvertMnemonicToBin.PlcChannel.Main;
            ladderDiagram1.Text = PLC_Language.LD_1_Name;
            LadderControls.Add(ladderDiagram1);
            tabControl1.Text = PLC_Language.LD_1_Name;

            ladderDiagram2.Channel = ConvertMnemonicToBin.PlcChannel.Interrupt0;
            ladderDiagram2.Text = PLC_Language.LD_2_Name;
            LadderControls.Add(ladderDiagram2);
            tabControl2.Text = PLC_Language.LD_2_Name;

            // The main ladder becomes the active channel and is also recorded as the previous one,
            // so the first channel switch has a valid channel to leave.
            SwitchChannel(ladderDiagram1);
            oldChannel = ladderDiagram1;

            // Only the main ladder is wired to the general find-references handler.
            ladderDiagram1.FindRefEvent += GeneralFindRef;

            theUndoEngine.ShowUndoMessage += theUndoEngine_ShowUndoMessage;
            theUndoEngine.ShowRedoMessage += theUndoEngine_ShowRedoMessage;
            // Runs after both diagrams are in LadderControls, so both report compile errors and
            // wait-cursor requests to this form.
            foreach (LadderDiagramCtrl ldc in LadderControls)
            {
                ldc.CompileError += ldc_CompileError;
                ldc.WaitCursorOn += ldc_WaitCursorOn;
                ldc.WaitCursorOff += ldc_WaitCursorOff;
            }
            // Sets up three detail columns for the cross-reference list; the Line column keeps its
            // default width.
            ColumnHeader line, type, expr;

            line = new ColumnHeader();
            type = new ColumnHeader();
            expr = new ColumnHeader();

            line.Text = "Line";
            type.Text = "Type";
            expr.Text = "Expression";

            type.Width = 100;
            expr.Width = 150;

            CrossReferenceList.Columns.Add(line);
            CrossReferenceList.Columns.Add(type);
            CrossReferenceList.Columns.Add(expr);

            CrossReferenceList.View = View.Details;
            // These handlers and OnResize keep the stored control positions current when sizes
            // change.
            ActiveLadder.Resize += ActiveLadder_Resize;
            splitter1.Resize += splitter1_Resize;
            splitterInPanelRight.Resize += splitter1_Resize;
            panel1.SelectGroupIcon(selectionModeIcon1);


            // Appends the shortcut names to the menu captions; this only changes the displayed
            // text.
            miEditCut.Text += "  (Ctrl+X)";
            miCopy.Text += "  (Ctrl+C)";
            miPaste.Text += "  (Ctrl+V)";
            miCreateLinesAndPaste.Text += "  (Ctrl+Shift+V)";
            miUndo.Text += "  (Ctrl+Z)";
            miRedo.Text += "  (Ctrl+Y)";
            miFind.Text += "  (Ctrl+F)";
            miDelete.Text += "  (Del)";
            miNew.Text += "  (Ctrl+N)";
            miSave.Text += "  (Ctrl+S)";
            miOpen.Text += "  (Ctrl+O)";
            itemGo.Text += "  (Ctrl+G)";
            miDeleteSelectedLines.Text += "  (Shift+Del)";

            // SetMyFormStyle runs after layout resumes and suspends layout again for its own color
            // changes.
            ResumeLayout();
            SetMyFormStyle();
            EnableCaptionTextCutoff = true;
        }

        /// <summary>
        /// Empty override, so the base class resize logic does not run for this form.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        /// <summary>
        /// Empty override, so the base class stores no original sizes for this form.
        /// </summary>
        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Calls the base style first and then applies this form's colors, so the splitter and tab
        /// colors below replace whatever the base style set on them.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Splitters get the active caption color, and both tab controls and their pages get the
        /// active background. PlcForm_Load repeats these same assignments.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            splitterInPanelRight.BackColor = SystemColors.ActiveCaption;
            splitter1.BackColor = SystemColors.ActiveCaption;
            splitter2.BackColor = SystemColors.ActiveCaption;
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                tabControl1.TabPages[i].BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            }

            for (int i = 0; i < tabControl2.TabPages.Count; i++)
            {
                tabControl2.TabPages[i].BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            }
            tabControl1.BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            tabControl2.BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            comboBox1.BackColor = TelmeDor.VELRETORColors.EditBackColor;

            ResumeLayout();
        }

        private void miLangSub_Command()
        {
        }

        /// <summary>
        /// Takes the clicked item's ItemIndex as a position in LanguageStrings. An index past the
        /// end, or any exception such as a failed cast, falls back to en-US. For example, index 1
        /// of two languages picks the second string, while index 5 picks en-US. The choice is only
        /// stored, and the message asks for a restart instead of switching the culture now.
        /// </summary>
        private void miLangSub_Click(object sender, EventArgs e)
        {
            string setLanguage = "en-US";
            try
            {
                if (TelmeDor.Config.LanguageStrings.Length > ((VelretorMenuItem)sender).ItemIndex)
                {
                    setLanguage = TelmeDor.Config.LanguageStrings[((VelretorMenuItem)sender).ItemIndex];
                }
            }
            catch
            {
                setLanguage = "en-US";
            }
            SetLanguage(setLanguage);
            VELRETORMessageBox.Show(this, PLC_Language.Msg_RestartRequest);
        }

        /// <summary>
        /// Carica l' ultimo/aggiunge nuova lingua nell' apposito registro di sistema.
        /// </summary>
        /// <param name="lang">nome della nuova lingua</param>
        /// <returns>success</returns>
        private bool SetLanguage(string lang)
        {

            try
            {
                if (fSaveRegistry)
                {
                    RegistryKey rk = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                    rk.OpenSubKey("VELRETOR200", true);
                    rk.SetValue("Language", lang);
                    rk.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restituisce la lingua selezionata
        /// </summary>
        /// <returns>numero progressivo della lingua</returns>
        private int GetLanguage()
        {
            int iIndex = 0;

            if (fSaveRegistry)
            {
                string s = "en-US";
                RegistryKey rk = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                rk.OpenSubKey("VELRETOR200", false);
                if (rk != null)
                    s = (string)rk.GetValue("Language", "en-US");

                if (rk != null)
                    rk.Close();

                if (s == "")
                    s = "en-US";

                for (int i = 0; i < TelmeDor.Config.LanguageStrings.Length; i++)
                {
                    if (TelmeDor.Config.LanguageStrings[i] == s)
                    {
                        iIndex = i;
                        break;
                    }
                }
            }
            return iIndex;
        }

        /// <summary>
        /// setta la scala della griglia
        /// </summary>
        private void SetSavedScale()
        {
            try
            {
                if (fSaveRegistry)
                {
                    RegistryKey rk = TelmeDor.Config.RkeyMain.CreateSubKey(TelmeDor.Config.RegistryPathName);
                    rk.OpenSubKey(TelmeDor.Config.RegistryPathName, true);
                    rk = rk.CreateSubKey("PLCEditor");
                    rk.OpenSubKey("PLCEditor", true);
                    string[] names = rk.GetValueNames();
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (names[i] == "Scale")
                        {
                            int val = Convert.ToInt32(rk.GetValue(names[i]));
                            if (val >= 0 && val < comboBox1.Items.Count)
                            {
                                comboBox1.SelectedIndex = val;
                                return;
                            }
                        }
                    }

                }
                comboBox1.SelectedIndex = 9;
            }
            catch
            {
                comboBox1.SelectedIndex = 9;
            }
        }

        protected void GetSavedLocation()
        {
            try
            {
                if (fSaveRegistry)
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared change handler for all child views.
        /// </summary>
        private void Eventmodify(EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Returns the screen position of this form's client area top. A top-level form adds its
        /// non-client height to its Location; for example, a form at (100,50) that is 600 high with
        /// a 570-high client area gives (100,80). An embedded form adds each ancestor's Left and
        /// Top up to, but not including, the outermost one, then adds the outermost one's Location
        /// and non-client height.
        /// </summary>
        private Point GetFormLocWithHeader()
        {
            if (IsForm)
                return new Point(Location.X, Location.Y + Height - ClientSize.Height);
            Point Pt = Location;
            Control Parent = this.Parent;
            if (Parent != null)
            {
                while (Parent.Parent != null)
                {
                    Pt = new Point(Pt.X + Parent.Left, Pt.Y + Parent.Top);
                    Parent = Parent.Parent;
                }
            }
            if (Parent != null)
                Pt = new Point(Pt.X + Parent.Location.X, Pt.Y + Parent.Location.Y + Parent.Height - Parent.ClientSize.Height);
            return Pt;
        }

        /// <summary>
        /// Stores the tab area's absolute position minus the client origin, giving an offset inside
        /// the form. For example, tabs at (400,300) with the origin at (100,80) give (300,220).
        /// This handler is also attached to splitterInPanelRight.
        /// </summary>
        private void splitter1_Resize(object sender, EventArgs e)
        {
            Point curLoc = GetFormLocWithHeader();
            BottomTabPageLocation = CMath.AbsoluteLocation(rightBottomTabs);
            BottomTabPageLocation = new Point(BottomTabPageLocation.X - curLoc.X, BottomTabPageLocation.Y - curLoc.Y);
            TopTabPageLocation = CMath.AbsoluteLocation(rightBottomTabs);
            TopTabPageLocation = new Point(TopTabPageLocation.X - curLoc.X, TopTabPageLocation.Y - curLoc.Y);
        }

        /// <summary>
        /// Same offset calculation as above, for the active ladder control.
        /// </summary>
        private void ActiveLadder_Resize(object sender, EventArgs e)
        {
            Point curLoc = GetFormLocWithHeader();
            ActiveLadderLocation = CMath.AbsoluteLocation(ActiveLadder);
            ActiveLadderLocation = new Point(ActiveLadderLocation.X - curLoc.X, ActiveLadderLocation.Y - curLoc.Y);
        }

        /// <summary>
        /// Recomputes all three stored offsets before calling the base, so anything the base raises
        /// during the resize sees current values.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            Point curLoc = GetFormLocWithHeader();
            TopTabPageLocation = CMath.AbsoluteLocation(rightBottomTabs);
            TopTabPageLocation = new Point(TopTabPageLocation.X - curLoc.X, TopTabPageLocation.Y - curLoc.Y);
            BottomTabPageLocation = CMath.AbsoluteLocation(rightBottomTabs);
            BottomTabPageLocation = new Point(BottomTabPageLocation.X - curLoc.X, BottomTabPageLocation.Y - curLoc.Y);
            ActiveLadderLocation = CMath.AbsoluteLocation(ActiveLadder);
            ActiveLadderLocation = new Point(ActiveLadderLocation.X - curLoc.X, ActiveLadderLocation.Y - curLoc.Y);

            base.OnResize(e);
        }

        /// <summary>
        /// Continues only when the save prompt answers Yes or No. The non-PC version with access
        /// protection bit 11 set refuses to open the file. A file that no longer exists is removed
        /// from both the menu and the list. An existing file moves to the front of the list and is
        /// opened; on the non-PC version it is first copied to the PLC place. For example, clicking
        /// c in [a,b,c] gives [c,a,b].
        /// </summary>
        private void miItem_Click(object sender, EventArgs e)
        {
            VELRETORDialogResult mbdr = AskForSave();
            if (mbdr == VELRETORDialogResult.Yes || mbdr == VELRETORDialogResult.No)
            {
                if (!PCVersion && AlnoTo.Common.State.NCAccessProtect[11])
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc11_PLC);
                    return;
                }
                VelretorMenuItem mi = (VelretorMenuItem)sender;
                int Index = mi.ItemIndex;
                FileInfo fi = new FileInfo(strFileArray[Index]);
                bool isnotfirst = true;
                if (fi.Exists == false)
                {
                    miRecent.MenuItems.Remove(mi);
                    mi.Click -= miItem_Click;
                    strFileArray.RemoveAt(Index);
                }
                else
                {
                    if (Index != 0)
                    {
                        strFileArray.RemoveAt(Index);
                        strFileArray.Insert(0, fi.FullName);
                    }
                    else
                        isnotfirst = false;
                    string selname = fi.FullName;
                    if (!PCVersion)
                    {
                        selname = CopyFileToPlcPlace(selname);
                    }
                    OpenPlcFile(selname, false);
                }
                // Relabels the menu items from the reordered list and resets their ItemIndex to
                // match. After [a,b,c] becomes [c,a,b], the labels read "1 c", "2 a", "3 b".
                // Clicking the first entry of an existing file changes nothing, so no relabelling
                // is needed.
                if (isnotfirst == true)
                {
                    int num;
                    for (num = 0; num < strFileArray.Count; num++)
                    {
                        if (miRecent.MenuItems.Count < num)
                        {
                            VelretorMenuItem ri = new VelretorMenuItem();
                            ri.Click += miItem_Click;
                            miRecent.MenuItems.Add(ri);
                        }
                        miRecent.MenuItems[num].Text = (num + 1) + " " + strFileArray[num];
                        ((VelretorMenuItem)miRecent.MenuItems[num]).ItemIndex = num;
                    }
                }
            }
        }

        /// <summary>
        /// The PC version gets compile and code box commands and plain window backgrounds.
        /// Otherwise the form gets start, stop, code box and green commands, loses the xls import
        /// and export items, disables start, save and save-as, and applies the form colors. After
        /// either branch the saved scale is restored and the SetMyFormStyle colors are set again.
        /// As a result, comboBox1 ends with the edit background even in the PC version.
        /// </summary>
        private void PlcForm_Load(object sender, EventArgs e)
        {
            if (PCVersion == true)
            {
                miComp.Text += "  (F7)";
                miRun.MenuItems.Add(miComp);
                miRun.MenuItems.Add(miCodeBox);

                miComp.Enabled = true;
                comboBox1.BackColor = SystemColors.Window;
                CrossReferenceList.BackColor = SystemColors.Window;
                reviewBox.BackColor = SystemColors.Window;
                summaryBox.BackColor = SystemColors.Window;
                fSymbolicView.BackColor = SystemColors.Window;
            }
            else
            {
                miRun.MenuItems.Add(miStart);
                miRun.MenuItems.Add(miStop);
                miRun.MenuItems.Add(miCodeBox);
                miRun.MenuItems.Add(MiGreenEn);

                miFile.MenuItems.Remove(miImport_xls);
                miFile.MenuItems.Remove(miExport_xls);

                miStart.Enabled = false;
                miStop.Enabled = true;
                miSave.Enabled = false;
                miSaveAs.Enabled = false;
                ApplyFormColors();
            }
            SetSavedScale();


            splitterInPanelRight.BackColor = SystemColors.ActiveCaption;
            splitter1.BackColor = SystemColors.ActiveCaption;
            splitter2.BackColor = SystemColors.ActiveCaption;
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                tabControl1.TabPages[i].BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            }

            for (int i = 0; i < tabControl2.TabPages.Count; i++)
            {
                tabControl2.TabPages[i].BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            }
            tabControl1.BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            tabControl2.BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
            comboBox1.BackColor = TelmeDor.VELRETORColors.EditBackColor;

            // Hooked here instead of in PlcFormInit, so the symbolic view only marks the form
            // modified once the form has loaded.
            fSymbolicView.Eventmodify += fSymbolicView_Eventmodify;
        }

        /// <summary>
        /// Selecting a symbol immediately runs the find-all-references command for it.
        /// </summary>
        private void SymbolicView_SelectedIndexChanged(object sender, EventArgs e)
        {
            miSymFindAllRef_Click(sender, e);
        }

        private void fSymbolicView_Eventmodify(EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Shades the first selected symbol dark so the selection stays visible while the list has
        /// no focus.
        /// </summary>
        private void fSymbolicView_LostFocus(object sender, EventArgs e)
        {
            if (fSymbolicView.SelectedIndices.Count > 0)
                fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].BackColor = SystemColors.ControlDark;
        }

        /// <summary>
        /// Restores the normal background only if the dark shade from LostFocus is still there,
        /// leaving any other item color alone.
        /// </summary>
        private void fSymbolicView_GotFocus(object sender, EventArgs e)
        {
            if (fSymbolicView.SelectedIndices.Count > 0 &&
                fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].BackColor == SystemColors.ControlDark)
                fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].BackColor = fSymbolicView.BackColor;
        }

        /// <summary>
        /// Fills the line toolbox group with ten icons, each giving its image, the ladder element
        /// type it places and the cursor shown while placing it. The first icon, the Right element,
        /// also becomes the group's current icon.
        /// </summary>
        private void CreateLineGroup()
        {
            ToolBarIcon i1 = new ToolBarIcon();
            i1.MyImage = LadderImages.ABMPIcon;
            i1.Elem = typeof(MelbeDor.Elements.Right);
            i1.Cursor_type = Right_cur;
            lineGroup.iconList.Add(i1);
            lineGroup.Icon = i1;

            // TBMP/////////////////////////////////////////////////
            ToolBarIcon i2 = new ToolBarIcon();
            i2.MyImage = LadderImages.TBMPIcon;
            i2.Elem = typeof(MelbeDor.Elements.Down);
            i2.Cursor_type = Down_cur;
            lineGroup.iconList.Add(i2);

            // BBMP/////////////////////////////////////////////////
            ToolBarIcon i3 = new ToolBarIcon();
            i3.MyImage = LadderImages.BBMPIcon;
            i3.Elem = typeof(MelbeDor.Elements.Left);
            i3.Cursor_type = Left_cur;
            lineGroup.iconList.Add(i3);

            // UpsideTBMP///////////////////////////////////////////
            ToolBarIcon i4 = new ToolBarIcon();
            i4.MyImage = LadderImages.UpsideDnTBMPIcon;
            i4.Elem = typeof(MelbeDor.Elements.Up);
            i4.Cursor_type = Up_cur;
            lineGroup.iconList.Add(i4);

            // VerticalLine/////////////////////////////////////////
            ToolBarIcon i5 = new ToolBarIcon();
            i5.MyImage = LadderImages.VerticalIcon;
            i5.Elem = typeof(MelbeDor.Elements.Vertical);
            i5.Cursor_type = Vertical_cur;
            lineGroup.iconList.Add(i5);

            // SimpleLine//////////////////////////////////////////
            ToolBarIcon i6 = new ToolBarIcon();
            i6.MyImage = LadderImages.SimpleLineIcon;
            i6.Elem = typeof(MelbeDor.Elements.SimpleLine);
            i6.Cursor_type = SimpleLine_cur;
            lineGroup.iconList.Add(i6);

            // Normal_L////////////////////////////////////////////
            ToolBarIcon i7 = new ToolBarIcon();
            i7.MyImage = LadderImages.NormalLIcon;
            i7.Elem = typeof(MelbeDor.Elements.NormalL);
            i7.Cursor_type = NormalL_cur;
            lineGroup.iconList.Add(i7);

            // LBMP////////////////////////////////////////////////
            ToolBarIcon i8 = new ToolBarIcon();
            i8.MyImage = LadderImages.LBMPIcon;
            i8.Elem = typeof(MelbeDor.Elements.LForm);
            i8.Cursor_type = LForm_cur;
            lineGroup.iconList.Add(i8);

            // Closed_BMP//////////////////////////////////////////
            ToolBarIcon i9 = new ToolBarIcon();
            i9.MyImage = LadderImages.ClosedBMPIcon;
            i9.Elem = typeof(MelbeDor.Elements.Closed);
            i9.Cursor_type = Closed_cur;
            lineGroup.iconList.Add(i9);

            // Opened_BMP//////////////////////////////////////////
            ToolBarIcon i10 = new ToolBarIcon();
            i10.MyImage = LadderImages.OpenedBMPIcon;
            i10.Elem = typeof(MelbeDor.Elements.Opened);
            i10.Cursor_type = Opened_cur;
            lineGroup.iconList.Add(i10);
        }
    }
}
