/*
 * Groups the parts of one PLC program (ladder diagrams, summary text, symbol view, message view,
 * buttons, MCodesView, keyboard and scope symbol list) and moves them as one unit. SaveAllLadder
 * and OpenAllLadder write and read a single binary stream in a fixed order, led by a version
 * number that decides which sections a reader expects. Compile runs four views' compile steps in
 * turn, reporting each in an ErrorBox. The scope list can also be imported or exported as its own
 * file, and Compare hands each part to the matching part of another program.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using AlnoTo.Common;
using RaldeRex;
using MelbeDor.Elements;
using AlnoTo.Direct.Service;

namespace MelbeDor
{
    public class PlcProgram
    {
        /// <summary>
        /// Written at the start of every save; OpenAllLadder rejects any stream whose version is
        /// above this or below 7.
        /// </summary>
        public const int VersionNumber = 33;

        /// <summary>
        /// Version read by the last OpenAllLadder, 1 until then; it is passed to each view's Open
        /// together with the reader.
        /// </summary>
        protected int fFileVersion = 1;
        public int FileVersion { get { return fFileVersion; } set { fFileVersion = value; } }

        private List<LadderDiagramCtrl> fLadderControls;
		private TextBox fSummaryBox;
		private SymbolicListView fSymbolicView;
		private PlcMessageView fPlcMessageView;
        private PlcButtons fPlcButtons;
        private newPlcButtons fNewPlcButtons;
        private MCodesView fMCodesView;
        private newKeyboard fNewKeyboard;
		private VELRETORFormPanel fParentForm;
        /// <summary>
        /// Each entry is a text and an id; saved and opened with the program and replaced wholesale
        /// by an import.
        /// </summary>
        public List<ScopeListItem> ScopeList = new List<ScopeListItem>();

        public List<LadderDiagramCtrl> LadderControls { get { return fLadderControls; } }
		public TextBox SummaryBox { get { return fSummaryBox; } }
		public SymbolicListView SymbolicView { get { return fSymbolicView; } }
		public PlcMessageView PlcMessageView { get { return fPlcMessageView; } }
        public PlcButtons PlcButtons { get { return fPlcButtons; } }
        public newPlcButtons NewPLcButtons { get { return fNewPlcButtons; } }
        public MCodesView MCodesView { get { return fMCodesView; } }
        public newKeyboard newKeyboard { get { return fNewKeyboard; } }
		public VELRETORFormPanel ParentForm { get { return fParentForm; } }

        /// <summary>
        /// Only stores the given references; nothing is loaded here.
        /// </summary>
        public PlcProgram(List<LadderDiagramCtrl> iLadderControls,
			TextBox iSummaryBox,
			SymbolicListView iSymbolicView,
			PlcMessageView iPlcMessageView,
            PlcButtons iPlcButtons,
            newPlcButtons iNewPlcButtons,
            MCodesView iMCodesView,
            newKeyboard iNewKeyboard, VELRETORFormPanel iParentForm)
        {
            fLadderControls = iLadderControls;
			fSummaryBox = iSummaryBox;
			fSymbolicView = iSymbolicView;
			fPlcMessageView = iPlcMessageView;
            fPlcButtons = iPlcButtons;
            fNewPlcButtons = iNewPlcButtons;
            fMCodesView = iMCodesView;
            fNewKeyboard = iNewKeyboard;
			fParentForm = iParentForm;
        }

        /// <summary>
        /// Each of the four steps adds a status line ending in "...\r\n", runs that view's Compile
        /// with the same file name, then cuts the two-character line break and appends State_OK
        /// plus a new line, so the result ends up on the same line as its step text.
        /// </summary>
        public void Compile(string fileName, ErrorBox eBx)
        {
            //Program Compilation
            eBx.RefreshStepNumb();
            eBx.textBox1.Text += PLC_Language.State_CreateMessageView + "...\r\n";
            eBx.progressBar1.Value = 0;
            eBx.Refresh();
            fPlcMessageView.Compile(fileName);
            eBx.progressBar1.Value = 100;
            eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
            eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
            eBx.textBox1.ScrollToCaret();
            eBx.textBox1.Refresh();

            eBx.RefreshStepNumb();
            eBx.textBox1.Text += PLC_Language.State_CreatePlcButtons + "...\r\n";
            eBx.progressBar1.Value = 0;
            eBx.Refresh();

            // The buttons and the keyboard get the progress bar to advance it themselves; the
            // other two steps only show 0 and then 100.
            fPlcButtons.Compile(fileName, eBx.progressBar1);

            eBx.progressBar1.Value = 100;
            eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
            eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
            eBx.textBox1.ScrollToCaret();
            eBx.textBox1.Refresh();

            eBx.RefreshStepNumb();
            eBx.textBox1.Text += PLC_Language.State_CreateMCodesView + "...\r\n";
            eBx.progressBar1.Value = 0;
            eBx.Refresh();

            fMCodesView.Compile(fileName);

            eBx.progressBar1.Value = 100;
            eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
            eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
            eBx.textBox1.ScrollToCaret();
            eBx.textBox1.Refresh();

            eBx.RefreshStepNumb();
            eBx.textBox1.Text += PLC_Language.State_CreateVELRETORKeyboard + "...\r\n";
            eBx.progressBar1.Value = 0;
            eBx.Refresh();

            fNewKeyboard.Compile(fileName, eBx.progressBar1);

            eBx.progressBar1.Value = 100;

            eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
            eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
            eBx.textBox1.Refresh();
            eBx.textBox1.ScrollToCaret();
        }

        /// <summary>
        /// The list is cleared before the dialog opens, so cancelling leaves it empty. The file
        /// holds an Int32 count, then that many pairs of a length-prefixed string and an Int32 id,
        /// the same layout the export writes.
        /// </summary>
        public void importScopeSymbols_Click()
        {
            ScopeList.Clear();
            using (CalraDor.FileDialogOpenNew ofd = new CalraDor.FileDialogOpenNew(fParentForm))
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    using (BinaryReader binReader = new BinaryReader(File.Open(ofd.FileName, FileMode.Open)))
                    {
                        int count = binReader.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            ScopeListItem sli = new ScopeListItem();
                            sli.text = binReader.ReadString();
                            sli.id = binReader.ReadInt32();
                            ScopeList.Add(sli);
                        }
                    }
                }
            }
        }

        public void exportScopeSymbols_Click()
        {
            using (CalraDor.FileDialogSaveNew sfd = new CalraDor.FileDialogSaveNew(fParentForm))
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // An existing file is replaced only when NCAccessProtect[0] is false;
                    // otherwise a message is shown and nothing is written.
                    bool overWrite = new FileInfo(sfd.FileName).Exists;
                    if (overWrite)
                    {
                        if (State.NCAccessProtect[0] == true)
                        {
                            VELRETORMessageBox.Show(ParentForm, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }
                    }
                    
                    // Reads the NC's scope symbol list, which nothing else fills in the PC editor.
                    ServiceApps.PlcScopeSymb.PlcScopeSymbInitRead();
                    using (BinaryWriter binWriter = new BinaryWriter(File.Open(sfd.FileName, FileMode.Create)))
                    {
                        // The exported pairs follow Config.ListPlcScopeSymb, not ScopeList, with
                        // each id looked up from its text by Oscilloscope.GetScopeId.
                        binWriter.Write(Config.ListPlcScopeSymb.Count);
                        foreach (string str in Config.ListPlcScopeSymb)
                        {
                            binWriter.Write(str);
                            binWriter.Write(Oscilloscope.GetScopeId(str));
                        }
                    }

                    // Listeners learn whether an existing file was replaced or a new one created.
                    VELRETOREventClass.EventFileModifiedFire(sfd.FileName, overWrite);
                }
            }
        }

        /// <summary>
        /// Layout: version, then, unless ladderOnly, summary, symbols, messages, buttons, M codes,
        /// keyboard and scope list, then the ladder count and each diagram. Nothing records
        /// ladderOnly, so a stream must be opened with the same value it was saved with, and this
        /// order must match OpenAllLadder.
        /// </summary>
        public void SaveAllLadder(bool ladderOnly, BinaryWriter binWriter, string fileName, PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            binWriter.Write(VersionNumber);

            if (ladderOnly == false)
            {
                //Transfer Symbols per delegation for Pasting Symbolic View Rows
                CPlcSymbTable.PlcSymbTable = fSymbolicView.PlcSymbTable;

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingPLCsummary + "...");
                binWriter.Write(SummaryBox.Text);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingSymbols + "...");
                fSymbolicView.Save(binWriter, iWriteStatus);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingPLCmessages + "...");
                fPlcMessageView.Save(binWriter, fileName);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingPCLbuttons + "...");
                fPlcButtons.Save(binWriter, fileName);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingMcodes + "...");
                fMCodesView.Save(binWriter, fileName);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingMachineKeyb + "...");
                fNewKeyboard.Save(binWriter, fileName);

                //Save Oscilloscope Symbol List
                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_SavingScopeSymbols + "...");
                binWriter.Write(ScopeList.Count);
                foreach (ScopeListItem sli in ScopeList)
                {
                    binWriter.Write(sli.text);
                    binWriter.Write(sli.id);
                }
            }

            //Save Ladder Diagrams
            binWriter.Write(LadderControls.Count);
            foreach (LadderDiagramCtrl ldc in LadderControls)
            {
                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_Saving1 + " \"" + ldc.Text + "\" " + PLC_Language.State_Saving2 + "...");
                ldc.Save(binWriter, iWriteStatus);
            }
        }

        /// <summary>
        /// Returns false when the version is out of range or a diagram fails to load. FileVersion
        /// is set before the range test, so it holds the read value even when the stream is
        /// rejected.
        /// </summary>
        public bool OpenAllLadder(BinaryReader binReader, bool ladderOnly, PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            int versionNumber = binReader.ReadInt32();
            FileVersion = versionNumber;
            
            if (versionNumber > VersionNumber || versionNumber < 7)
            {
                return false;
            }

            if (iWriteStatus != null) iWriteStatus(PLC_Language.State_LoadingSymbols + "...");
            
            if (ladderOnly == false)
            {
                //Transfer Symbols per delegation for Pasting Symbolic View Rows
                CPlcSymbTable.PlcSymbTable = fSymbolicView.PlcSymbTable;

                // Versions up to 9 have no summary string; below 25 there is no scope list, and
                // ScopeList then keeps its current entries.
                if (FileVersion > 9)
                {
                    fSummaryBox.Text = binReader.ReadString();
                }
                SymbolicView.PlcSymbTable.Open(binReader, FileVersion, iWriteStatus);
                fSymbolicView.Open();

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_LoadingPLCmessages + "...");
                fPlcMessageView.Open(binReader, FileVersion);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_LoadingPLCbuttons + "...");
                fPlcButtons.Open(binReader, FileVersion);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_LoadingMcodes + "...");
                fMCodesView.Open(binReader, FileVersion);

                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_LoadingMachineKeyb + "...");
                fNewKeyboard.Open(binReader, FileVersion);

                //Load Oscilloscope Symbol List
                if (FileVersion >= 25)
                {
                    int cnt = binReader.ReadInt32();
                    ScopeList.Clear();
                    for (int i = 0; i < cnt; i++)
                    {
                        ScopeListItem sci = new ScopeListItem();
                        sci.text = binReader.ReadString();
                        sci.id = binReader.ReadInt32();
                        ScopeList.Add(sci);
                    }
                }
            }

            //Load Ladder diagrams
            int ladderCount = binReader.ReadInt32();
            // Loading continues after this message. One diagram is read for each existing control,
            // but never more than the stored count.
            if (ladderCount > fLadderControls.Count)
            {
                VELRETORMessageBox.Show(fParentForm, "(04) " + PLC_Language.Err04);
            } 

            // Controls past the stored count are never passed to Open, and stored diagrams past
            // the control count stay unread in the stream.
            int loadedCount = 0;
            foreach (LadderDiagramCtrl ldc in fLadderControls)
            {
                if (loadedCount >= ladderCount) break;
                loadedCount++;
                if (iWriteStatus != null) iWriteStatus(PLC_Language.State_Loading1 + " \"" + ldc.Text + "\" " + PLC_Language.State_Loading2 + "...");
                if (ldc.Open(binReader, iWriteStatus) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Parts are paired by position; p must have at least as many ladder controls as this
        /// program, or the indexer throws.
        /// </summary>
        public void Compare(PlcProgram p)
        {
            SymbolicView.Compare(p.SymbolicView);
            PlcMessageView.Compare(p.PlcMessageView);
            PlcButtons.Compare(p.PlcButtons);
            MCodesView.Compare(p.MCodesView);
            for (int i = 0; i < LadderControls.Count; i++)
            {
                LadderControls[i].Compare(p.LadderControls[i]);
            }
        }
    }
}
