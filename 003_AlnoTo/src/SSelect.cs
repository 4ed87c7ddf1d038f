/*
 * Shows software options as a checkbox tree and converts between the checkbox states and 64-bit
 * option words, one word per group number (0, 20, 21 or 22). Each node's text starts with a dotted
 * code such as "17.4.2 - ", and its Tag holds a CBitsIdTag from GetIdxFromOpCode that gives the
 * group, the bit and an optional prerequisite bit. SetVal writes a word into the checkboxes and
 * GetVal(byte) reads one back; GetVal(string), CheckVal and the CSV export find nodes by the code
 * in their text. Only the group 10 nodes exist at first; setting CompatibilityView to false adds
 * the other groups. When Direct.Config.NewEcatNVRAM is set, the tree is read-only: user clicks are
 * undone and the words are read again through GetAllData.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace AlnoTo
{
    /// <summary>
    /// Hosts one docked TriStateTreeView. Nodes with a null Tag are skipped by every lookup and
    /// conversion below.
    /// </summary>
    public class SSelect : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// True while only the basic group 10 nodes are in the tree. InitExtendedNodes clears it
        /// and the CompatibilityView setter sets it again.
        /// </summary>
        bool OldVer;
        /// <summary>
        /// Re-entrancy guard for the dependency handling. It is non-null while the handler is
        /// changing sibling checkboxes, so the AfterCheck events those changes raise return at
        /// once.
        /// </summary>
        private TreeViewEventArgs LastAfterChechkArg;
        /// <summary>
        /// Set while GetAllData is reading, so a nested call returns instead of starting a second
        /// read.
        /// </summary>
        private bool GetDataRun = false;
        private System.ComponentModel.IContainer components;
        private TriStateTreeView triStateTreeView1;
        #region Private

        /// <summary>
        /// Maps a tree node to a bit position: Group selects the 64-bit word and Bit the bit in it
        /// (0..63). Bit = -1 marks a container node that has no bit. DependGr/DependB name another
        /// bit that must also be on when this one is on; -1 means none.
        /// </summary>
        public class CBitsIdTag
        {
            /// <summary>
            /// Only written as false in this file. SetVal resets it when asked to clear import
            /// marks.
            /// </summary>
            public bool Imported;
            public int Group = -1;
            public int Bit = -1;
            public int DependGr = -1;
            public int DependB = -1;
            /// <summary>
            /// Container tag with no bit, e.g. the "Axes" group node gets Group 20 and Bit -1.
            /// </summary>
            public CBitsIdTag(int iGroup)
            {
                Init(iGroup, -1, -1, -1);
            }
            public CBitsIdTag(int iGroup, int iBit)
            {
                Init(iGroup, iBit, -1, -1);
            }
            /// <summary>
            /// Prerequisite in the same word, e.g. (20, 13, 12) means bit 13 of word 20 needs bit
            /// 12 of word 20.
            /// </summary>
            public CBitsIdTag(int iGroup, int iBit, int iDepBit)
            {
                Init(iGroup, iBit, iGroup, iDepBit);
            }
            /// <summary>
            /// Prerequisite in another word, e.g. (21, 25, 20, 38) means bit 25 of word 21 needs
            /// bit 38 of word 20.
            /// </summary>
            public CBitsIdTag(int iGroup, int iBit, int iDepGroup, int iDepBit)
            {
                Init(iGroup, iBit, iDepGroup, iDepBit);
            }
            private void Init(int iGroup, int iBit, int iDepGroup, int iDepBit)
            {
                Group = iGroup;
                Bit = iBit;
                DependGr = iDepGroup;
                DependB = iDepBit;
                Imported = false;
            }
        }

        /// <summary>
        /// Runs after any checkbox change. WinForms reports programmatic changes with
        /// TreeViewAction.Unknown, so the code below can tell user clicks apart from its own
        /// changes.
        /// </summary>
        private void triStateTreeView1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (Direct.Config.NewEcatNVRAM)
            {
                // In NVRAM mode a user click is undone and the tree is reloaded from the stored
                // words. The undo raises AfterCheck again, but with action Unknown, so that nested
                // call only returns.
                if ((e.Action == TreeViewAction.ByKeyboard) || (e.Action == TreeViewAction.ByMouse))
                {
                    e.Node.Checked = !e.Node.Checked;
                    GetAllData();
                }
                return;
            }
            CheckBox Test = new CheckBox();
            Test.CheckState = CheckState.Indeterminate;
            // A nested event raised by the sibling changes below ends here. So only direct
            // prerequisites are applied: checking 21.3 (word 22 bit 22, needs bit 21) checks 21.2,
            // but 21.2's own prerequisite 21.1 is left as it is.
            if (LastAfterChechkArg != null)
            {
                return;
            }
            try
            {
                // The guard is cleared after the try, even when a bad Tag cast throws and the
                // empty catch swallows the exception.
                LastAfterChechkArg = e;
                if ((e.Node != null) && (e.Node.Tag != null))
                {
                    CBitsIdTag ch = (CBitsIdTag)e.Node.Tag;
                    // Only bit nodes inside a group take part. Top-level nodes have no Parent, and
                    // the search covers only the siblings under the same parent.
                    if ((ch.Bit >= 0) && (e.Node.Parent != null) && (e.Node.Parent.Nodes != null))
                    {
                        // A node with a prerequisite turns the prerequisite on when it is checked,
                        // e.g. checking 17.5.2 (word 20 bit 39, needs bit 38) checks sibling
                        // 17.5.1. Unchecking it changes nothing.
                        if (ch.DependB >= 0)
                        {
                            foreach (TreeNode CheckNode in e.Node.Parent.Nodes)
                            {
                                if (CheckNode.Tag != null)
                                {
                                    CBitsIdTag chl = (CBitsIdTag)CheckNode.Tag;
                                    // Matches on both word and bit, because siblings can sit in
                                    // different words, e.g. 17.5.4 is in word 21 while its
                                    // prerequisite 17.5.1 is in word 20.
                                    if ((chl.Group == ch.DependGr) && (chl.Bit == ch.DependB))
                                    {
                                        if (e.Node.Checked)
                                        {
                                            CheckNode.Checked = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A node without a prerequisite turns off every sibling that depends
                            // on it when it is unchecked, e.g. unchecking 17.4.1 (word 20 bit 12)
                            // clears 17.4.2 to 17.4.12. Checking it changes nothing.
                            foreach (TreeNode CheckNode in e.Node.Parent.Nodes)
                            {
                                if (CheckNode.Tag != null)
                                {
                                    CBitsIdTag chl = (CBitsIdTag)CheckNode.Tag;
                                    // Nodes with no prerequisite carry DependB = -1 and never
                                    // match, because only nodes with Bit >= 0 get this far.
                                    if ((chl.DependGr == ch.Group) && (chl.DependB == ch.Bit))
                                    {
                                        if (!e.Node.Checked)
                                        {
                                            CheckNode.Checked = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            LastAfterChechkArg = null;
        }

        /// <summary>
        /// Reads words 0, 20, 21 and 22 through Direct.Common.State.GetEBData and pushes each into
        /// the checkboxes. A word whose read does not return 0 is left as it is in the tree.
        /// </summary>
        public void GetAllData()
        {
           if (GetDataRun)
           {
              return;
           }
           // Reading is only done in NVRAM mode. In other modes the tree keeps whatever SetVal
           // last put in.
           if (!Direct.Config.NewEcatNVRAM)
           {
              return ;
           }
           // SetVal below changes Checked and raises AfterCheck, and the flag stops any path back
           // into GetAllData from reading again.
           GetDataRun = true;
           ulong Temp = 0;
           // The group number passed to GetEBData is the same number as the word number used in
           // the tags, so each read goes straight into SetVal for that group.
           if (Direct.Common.State.GetEBData(ref Temp, 0) == 0)
           {
              SetVal(Temp, 0);
           }
           if (Direct.Common.State.GetEBData(ref Temp, 20) == 0)
            {
                SetVal(Temp, 20);
            }
            if (Direct.Common.State.GetEBData(ref Temp, 21) == 0)
            {
                SetVal(Temp, 21);
            }
            if (Direct.Common.State.GetEBData(ref Temp, 22) == 0)
            {
                SetVal(Temp, 22);
            }
            GetDataRun = false;
        }
        #endregion
        #region Public
        /// <summary>
        /// Translates a display code (group, op, sub-op; -1 meaning absent) into the word/bit tag
        /// for its node by going through the cases in order. Display groups 11 to 20 share word 20
        /// and overflow into words 21 and 22. An unlisted combination returns null. Example: (17,
        /// 4, 2) gives word 20 bit 13 with prerequisite bit 12, which is the "Macro" child that
        /// needs 17.4.1.
        /// </summary>
        public static CBitsIdTag GetIdxFromOpCode(int iGr, int iOp, int iSubOp)
        {
            // Group 10 maps to word 0. The group node has no bit, and each op uses its own number
            // as the bit.
            if ((iGr == 10) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(0);
            }
            if ((iGr == 10) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 0);
            }
            if ((iGr == 10) & (iOp == 3) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 3);
            }
            if ((iGr == 10) & (iOp == 9) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 9);
            }
            if ((iGr == 10) & (iOp == 11) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 11);
            }
            if ((iGr == 10) & (iOp == 12) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 12);
            }
            if ((iGr == 10) & (iOp == 13) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 13);
            }
            if ((iGr == 10) & (iOp == 14) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 14);
            }
            // On Windows CE, (10, 15) falls through to null, matching InitBasicNodes, which does
            // not add that node there.
            if ((Environment.OSVersion.Platform != PlatformID.WinCE) & (iGr == 10) & (iOp == 15) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 15);
            }
            if ((iGr == 10) & (iOp == 16) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 16);
            }
            if ((iGr == 10) & (iOp == 17) & (iSubOp == -1))
            {
                return new CBitsIdTag(0, 17);
            }

            // Display groups 11 and up use words 20 to 22, which RemoveNewGroup treats as the
            // extended set (Group >= 20).
            if ((iGr == 11) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 11) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 1);
            }
            if ((iGr == 11) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 0);
            }
            if ((iGr == 11) & (iOp == 4) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 10);
            }
            if ((iGr == 11) & (iOp == 5) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 11);
            }
            if ((iGr == 11) & (iOp == 6) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 63);
            }
            if ((iGr == 11) & (iOp == 7) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 12);
            }
            if ((iGr == 11) & (iOp == 8) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 13);
            }
            // The "Compensations" container lives in word 22, so its children are bits 0 to 8 of
            // that word.
            if ((iGr == 11) & (iOp == 10) & (iSubOp == -1))
            {
                return new CBitsIdTag(22);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 1))
            {
                return new CBitsIdTag(22, 0);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 2))
            {
                return new CBitsIdTag(22, 1);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 3))
            {
                return new CBitsIdTag(22, 2);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 4))
            {
                return new CBitsIdTag(22, 3);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 5))
            {
                return new CBitsIdTag(22, 4);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 6))
            {
                return new CBitsIdTag(22, 5);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 7))
            {
                return new CBitsIdTag(22, 6);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 8))
            {
                return new CBitsIdTag(22, 7);
            }
            if ((iGr == 11) & (iOp == 10) & (iSubOp == 9))
            {
                return new CBitsIdTag(22, 8);
            }

            if ((iGr == 12) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 12) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 2);
            }
            if ((iGr == 12) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 3);
            }
            if ((iGr == 12) & (iOp == 4) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 15);
            }
            if ((iGr == 12) & (iOp == 5) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 16);
            }

            // Groups 13 and 19 have no children. Their top-level node carries a bit itself (word
            // 20 bits 6 and 31), so it is read and written like a leaf.
            if ((iGr == 13) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 6);
            }


            if ((iGr == 15) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 15) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 4);
            }
            if ((iGr == 15) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 5);
            }
            if ((iGr == 15) & (iOp == 3) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 7);
            }
            if ((iGr == 15) & (iOp == 4) & (iSubOp == -1))
            {
                return new CBitsIdTag(21, 19);
            }
            if ((iGr == 16) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 16) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 8);
            }
            if ((iGr == 16) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 9);
            }
            if ((iGr == 16) & (iOp == 3) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 10);
            }
            if ((iGr == 17) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 36);
            }
            if ((iGr == 17) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 37);
            }
            if ((iGr == 17) & (iOp == 3) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 35);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 1))
            {
                return new CBitsIdTag(20, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 2))
            {
                // All macro children except 17.4.1 depend on word 20 bit 12, which is 17.4.1
                // ("Macro programming") under the same parent.
                return new CBitsIdTag(20, 13, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 3))
            {
                return new CBitsIdTag(20, 62, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 4))
            {
                return new CBitsIdTag(20, 14, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 5))
            {
                return new CBitsIdTag(20, 15, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 6))
            {
                return new CBitsIdTag(20, 16, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 7))
            {
                return new CBitsIdTag(20, 17, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 8))
            {
                return new CBitsIdTag(20, 18, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 9))
            {
                return new CBitsIdTag(20, 19, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 10))
            {
                return new CBitsIdTag(20, 20, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 11))
            {
                return new CBitsIdTag(20, 56, 12);
            }
            if ((iGr == 17) & (iOp == 4) & (iSubOp == 12))
            {
                return new CBitsIdTag(20, 21, 12);
            }
            if ((iGr == 17) & (iOp == 5) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 5) & (iSubOp == 1))
            {
                return new CBitsIdTag(20, 38);
            }
            if ((iGr == 17) & (iOp == 5) & (iSubOp == 2))
            {
                return new CBitsIdTag(20, 39, 38);
            }
            if ((iGr == 17) & (iOp == 5) & (iSubOp == 4))
            {
                // Listed before sub-op 3, matching the display order in InitExtendedNodes. The
                // order of cases does not matter here because each condition fixes all three
                // values.
                return new CBitsIdTag(21, 25, 20, 38);
            }
            if ((iGr == 17) & (iOp == 5) & (iSubOp == 3))
            {
                return new CBitsIdTag(20, 40);
            }
            if ((iGr == 17) & (iOp == 6) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 6) & (iSubOp == 1))
            {
                return new CBitsIdTag(20, 57);
            }
            if ((iGr == 17) & (iOp == 6) & (iSubOp == 2))
            {
                return new CBitsIdTag(20, 58);
            }
            if ((iGr == 17) & (iOp == 6) & (iSubOp == 3))
            {
                return new CBitsIdTag(20, 59);
            }
            if ((iGr == 17) & (iOp == 6) & (iSubOp == 4))
            {
                return new CBitsIdTag(20, 60);
            }
            if ((iGr == 17) & (iOp == 7) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 7) & (iSubOp == 1))
            {
                return new CBitsIdTag(20, 22);
            }
            if ((iGr == 17) & (iOp == 7) & (iSubOp == 2))
            {
                return new CBitsIdTag(20, 23, 22);
            }
            if ((iGr == 17) & (iOp == 7) & (iSubOp == 3))
            {
                return new CBitsIdTag(20, 11);
            }
            if ((iGr == 17) & (iOp == 7) & (iSubOp == 4))
            {
                return new CBitsIdTag(20, 61);
            }
            if ((iGr == 17) & (iOp == 8) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 27);
            }
            if ((iGr == 17) & (iOp == 9) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 25);
            }
            if ((iGr == 17) & (iOp == 10) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 26);
            }
            if ((iGr == 17) & (iOp == 11) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 24);
            }
            if ((iGr == 17) & (iOp == 12) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 12) & (iSubOp == 1))
            {
                return new CBitsIdTag(20, 47);
            }
            if ((iGr == 17) & (iOp == 12) & (iSubOp == 2))
            {
                return new CBitsIdTag(20, 48);
            }
            if ((iGr == 17) & (iOp == 12) & (iSubOp == 3))
            {
                return new CBitsIdTag(20, 49);
            }
            if ((iGr == 17) & (iOp == 13) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 41);
            }
            if ((iGr == 17) & (iOp == 14) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 32);
            }
            if ((iGr == 17) & (iOp == 15) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 33);
            }
            if ((iGr == 17) & (iOp == 16) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 34);
            }
            if ((iGr == 17) & (iOp == 17) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 42);
            }
            if ((iGr == 17) & (iOp == 18) & (iSubOp == -1))
            {
                return new CBitsIdTag(21, 0);
            }



            if ((iGr == 17) & (iOp == 19) & (iSubOp == -1))
            {
                return new CBitsIdTag(21);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 1))
            {
                return new CBitsIdTag(21, 1);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 2))
            {
                return new CBitsIdTag(21, 2);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 3))
            {
                return new CBitsIdTag(21, 3);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 4))
            {
                return new CBitsIdTag(21, 4);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 5))
            {
                return new CBitsIdTag(21, 5);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 6))
            {
                return new CBitsIdTag(21, 6);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 7))
            {
                return new CBitsIdTag(21, 7);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 8))
            {
                return new CBitsIdTag(21, 8);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 9))
            {
                return new CBitsIdTag(21, 9);
            }
            if ((iGr == 17) & (iOp == 19) & (iSubOp == 10))
            {
                return new CBitsIdTag(21, 10);
            }


            if ((iGr == 17) & (iOp == 20) & (iSubOp == -1))
            {
                return new CBitsIdTag(21);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 1))
            {
                return new CBitsIdTag(21, 16);
            }


            if ((iGr == 17) & (iOp == 20) & (iSubOp == 2))
            {
                return new CBitsIdTag(21, 11);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 3))
            {
                return new CBitsIdTag(21, 17);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 4))
            {
                return new CBitsIdTag(21, 12);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 5))
            {
                return new CBitsIdTag(21, 13);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 6))
            {
                return new CBitsIdTag(21, 14);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 7))
            {
                return new CBitsIdTag(21, 15);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 8))
            {
                return new CBitsIdTag(21, 18);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 9))
            {
                return new CBitsIdTag(21, 20);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 10))
            {
                return new CBitsIdTag(21, 21);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 11))
            {
                return new CBitsIdTag(21, 22);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 12))
            {
                return new CBitsIdTag(21, 23);
            }
            if ((iGr == 17) & (iOp == 20) & (iSubOp == 13))
            {
                return new CBitsIdTag(21, 24);
            }


            if ((iGr == 17) & (iOp == 21) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 17) & (iOp == 21) & (iSubOp == 1))
            {
                return new CBitsIdTag(20, 43);
            }
            if ((iGr == 17) & (iOp == 21) & (iSubOp == 2))
            {
                return new CBitsIdTag(20, 44, 32);
            }
            if ((iGr == 17) & (iOp == 21) & (iSubOp == 3))
            {
                return new CBitsIdTag(20, 45);
            }
            if ((iGr == 17) & (iOp == 21) & (iSubOp == 4))
            {
                return new CBitsIdTag(20, 46);
            }
            if ((iGr == 17) & (iOp == 22) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 54);
            }
            if ((iGr == 17) & (iOp == 23) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 55);
            }
            if ((iGr == 17) & (iOp == 24) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 52);
            }
            if ((iGr == 17) & (iOp == 25) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 53);
            }
            if ((iGr == 17) & (iOp == 26) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 50);
            }
            if ((iGr == 17) & (iOp == 27) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 51);
            }

            if ((iGr == 18) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 18) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 28);
            }
            if ((iGr == 18) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 29);
            }
            if ((iGr == 18) & (iOp == 3) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 30);
            }
            if ((iGr == 19) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20, 31);
            }
            if ((iGr == 20) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(20);
            }
            if ((iGr == 20) & (iOp == 1) & (iSubOp == -1))
            {
                // The prerequisite is word 20 bit 35, which is node 17.3. The dependency handler
                // looks only among siblings under "Auto measurement", so no node there matches.
                return new CBitsIdTag(22, 17, 20, 35);
            }
            if ((iGr == 20) & (iOp == 2) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 18, 20, 35);
            }
            if ((iGr == 21) & (iOp == -1) & (iSubOp == -1))
            {
                return new CBitsIdTag(21);
            }
            if ((iGr == 21) & (iOp == 1) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 20);
            }
            if ((iGr == 21) & (iOp == 2) & (iSubOp == -1))
            {
                // ModuleWorks levels form a chain in word 22: 21.2 needs bit 20 (21.1) and 21.3
                // needs bit 21 (21.2).
                return new CBitsIdTag(22, 21, 20);
            }
            if ((iGr == 21) & (iOp == 3) & (iSubOp == -1))
            {
                return new CBitsIdTag(22, 22, 21);
            }
            // AddOpNode stores this null as the Tag, and all tree walks skip such a node.
            return null;
        }
        /// <summary>
        /// Same signature as the public GetVal(string, ref bool).
        /// </summary>
        public delegate bool GetValDelegate(string iOptionId, ref bool iVal);
        /// <summary>
        /// Builds the tree view, adds only the group 10 nodes, and marks the control as being in
        /// compatibility view.
        /// </summary>
        public SSelect()
        {
            InitializeComponent();
            InitBasicNodes();
            OldVer = true;
        }


        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// true shows only group 10. false adds groups 11 to 21 and, in NVRAM mode, fills them from
        /// the stored words. Setting the value the view already has does nothing.
        /// </summary>
        public bool CompatibilityView
        {
            get
            {
                return OldVer;
            }
            set
            {
                if (value)
                {
                    if (!OldVer)
                    {
                        // Removes all nodes tagged with word 20 or higher. Group 10 nodes use word
                        // 0 and stay.
                        RemoveNewGroup(triStateTreeView1.Nodes);                            
                        OldVer = true;
                    }
                } else
                {
                    if (OldVer)
                    {
                        // InitExtendedNodes clears OldVer itself, so the setter does not assign it
                        // in this branch.
                        InitExtendedNodes();
                        GetAllData();
                    }
                }
            }
        }

        /// <summary>
        /// Walks the collection from the end, because Remove shifts the indexes of later nodes. A
        /// node's children are handled before the node itself, so a removed group node has already
        /// been emptied of extended children.
        /// </summary>
        private void RemoveNewGroup(TreeNodeCollection iNodes)
        {
            for (int i = iNodes.Count - 1; i >= 0; i--)
            {
                TreeNode treeNode = iNodes[i];
                if ((treeNode.Nodes != null) && (treeNode.Nodes.Count > 0))
                {
                    RemoveNewGroup(treeNode.Nodes);
                }
                if (treeNode.Tag != null)
                {
                    CBitsIdTag Tag = (CBitsIdTag)treeNode.Tag;
                    // Every top-level node added by InitExtendedNodes has a tag in word 20 or 21,
                    // so each of them is removed here along with its subtree.
                    if (Tag.Group >= 20)
                    {
                        treeNode.Remove();
                    }
                }
            }
        }
        /// <summary>
        /// Adds a top-level group node, e.g. (10, "General") gives text "10 - General".
        /// </summary>
        private TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, string iDispText)
        {
            return AddOpNode(iNodes, iId0, -1, -1, iDispText);
        }
        private TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, int iId1, string iDispText)
        {
            return AddOpNode(iNodes, iId0, iId1, -1, iDispText);
        }
        /// <summary>
        /// Builds the text from the code and the caption, e.g. (17, 4, 2, "Macro programming")
        /// gives "17.4.2 - Macro programming", and tags the node with GetIdxFromOpCode for the same
        /// code. The code in the text is what GetVal(string) and the CSV export match on.
        /// </summary>
        private TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, int iId1, int iId2, string iDispText)
        {
            iNodes.Add(GenerateOpCode(iId0, iId1, iId2) + iDispText);
            // Add(string) appends the node, so the new node is the last one in the collection.
            TreeNode Node = iNodes[iNodes.Count - 1];
            Node.Tag = GetIdxFromOpCode(iId0, iId1, iId2);
            return Node;
        }

        /// <summary>
        /// Joins the non-negative levels with dots and adds " - " as the separator. That separator
        /// is what lookups split on: (11, 10, -1) gives "11.10 - ".
        /// </summary>
        private string GenerateOpCode(int iLevel0, int iLevel1, int iLevel2)
        {
            string Text = "";
            if (iLevel0 >= 0)
            {
                Text = Text + iLevel0.ToString();
            }
            if (iLevel1 >= 0)
            {
                Text = Text + "." + iLevel1.ToString();
            }
            if (iLevel2 >= 0)
            {
                Text = Text + "." + iLevel2.ToString();
            }
            return Text+" - ";
        }
        /// <summary>
        /// Adds the group 10 options (word 0). On Windows CE, 10.3, 10.11, 10.14 and 10.15 are left
        /// out, in line with the platform check in GetIdxFromOpCode for 10.15.
        /// </summary>
        private void InitBasicNodes()
        {
                TreeNode G10Node = AddOpNode(triStateTreeView1.Nodes, 10, "General");
                AddOpNode(G10Node.Nodes, 10, 1, Language.Security_OP03_Measure);
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                AddOpNode(G10Node.Nodes, 10, 3, "vectorCAM");
            }
            AddOpNode(G10Node.Nodes, 10, 9, "CANOpen over EtherCAT");
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                AddOpNode(G10Node.Nodes, 10, 11, "Solid Graphics");
            }
            AddOpNode(G10Node.Nodes, 10, 12, "New myVELRETOR (dialog nc program editor)");
            AddOpNode(G10Node.Nodes, 10, 13, "NCTNOW (machine status monitoring)");
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                AddOpNode(G10Node.Nodes, 10, 14, "OpenInterface server");
                AddOpNode(G10Node.Nodes, 10, 15, "myVELRETOR-SmartDialog");
            }
            AddOpNode(G10Node.Nodes, 10, 16, "Pallet management");
            AddOpNode(G10Node.Nodes, 10, 17, "NCTNOW OFFLINE (machine status monitoring)");
        }
        /// <summary>
        /// Adds display groups 11 to 21 at the top level after group 10. Every node code used here
        /// has a case in GetIdxFromOpCode. The local node variables only hold the current parent
        /// while its children are added.
        /// </summary>
        private void InitExtendedNodes()
        {
            TreeNode TmpNode = null;
            TreeNode G11Node = AddOpNode(triStateTreeView1.Nodes, 11, "Axes");
            AddOpNode(G11Node.Nodes, 11, 1, "Multi character axis name (max 3)");
            AddOpNode(G11Node.Nodes, 11, 2, "Increment system extension (IS-C...IS-E)");
            AddOpNode(G11Node.Nodes, 11, 4, "Indexing rotary table");
            AddOpNode(G11Node.Nodes, 11, 5, "Dual machining");
            AddOpNode(G11Node.Nodes, 11, 6, "Param stroke limit");
            AddOpNode(G11Node.Nodes, 11, 7, "Axis change");
            AddOpNode(G11Node.Nodes, 11, 8, "Axis recomposition");
            TmpNode = AddOpNode(G11Node.Nodes, 11, 10, "Compensations");
            AddOpNode(TmpNode.Nodes, 11, 10, 1, "Backlash acceleration");
            AddOpNode(TmpNode.Nodes, 11, 10, 2, "Friction compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 3, "Pitch compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 4, "Cyclic pitch compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 5, "Gradient pitch compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 6, "Straightness compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 7, "Straightness (multi cells) compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 8, "Three dimension compensation");
            AddOpNode(TmpNode.Nodes, 11, 10, 9, "Compensation cells extension (20000 cells)");

            TmpNode = null;
            G11Node = null;


            TreeNode G12Node = AddOpNode(triStateTreeView1.Nodes, 12, "Spindles");
            AddOpNode(G12Node.Nodes, 12, 1, "Multi character spindle name (max 3)");
            AddOpNode(G12Node.Nodes, 12, 2, "Spindle positioning");
            AddOpNode(G12Node.Nodes, 12, 4, "Spindles position synchron");
            AddOpNode(G12Node.Nodes, 12, 5, "Spindles position synchron offset");
            G12Node = null;
            TreeNode G13Node = AddOpNode(triStateTreeView1.Nodes, 13, "Channel synch. M codes extend (100pcs.)");
            G13Node = null;

            TreeNode G15Node = AddOpNode(triStateTreeView1.Nodes, 15, "Offsets");
            AddOpNode(G15Node.Nodes, 15, 1, "Work offst extend (G54.1 Pn 100 pcs.)");
            AddOpNode(G15Node.Nodes, 15, 2, "Basic rotation");
            AddOpNode(G15Node.Nodes, 15, 3, "Tool compensation extend (1000pcs.)");
            AddOpNode(G15Node.Nodes, 15, 4, "Turning: Second tool comp. table");
            G15Node = null;

            TreeNode G16Node = AddOpNode(triStateTreeView1.Nodes, 16, "Tool management");
            AddOpNode(G16Node.Nodes, 16, 1, "T code extension to 8 digits");
            AddOpNode(G16Node.Nodes, 16, 2, "Tool life management");
            AddOpNode(G16Node.Nodes, 16, 3, "Tool management user columns (20pcs.)");
            G16Node = null;

            TreeNode G17Node = AddOpNode(triStateTreeView1.Nodes, 17, "Programming");
            AddOpNode(G17Node.Nodes, 17, 1, "ReferencePos (G28, G30 P1)");
            AddOpNode(G17Node.Nodes, 17, 2, "ReferencePos (G30 P2, P3, P4)");
            AddOpNode(G17Node.Nodes, 17, 3, "Skip (G31)");
            TmpNode = AddOpNode(G17Node.Nodes, 17, 4, "Macro");
            AddOpNode(TmpNode.Nodes, 17, 4, 1, "Macro programming");
            AddOpNode(TmpNode.Nodes, 17, 4, 2, "Macro varibale extend (#200-#499)");
            AddOpNode(TmpNode.Nodes, 17, 4, 3, "Macro varibale extend NV (#600-#999)");
            AddOpNode(TmpNode.Nodes, 17, 4, 4, "Symbolic System Macro numbers");
            AddOpNode(TmpNode.Nodes, 17, 4, 5, "Macrocall simple (G65)");
            AddOpNode(TmpNode.Nodes, 17, 4, 6, "Macrocall after move (G66)");
            AddOpNode(TmpNode.Nodes, 17, 4, 7, "Macrocall each block (G66.1)");
            AddOpNode(TmpNode.Nodes, 17, 4, 8, "Macrocall G code");
            AddOpNode(TmpNode.Nodes, 17, 4, 9, "Macrocall M code");
            AddOpNode(TmpNode.Nodes, 17, 4, 10, "Macrocall S,T,mix code");
            AddOpNode(TmpNode.Nodes, 17, 4, 11, "Macrocall filename based (M98 <filename>)");
            AddOpNode(TmpNode.Nodes, 17, 4, 12, "Interrupt macro execute");
            TmpNode = null;
            TmpNode = AddOpNode(G17Node.Nodes, 17, 5, "HSHP");
            AddOpNode(TmpNode.Nodes, 17, 5, 1, "HSHP G5.1 Q1");
            AddOpNode(TmpNode.Nodes, 17, 5, 2, "HSHP G5.1 Q2");
            // Sub-op 4 is added before sub-op 3 so that it sits next to the other G5.1 entries.
            // Its bit is in word 21 and its prerequisite is 17.5.1 in word 20.
            AddOpNode(TmpNode.Nodes, 17, 5, 4, "HSHP G5.1 Q3 (Nano Smooth)");
            AddOpNode(TmpNode.Nodes, 17, 5, 3, "HSHP FeedForward");
            TmpNode = null;
            
            TmpNode = AddOpNode(G17Node.Nodes, 17, 6, "5D Machining");
            AddOpNode(TmpNode.Nodes, 17, 6, 1, "Dynamic work offset (G54.2)");
            AddOpNode(TmpNode.Nodes, 17, 6, 2, "Tool length Comp. Tool Axis Dir (G43.1)");
            AddOpNode(TmpNode.Nodes, 17, 6, 3, "3D Coordinate Conversion Mode (G68.1)");
            AddOpNode(TmpNode.Nodes, 17, 6, 4, "Tilted work plane indexing (G68.2)");
            TmpNode = null;

            TmpNode = AddOpNode(G17Node.Nodes, 17, 7, "Feed control");
            AddOpNode(TmpNode.Nodes, 17, 7, 1, "Feed handle forward");
            AddOpNode(TmpNode.Nodes, 17, 7, 2, "Feed handle reserve (multi block)");
            AddOpNode(TmpNode.Nodes, 17, 7, 3, "Rapid overlap (ROL)");
            AddOpNode(TmpNode.Nodes, 17, 7, 4, "Optimum Torque Acc (JRK)");
            TmpNode = null;

            AddOpNode(G17Node.Nodes, 17, 8, "Handle modify path");
            AddOpNode(G17Node.Nodes, 17, 9, "Feed modify on the fly");
            AddOpNode(G17Node.Nodes, 17, 10, "Spindle speed modify on the fly");
            AddOpNode(G17Node.Nodes, 17, 11, "Conditional block skip (/2-/8)");
            TmpNode = null;


            TmpNode = AddOpNode(G17Node.Nodes, 17, 12, "Geometric transformations");
            AddOpNode(TmpNode.Nodes, 17, 12, 1, "Coordinate system rotate (G68)");
            AddOpNode(TmpNode.Nodes, 17, 12, 2, "Scaling (G51)");
            AddOpNode(TmpNode.Nodes, 17, 12, 3, "Mirroring (G51.1)");

            TmpNode = null;
            AddOpNode(G17Node.Nodes, 17, 13, "Diameter programming switch (G10.9)");
            AddOpNode(G17Node.Nodes, 17, 14, "Multi helical circle (G2, G3)");
            AddOpNode(G17Node.Nodes, 17, 15, "Cylindrical interpolation (G7.1)");
            AddOpNode(G17Node.Nodes, 17, 16, "Polarcoordinate interpolation (G12.1)");
            AddOpNode(G17Node.Nodes, 17, 17, "Polarcoordinate input (G16)");
            AddOpNode(G17Node.Nodes, 17, 18, "RigidTappingDeep (G84.2, G84.3 Q)");


            TmpNode = null;
            TmpNode = AddOpNode(G17Node.Nodes, 17, 19, "Turning cycles for Milling");
            AddOpNode(TmpNode.Nodes, 17, 19, 1, "SurfaceTurning (G77)");
            AddOpNode(TmpNode.Nodes, 17, 19, 2, "EndTurning (G79)");
            AddOpNode(TmpNode.Nodes, 17, 19, 3, "Threading (G78)");
            AddOpNode(TmpNode.Nodes, 17, 19, 4, "SurfaceRough (G71)");
            AddOpNode(TmpNode.Nodes, 17, 19, 5, "EndRoughCutting (G72)");
            AddOpNode(TmpNode.Nodes, 17, 19, 6, "PattrnRepeating (G73)");
            AddOpNode(TmpNode.Nodes, 17, 19, 7, "Finishing (G70)");
            AddOpNode(TmpNode.Nodes, 17, 19, 8, "MultipleThreading (G76)");
            AddOpNode(TmpNode.Nodes, 17, 19, 9, "EndCuttingOff (G74)");
            AddOpNode(TmpNode.Nodes, 17, 19, 10, "SurfaceCutOff (G75)");
            TmpNode = null;
            TmpNode = AddOpNode(G17Node.Nodes, 17, 20, "Drilling cycles for Turning");
            AddOpNode(TmpNode.Nodes, 17, 20, 1, "Peck Drilling cycle (G83)");
            AddOpNode(TmpNode.Nodes, 17, 20, 2, "High Speed peck drilling (G83.1)");
            AddOpNode(TmpNode.Nodes, 17, 20, 3, "Tapping cycle (G84)");
            AddOpNode(TmpNode.Nodes, 17, 20, 4, "High Speed tapping cycle left (G84.1)");
            AddOpNode(TmpNode.Nodes, 17, 20, 5, "Boring cycle (G86.1)");
            AddOpNode(TmpNode.Nodes, 17, 20, 6, "Drilling cycle (G81)");
            AddOpNode(TmpNode.Nodes, 17, 20, 7, "Drilling cycle with wait (G82)");
            AddOpNode(TmpNode.Nodes, 17, 20, 8, "Rigid Tapping cycle (G84.2, G84.3)");
            AddOpNode(TmpNode.Nodes, 17, 20, 9, "Boring cycle (G85)");
            AddOpNode(TmpNode.Nodes, 17, 20, 10, "Boring cycle rapid out (G86)");
            AddOpNode(TmpNode.Nodes, 17, 20, 11, "Back Boring cycle (G87)");
            AddOpNode(TmpNode.Nodes, 17, 20, 12, "Boring cycle (G88)");
            AddOpNode(TmpNode.Nodes, 17, 20, 13, "Boring cycle (G89)");

            TmpNode = null;
            TmpNode = AddOpNode(G17Node.Nodes, 17, 21, "G10 data write");
            AddOpNode(TmpNode.Nodes, 17, 21, 1, "Workoffset write (G10 L2 - G54-G59)");
            AddOpNode(TmpNode.Nodes, 17, 21, 2, "WorkoffsetExt. write (G10 L20 - G54.1 Pn)");
            AddOpNode(TmpNode.Nodes, 17, 21, 3, "Toolcompensation write");
            AddOpNode(TmpNode.Nodes, 17, 21, 4, "Tooltable (G10 L75, L76)");
            TmpNode = null;
            TmpNode = AddOpNode(G17Node.Nodes, 17, 22, "Electronic Gearbox (G81.8, G80.8)");
            TmpNode = AddOpNode(G17Node.Nodes, 17, 23, "Polygon turning (G51.2, G50.2)");
            TmpNode = AddOpNode(G17Node.Nodes, 17, 24, "Prog. stroke check (G22, G23)");
            TmpNode = AddOpNode(G17Node.Nodes, 17, 25, "Check before move");
            TmpNode = AddOpNode(G17Node.Nodes, 17, 26, "Interference check ext. (8 block)");
            TmpNode = AddOpNode(G17Node.Nodes, 17, 27, "Intersection calc.");
            G17Node = null;


            TreeNode G18Node = AddOpNode(triStateTreeView1.Nodes, 18, "Interrupt control");
            AddOpNode(G18Node.Nodes, 18, 1, "Block restart");
            AddOpNode(G18Node.Nodes, 18, 2, "Block end");
            AddOpNode(G18Node.Nodes, 18, 3, "Thread cut interrupt");
            G18Node = null;

            TreeNode G19Node = AddOpNode(triStateTreeView1.Nodes, 19, "Block search");
            G19Node = null;


            TreeNode G20Node = AddOpNode(triStateTreeView1.Nodes, 20, "Auto measurement");
            AddOpNode(G20Node.Nodes, 20, 1, "Automatic workoffset measure");
            AddOpNode(G20Node.Nodes, 20, 2, "Automatic tool measure");
            G20Node = null;


            // Word 21 container whose children hold bits 20 to 22 of word 22 in a dependency
            // chain.
            TreeNode G21Node = AddOpNode(triStateTreeView1.Nodes, 21, "ModuelWorks");

            AddOpNode(G21Node.Nodes, 21, 1, "ModuleWorks - Basic");
            AddOpNode(G21Node.Nodes, 21, 2, "ModuleWorks - Standard");
            AddOpNode(G21Node.Nodes, 21, 3, "ModuleWorks - Professional");
            G21Node = null;

            // Marks the extended view so that the CompatibilityView setter can remove these nodes
            // again later.
            OldVer = false;
        }


        #endregion
        #region Interface

        /// <summary>
        /// Loads one word into the checkboxes and keeps the Imported flags.
        /// </summary>
        public void SetVal(ulong iVal, int iGr)
        {
            SetVal(iVal, iGr, false);
        }
        /// <summary>
        /// Loads one word into the checkboxes of all nodes tagged with group iGr. Each Checked
        /// change raises AfterCheck, which can also change dependent siblings when not in NVRAM
        /// mode.
        /// </summary>
        public void SetVal(ulong iVal, int iGr, bool iClearImportedMark)
        {
            SetVal(triStateTreeView1.Nodes, iVal, iGr, iClearImportedMark);
        }

        /// <summary>
        /// Visits children before the node itself, so nested bits such as 17.4.x are set as well as
        /// top-level bit nodes.
        /// </summary>
        private void SetVal(TreeNodeCollection iNodes, ulong iVal, int iGr, bool iClearImportedMark)
        {
            foreach (TreeNode n in iNodes)
            {
                if ((n.Nodes != null) && (n.Nodes.Count > 0))
                {
                    SetVal(n.Nodes, iVal, iGr, iClearImportedMark);
                }
                if (n.Tag != null)
                {
                    CBitsIdTag Tag = (CBitsIdTag)n.Tag;
                    if ((Tag.Group == iGr) && (Tag.Bit >= 0))
                    {
                        // Bit b of the word decides the checkbox, e.g. iVal 0x3000 on word 20
                        // checks bits 12 and 13 (17.4.1 and 17.4.2) and unchecks the other word-20
                        // nodes.
                        n.Checked = ((iVal & (((ulong)1) << Tag.Bit)) != 0);
                        if (iClearImportedMark)
                        {
                            ((CBitsIdTag)n.Tag).Imported = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the node whose code text equals iOptionId (such as "17.4.2") and returns true with
        /// oVal set to its checkbox. Returns false and leaves oVal unchanged if no tagged node
        /// matches.
        /// </summary>
        public bool GetVal(string iOptionId, ref bool oVal)
        {
            return GetVal(triStateTreeView1.Nodes, iOptionId, ref oVal);
        }
        /// <summary>
        /// Depth-first search that tries a node's children before the node itself and stops at the
        /// first match.
        /// </summary>
        private bool GetVal(TreeNodeCollection iNodes, string iOptionId, ref bool oVal)
        {
            bool Ok = false;

            foreach (TreeNode n in iNodes)
            {
                // Ok only stays true when a child search found the id. A failed child search
                // resets it to false before the node's own text is tested.
                if ((n.Nodes != null) && (n.Nodes.Count > 0))
                {
                    Ok = GetVal(n.Nodes, iOptionId, ref oVal);
                }
                if (Ok)
                {
                    break;
                }
                if ((n.Tag != null))
                {
                    // The code is the text before the first '-' with spaces removed, so "17.4.2 -
                    // Macro varibale extend (#200-#499)" gives "17.4.2". Container nodes match as
                    // well, e.g. "17.4".
                    if ((n.Text.Split('-')[0].Replace(" ", "") == iOptionId))
                    {
                        oVal = n.Checked;
                        Ok = true;
                        break;
                    }
                }                
            }
            return Ok;
        }


        /// <summary>
        /// Rebuilds a word from the checkboxes of all nodes tagged with that group; unchecked bits
        /// and bits without a node stay 0.
        /// </summary>
        public ulong GetVal(byte iGr)
        {
            return GetVal(triStateTreeView1.Nodes, iGr);
        }
        /// <summary>
        /// Visits the whole tree recursively and ORs in one bit per checked node, e.g. 17.4.1 and
        /// 17.4.2 checked in word 20 give 0x3000.
        /// </summary>
        private ulong GetVal(TreeNodeCollection iNodes, int iGr)
        {
            ulong Ret = 0;
            foreach (TreeNode n in iNodes)
            {
                if ((n.Nodes != null) && (n.Nodes.Count > 0))
                {
                    Ret |= GetVal(n.Nodes, iGr);
                }
                if (n.Tag != null)
                {
                    CBitsIdTag Tag = (CBitsIdTag)n.Tag;
                    if ((Tag.Group == iGr) && (Tag.Bit >= 0))
                    {
                        if (n.Checked)
                        {
                            // Bits reach 63 (11.6 uses word 20 bit 63), so the shift is done on a
                            // ulong value.
                            Ret |= (((ulong)1) << Tag.Bit);
                        }
                    }
                }
            }
            return Ret;
        }
        /// <summary>
        /// Builds the code text the same way GenerateOpCode does, without the " - ", and is true
        /// only when such a node exists and is checked, e.g. (17, 4, -1) looks up "17.4".
        /// </summary>
        public bool CheckVal(int iLevel0, int iLevel1, int iLevel2)
        {
            string Code = "";
            if (iLevel0 >= 0)
            {
                Code = Code + iLevel0.ToString();
            }
            if (iLevel1 >= 0)
            {
                Code = Code + "." + iLevel1.ToString();
            }
            if (iLevel2 >= 0)
            {
                Code = Code + "." + iLevel2.ToString();
            }
            bool Ret = false;
            // GetVal runs first and sets Ret only on a match, so a missing node gives false.
            return GetVal(Code, ref Ret) && Ret;
        }
        /// <summary>
        /// Writes one line per bit-carrying node to sw and returns how many lines were written.
        /// </summary>
        public int GetValExportCSV(StreamWriter sw, char iSeparator, string iLineend)
        {
            return GetValExportCSV(triStateTreeView1.Nodes, sw, iSeparator, iLineend);
        }
        /// <summary>
        /// Writes children before their parent and adds up the line counts from all subtrees.
        /// </summary>
        private int GetValExportCSV(TreeNodeCollection iNodes, StreamWriter sw, char iSeparator, string iLineend)
        {
            int ret = 0;
            foreach (TreeNode n in iNodes)
            {
                if ((n.Nodes != null) && (n.Nodes.Count > 0))
                {
                    ret += GetValExportCSV(n.Nodes, sw, iSeparator, iLineend);
                }
                if (n.Tag != null)
                {
                    CBitsIdTag Tag = (CBitsIdTag)n.Tag;
                    // Container nodes (Bit -1) are not written. Top-level bit nodes such as 13 and
                    // 19 are.
                    if (Tag.Bit >= 0)
                    {
                        string TMP = "0";
                        if (n.Checked)
                        {
                            TMP = "1";
                        }
                        // A node whose text has nothing before the first '-' has no code and is
                        // skipped without being counted.
                        string OptStr = n.Text.Split('-')[0].Replace(" ", "");
                        if (OptStr.Length > 0)
                        {
                            // Line format is "OP" + code + separator + 0/1 + line end, e.g.
                            // "OP17.4.2;1" followed by iLineend when ';' is the separator.
                            sw.Write("OP" + n.Text.Split('-')[0].Replace(" ", "") + iSeparator + TMP + iLineend);
                            ret++;
                        }
                    }
                }
            }
            return ret;
        }

        #endregion
        #region Component

        /// <summary>
        /// Disposes the components container when called from Dispose(), then the base control,
        /// which also disposes child controls such as the tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tree with checkboxes, fills the control with it and hooks AfterCheck, which
        /// carries the dependency and read-only handling. The constructor calls this before any
        /// node is added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            triStateTreeView1 = new TriStateTreeView();
            this.SuspendLayout();
            triStateTreeView1.Name = "triStateTreeView1";
            triStateTreeView1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f, System.Drawing.FontStyle.Regular);
            triStateTreeView1.BackColor = this.BackColor;
            triStateTreeView1.CheckBoxes = true;
            triStateTreeView1.Dock = DockStyle.Fill;
            triStateTreeView1.AfterCheck += new TreeViewEventHandler(triStateTreeView1_AfterCheck);
            this.Controls.Add(triStateTreeView1);
            this.Name = "Select";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
