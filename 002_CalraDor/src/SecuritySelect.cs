/*
 * Shows a tree of checkbox options in which each node is tagged with a group number and a bit
 * index, so the tree mirrors 64-bit option masks for groups 0, 20, 21 and 22. The constructor
 * builds only the group 0 nodes; setting CompatibilityView to false adds the nodes for groups
 * 20–22, and setting it back to true removes them. SetVal writes a mask into the check boxes,
 * GetValExportCSV writes the check boxes out as "OP<code>" lines, and GetAllData pulls masks
 * through Direct.Common.State.GetEBData. When Direct.Config.NewEcatNVRAM is set, user clicks are
 * undone and the tree is reloaded from GetAllData; otherwise checking a node applies prerequisite
 * rules among its siblings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using AlnoTo;

namespace CalraDor
{
    public class SecuritySelect : UserControl
    {
        /// <summary>
        /// Tag stored on each tree node. Group and Bit name one bit of one group mask, and a Bit of
        /// -1 marks a header node that SetVal and the export skip. DependGr and DependB name a
        /// prerequisite bit, with -1 meaning none. Imported is set false by every constructor and
        /// by SetVal when asked.
        /// </summary>
        private class CBitsIdTag
        {
            public bool Imported = false;
            public int Group = -1;
            public int Bit = -1;
            public int DependGr = -1;
            public int DependB = -1;

            public CBitsIdTag(int iGroup)
            {
                Init(iGroup, -1, -1, -1);
            }

            public CBitsIdTag(int iGroup, int iBit)
            {
                Init(iGroup, iBit, -1, -1);
            }

            /// <summary>
            /// Prerequisite in the same group: for example (20, 13, 12) makes bit 13 of group 20
            /// depend on bit 12 of group 20.
            /// </summary>
            public CBitsIdTag(int iGroup, int iBit, int iDepBit)
            {
                Init(iGroup, iBit, iGroup, iDepBit);
            }

            /// <summary>
            /// Prerequisite that may sit in another group, e.g. (22, 17, 20, 35) is bit 17 of group
            /// 22 depending on bit 35 of group 20.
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
        /// True while only the group 0 nodes are in the tree. InitExtendedNodes sets it false and
        /// the CompatibilityView setter sets it back to true after removing them.
        /// </summary>
        private bool OldVer;

        /// <summary>
        /// Non-null while the dependency handling runs. Checking siblings from inside the handler
        /// raises AfterCheck again, and this makes those nested calls return at once, so rules
        /// cascade only one level.
        /// </summary>
        private TreeViewEventArgs LastAfterChechkArg = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView triStateTreeView1;

        /// <summary>
        /// Starts in compatibility mode with just the General nodes; the extended groups appear
        /// only after CompatibilityView is set to false.
        /// </summary>
        public SecuritySelect()
        {
            InitializeComponent();

            InitBasicNodes();
            OldVer = true;
        }

        /// <summary>
        /// Runs after any check change, whether from the user or from code such as SetVal.
        /// </summary>
        private void triStateTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (Direct.Config.NewEcatNVRAM)
            {
                // Setting Checked from code raises AfterCheck with TreeViewAction.Unknown. So the
                // toggle below re-enters this handler, that nested call is ignored, and only real
                // clicks or key presses are undone and followed by a reload of the device masks.
                if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
                {
                    e.Node.Checked = !e.Node.Checked;

                    GetAllData();
                }
            }
            else
            {
                CheckBox cb = new CheckBox();
                cb.CheckState = CheckState.Indeterminate;

                // Nested calls made by the sibling updates below stop here.
                if (LastAfterChechkArg != null) return;
                try
                {
                    LastAfterChechkArg = e;

                    if (e.Node != null && e.Node.Tag != null)
                    {
                        CBitsIdTag ctag = ((CBitsIdTag)e.Node.Tag);
                        // Only bit nodes that have a parent take part. Top-level leaves such as
                        // "Block search" and header nodes (Bit -1) are ignored.
                        if (ctag.Bit >= 0 && e.Node.Parent != null && e.Node.Parent.Nodes != null)
                        {
                            // A node with a prerequisite pulls it in. When "17.4.2" (20, 13,
                            // depending on 12) is checked, the sibling tagged (20, 12), "Macro
                            // programming", is checked too. Only nodes under the same parent are
                            // searched.
                            if (ctag.DependB >= 0)
                            {
                                foreach (TreeNode nd in e.Node.Parent.Nodes)
                                {
                                    if (nd.Tag != null)
                                    {
                                        CBitsIdTag dtag = ((CBitsIdTag)nd.Tag);
                                        if (dtag.Group == ctag.DependGr && dtag.Bit == ctag.DependB && e.Node.Checked)
                                        {
                                            nd.Checked = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A node without a prerequisite of its own releases its
                                // dependents. Unchecking (20, 12) unchecks every sibling whose
                                // DependGr is 20 and DependB is 12. Unchecking a node that itself
                                // has a prerequisite does not reach this branch.
                                foreach (TreeNode nd in e.Node.Parent.Nodes)
                                {
                                    if (nd.Tag != null)
                                    {
                                        CBitsIdTag dtag = ((CBitsIdTag)nd.Tag);
                                        if (dtag.DependGr == ctag.Group && dtag.DependB == ctag.Bit && !e.Node.Checked)
                                        {
                                            nd.Checked = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
                // Reached after success or after a swallowed exception, such as a Tag of another
                // type failing the cast, so the guard is always released.
                LastAfterChechkArg = null;
            }
        }

        /// <summary>
        /// Re-entry guard for GetAllData, set while the tree is being refreshed.
        /// </summary>
        private bool GetDataRun = false;
        /// <summary>
        /// Reads the masks for groups 0, 20, 21 and 22 in turn and applies each one whose read
        /// returns 0. A group whose read returns anything else keeps its current check boxes.
        /// Outside NewEcatNVRAM mode it does nothing.
        /// </summary>
        public void GetAllData()
        {
            if (GetDataRun) return;
            if (Direct.Config.NewEcatNVRAM)
            {
                GetDataRun = true;
                {
                    // Reused for all four reads. It is only passed to SetVal right after a call
                    // that returned 0.
                    ulong ubits = 0;
                    if (Direct.Common.State.GetEBData(ref ubits, 0) == 0)
                        SetVal(ubits, 0);
                    if (Direct.Common.State.GetEBData(ref ubits, 20) == 0)
                        SetVal(ubits, 20);
                    if (Direct.Common.State.GetEBData(ref ubits, 21) == 0)
                        SetVal(ubits, 21);
                    if (Direct.Common.State.GetEBData(ref ubits, 22) == 0)
                        SetVal(ubits, 22);
                }

                GetDataRun = false;
            }
        }

        /// <summary>
        /// True shows only the General options. Setting false adds the extended groups and loads
        /// their bits; setting true removes them again. Setting the current value again does
        /// nothing because of the OldVer checks.
        /// </summary>
        public bool CompatibilityView
        {
            get { return OldVer; }
            set 
            {
                if (value)
                {
                    if (!OldVer)
                    {
                        RemoveNewGroup(triStateTreeView1.Nodes);
                        OldVer = true;
                    }
                }
                else
                {
                    // InitExtendedNodes clears OldVer itself, so a second false does not add the
                    // nodes twice.
                    if (OldVer)
                    {
                        InitExtendedNodes();
                        GetAllData();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every node whose tag group is 20 or more, together with its children, at any
        /// depth. Nodes with null tags and group 0 nodes stay.
        /// </summary>
        void RemoveNewGroup(TreeNodeCollection iNodes)
        {
            // Walking from the last index down keeps Remove from shifting nodes that have not been
            // visited yet.
            for (int i = iNodes.Count - 1; i >= 0; i--)
            {
                TreeNode nd = iNodes[i];
                if (nd.Nodes != null && nd.Nodes.Count > 0)
                {
                    // Children are handled before the node itself; a group 20+ header is then
                    // removed along with whatever is left beneath it.
                    RemoveNewGroup(nd.Nodes);
                }

                if (nd.Tag != null && ((CBitsIdTag)nd.Tag).Group >= 20)
                {
                    nd.Remove();
                }
            }
        }

        TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, string iDispText, object iTag)
        {
            return AddOpNode(iNodes, iId0, -1, -1, iDispText, iTag);
        }

        TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, int iId1, string iDispText, object iTag)
        {
            return AddOpNode(iNodes, iId0, iId1, -1, iDispText, iTag);
        }

        /// <summary>
        /// Prefixes the display text with the numeric code from GenerateOpCode. The export later
        /// reads that prefix back by splitting the text at the first '-'.
        /// </summary>
        TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, int iId1, int iId2, string iDispText, object iTag)
        {
            TreeNode nd = iNodes.Add(GenerateOpCode(iId0, iId1, iId2) + iDispText);
            nd.Tag = iTag;
            return nd;
        }

        /// <summary>
        /// Joins the non-negative levels with dots and appends " - ": (17, 4, 2) gives "17.4.2 - ",
        /// (10, -1, -1) gives "10 - ", and (-1, -1, -1) gives just " - ".
        /// </summary>
        string GenerateOpCode(int iLevel0, int iLevel1, int iLevel2)
        {
            string sret = ""; 

            if (iLevel0 >= 0)
                sret += iLevel0.ToString();

            if (iLevel1 >= 0)
                sret += "." + iLevel1.ToString();

            if (iLevel2 >= 0)
                sret += "." + iLevel2.ToString();

            return sret + " - ";
        }

        /// <summary>
        /// Builds the group 0 tree: a "10 - General" header (Bit -1) with bits 0–5, 9 and 11 under
        /// codes 10.x.
        /// </summary>
        void InitBasicNodes()
        {
            TreeNode ndGen = AddOpNode(triStateTreeView1.Nodes, 10, "General", new CBitsIdTag(0));
            AddOpNode(ndGen.Nodes, 10, 1, ResourceMain.Security_OP03_Measure, new CBitsIdTag(0, 0));
            // With level -1 the text becomes " - x.x - ..." and has an empty code, so this node is
            // set by SetVal but never written by GetValExportCSV.
            AddOpNode(ndGen.Nodes, -1, "x.x - " + ResourceMain.Security_OP04_HSHP, new CBitsIdTag(0, 1));
            AddOpNode(ndGen.Nodes, 10, 2, ResourceMain.Security_OP05_5DMach, new CBitsIdTag(0, 2));
            AddOpNode(ndGen.Nodes, 10, 3, "vectorCAM VELRETOR202", new CBitsIdTag(0, 3));
            AddOpNode(ndGen.Nodes, 10, 4, "myVELRETOR for milling machine", new CBitsIdTag(0, 4));
            AddOpNode(ndGen.Nodes, 10, 5, "myVELRETOR for lathe", new CBitsIdTag(0, 5));
            AddOpNode(ndGen.Nodes, 10, 9, "CANOpen over EtherCAT", new CBitsIdTag(0, 9));
            AddOpNode(ndGen.Nodes, 10, 11, "Solid Graphics (VELRETOR202)", new CBitsIdTag(0, 11));
        }

        /// <summary>
        /// Adds the top-level categories 11 to 20 for groups 20, 21 and 22, then clears OldVer.
        /// Headers carry only a group (Bit -1), and one category may hold bits from several groups,
        /// as "Axes" holds groups 20 and 22. Nodes built with a third or fourth tag value declare a
        /// prerequisite for the AfterCheck rules.
        /// </summary>
        void InitExtendedNodes()
        {
            TreeNode nd = null;
            TreeNode ndAxis = AddOpNode(triStateTreeView1.Nodes, 11, "Axes", new CBitsIdTag(20));
            AddOpNode(ndAxis.Nodes, 11, 1, "Multi character axis name (max 3)", new CBitsIdTag(20, 1));
            AddOpNode(ndAxis.Nodes, 11, 2, "Increment system extension (IS-C...IS-E)", new CBitsIdTag(20, 0));
            AddOpNode(ndAxis.Nodes, 11, 4, "Indexing rotary table", new CBitsIdTag(22, 10));
            AddOpNode(ndAxis.Nodes, 11, 5, "Dual machining", new CBitsIdTag(22, 11));
            AddOpNode(ndAxis.Nodes, 11, 6, "Param stroke limit", new CBitsIdTag(20, 63));
            AddOpNode(ndAxis.Nodes, 11, 7, "Axis change", new CBitsIdTag(22, 12));
            AddOpNode(ndAxis.Nodes, 11, 8, "Axis recomposition", new CBitsIdTag(22, 13));
            // Header tagged with group 22, so RemoveNewGroup drops it together with its
            // compensation children.
            nd = AddOpNode(ndAxis.Nodes, 11, 10, "Compensations", new CBitsIdTag(22));
            AddOpNode(nd.Nodes, 11, 10, 1, "Backlash acceleration", new CBitsIdTag(22, 0));
            AddOpNode(nd.Nodes, 11, 10, 2, "Friction compensation", new CBitsIdTag(22, 1));
            AddOpNode(nd.Nodes, 11, 10, 3, "Pitch compensation", new CBitsIdTag(22, 2));
            AddOpNode(nd.Nodes, 11, 10, 4, "Cyclic pitch compensation", new CBitsIdTag(22, 3));
            AddOpNode(nd.Nodes, 11, 10, 5, "Gradient pitch compensation", new CBitsIdTag(22, 4));
            AddOpNode(nd.Nodes, 11, 10, 6, "Straightness compensation", new CBitsIdTag(22, 5));
            AddOpNode(nd.Nodes, 11, 10, 7, "Straightness (multi cells) compensation", new CBitsIdTag(22, 6));
            AddOpNode(nd.Nodes, 11, 10, 8, "Three dimension compensation", new CBitsIdTag(22, 7));
            AddOpNode(nd.Nodes, 11, 10, 9, "Compensation cells extension (20000 cells)", new CBitsIdTag(22, 8));
            nd = null;

            ndAxis = null;
            TreeNode ndSpindles = AddOpNode(triStateTreeView1.Nodes, 12, "Spindles", new CBitsIdTag(20));
            AddOpNode(ndSpindles.Nodes, 12, 1, "Multi character spindle name (max 3)", new CBitsIdTag(20, 2));
            AddOpNode(ndSpindles.Nodes, 12, 2, "Spindle positioning", new CBitsIdTag(20, 3));
            AddOpNode(ndSpindles.Nodes, 12, 4, "Spindles position synchron", new CBitsIdTag(22, 15));
            AddOpNode(ndSpindles.Nodes, 12, 5, "Spindles position synchron offset", new CBitsIdTag(22, 16));
            ndSpindles = null;

            // Top-level leaf that carries a bit itself, so it is set and exported but has no
            // siblings for the dependency rules.
            ndSpindles = AddOpNode(triStateTreeView1.Nodes, 13, "Channel synch. M codes extend (100pcs.)", new CBitsIdTag(20, 6));
            ndSpindles = null;

            TreeNode ndOffsets = AddOpNode(triStateTreeView1.Nodes, 15, "Offsets", new CBitsIdTag(20));
            AddOpNode(ndOffsets.Nodes, 15, 1, "Work offst extend (G54.1 Pn 100 pcs.)", new CBitsIdTag(20, 4));
            AddOpNode(ndOffsets.Nodes, 15, 2, "Basic rotation", new CBitsIdTag(20, 5));
            AddOpNode(ndOffsets.Nodes, 15, 3, "Tool compensation extend (1000pcs.)", new CBitsIdTag(20, 7));
            AddOpNode(ndOffsets.Nodes, 15, 4, "Turning: Second tool comp. table", new CBitsIdTag(21, 19));
            ndOffsets = null;

            TreeNode ndToolMan = AddOpNode(triStateTreeView1.Nodes, 16, "Tool management", new CBitsIdTag(20));
            AddOpNode(ndToolMan.Nodes, 16, 1, "T code extension to 8 digits", new CBitsIdTag(20, 8));
            AddOpNode(ndToolMan.Nodes, 16, 2, "Tool life management", new CBitsIdTag(20, 9));
            AddOpNode(ndToolMan.Nodes, 16, 3, "Tool management user columns (20pcs.)", new CBitsIdTag(20, 10));
            ndToolMan = null;

            TreeNode ndProg = AddOpNode(triStateTreeView1.Nodes, 17, "Programming", new CBitsIdTag(20));
            AddOpNode(ndProg.Nodes, 17, 1, "ReferencePos (G28, G30 P1)", new CBitsIdTag(20, 36));
            AddOpNode(ndProg.Nodes, 17, 2, "ReferencePos (G30 P2, P3, P4)", new CBitsIdTag(20, 37));
            AddOpNode(ndProg.Nodes, 17, 3, "Skip (G31)", new CBitsIdTag(20, 35));
            // Every macro entry after "Macro programming" names bit 12 of group 20 as its
            // prerequisite, so in the non-NVRAM mode checking any of them also checks bit 12.
            nd = AddOpNode(ndProg.Nodes, 17, 4, "Macro", new CBitsIdTag(20));
            AddOpNode(nd.Nodes, 17, 4, 1, "Macro programming", new CBitsIdTag(20, 12));
            AddOpNode(nd.Nodes, 17, 4, 2, "Macro varibale extend (#200-#499)", new CBitsIdTag(20, 13, 12));
            AddOpNode(nd.Nodes, 17, 4, 3, "Macro varibale extend NV (#600-#999)", new CBitsIdTag(20, 62, 12));
            AddOpNode(nd.Nodes, 17, 4, 4, "Symbolic System Macro numbers", new CBitsIdTag(20, 14, 12));
            AddOpNode(nd.Nodes, 17, 4, 5, "Macrocall simple (G65)", new CBitsIdTag(20, 15, 12));
            AddOpNode(nd.Nodes, 17, 4, 6, "Macrocall after move (G66)", new CBitsIdTag(20, 16, 12));
            AddOpNode(nd.Nodes, 17, 4, 7, "Macrocall each block (G66.1)", new CBitsIdTag(20, 17, 12));
            AddOpNode(nd.Nodes, 17, 4, 8, "Macrocall G code", new CBitsIdTag(20, 18, 12));
            AddOpNode(nd.Nodes, 17, 4, 9, "Macrocall M code", new CBitsIdTag(20, 19, 12));
            AddOpNode(nd.Nodes, 17, 4, 10, "Macrocall S,T,mix code", new CBitsIdTag(20, 20, 12));
            AddOpNode(nd.Nodes, 17, 4, 11, "Macrocall filename based (M98 <filename>)", new CBitsIdTag(20, 56, 12));
            AddOpNode(nd.Nodes, 17, 4, 12, "Interrupt macro execute", new CBitsIdTag(20, 21, 12));
            nd = null;
            nd = AddOpNode(ndProg.Nodes, 17, 5, "HSHP", new CBitsIdTag(20));
            AddOpNode(nd.Nodes, 17, 5, 1, "HSHP G5.1 Q1", new CBitsIdTag(20, 38));
            AddOpNode(nd.Nodes, 17, 5, 2, "HSHP G5.1 Q2", new CBitsIdTag(20, 39, 38));
            AddOpNode(nd.Nodes, 17, 5, 3, "HSHP FeedForward", new CBitsIdTag(20, 40));
            nd = null;
            nd = AddOpNode(ndProg.Nodes, 17, 6, "5D Machining", new CBitsIdTag(20));
            AddOpNode(nd.Nodes, 17, 6, 1, "Dynamic work offset (G54.2)", new CBitsIdTag(20, 57));
            AddOpNode(nd.Nodes, 17, 6, 2, "Tool length Comp. Tool Axis Dir (G43.1)", new CBitsIdTag(20, 58));
            AddOpNode(nd.Nodes, 17, 6, 3, "3D Coordinate Conversion Mode (G68.1)", new CBitsIdTag(20, 59));
            AddOpNode(nd.Nodes, 17, 6, 4, "Tilted work plane indexing (G68.2)", new CBitsIdTag(20, 60));
            nd = null;
            nd = AddOpNode(ndProg.Nodes, 17, 7, "Feed control", new CBitsIdTag(20));
            AddOpNode(nd.Nodes, 17, 7, 1, "Feed handle forward", new CBitsIdTag(20, 22));
            AddOpNode(nd.Nodes, 17, 7, 2, "Feed handle reserve (multi block)", new CBitsIdTag(20, 23, 22));
            AddOpNode(nd.Nodes, 17, 7, 3, "Rapid overlap (ROL)", new CBitsIdTag(20, 11));
            AddOpNode(nd.Nodes, 17, 7, 4, "Optimum Torque Acc (JRK)", new CBitsIdTag(20, 61));
            nd = null;
            AddOpNode(ndProg.Nodes, 17, 8, "Handle modify path", new CBitsIdTag(20, 27));
            AddOpNode(ndProg.Nodes, 17, 9, "Feed modify on the fly", new CBitsIdTag(20, 25));
            AddOpNode(ndProg.Nodes, 17, 10, "Spindle speed modify on the fly", new CBitsIdTag(20, 26));
            AddOpNode(ndProg.Nodes, 17, 11, "Conditional block skip (/2-/8)", new CBitsIdTag(20, 24));
            nd = null;
            nd = AddOpNode(ndProg.Nodes, 17, 12, "Geometric transformations", new CBitsIdTag(20));
            AddOpNode(nd.Nodes, 17, 12, 1, "Coordinate system rotate (G68)", new CBitsIdTag(20, 47));
            AddOpNode(nd.Nodes, 17, 12, 2, "Scaling (G51)", new CBitsIdTag(20, 48));
            AddOpNode(nd.Nodes, 17, 12, 3, "Mirroring (G51.1)", new CBitsIdTag(20, 49));
            nd = null;
            AddOpNode(ndProg.Nodes, 17, 13, "Diameter programming switch (G10.9)", new CBitsIdTag(20, 41));
            AddOpNode(ndProg.Nodes, 17, 14, "Multi helical circle (G2, G3)", new CBitsIdTag(20, 32));
            AddOpNode(ndProg.Nodes, 17, 15, "Cylindrical interpolation (G7.1)", new CBitsIdTag(20, 33));
            AddOpNode(ndProg.Nodes, 17, 16, "Polarcoordinate interpolation (G12.1)", new CBitsIdTag(20, 34));
            AddOpNode(ndProg.Nodes, 17, 17, "Polarcoordinate input (G16)", new CBitsIdTag(20, 42));
            AddOpNode(ndProg.Nodes, 17, 18, "RigidTappingDeep (G84.2, G84.3 Q)", new CBitsIdTag(21, 0));
            nd = null;
            nd = AddOpNode(ndProg.Nodes, 17, 19, "Turning cycles for Milling", new CBitsIdTag(21));
            AddOpNode(nd.Nodes, 17, 19, 1, "SurfaceTurning (G77)", new CBitsIdTag(21, 1));
            AddOpNode(nd.Nodes, 17, 19, 2, "EndTurning (G79)", new CBitsIdTag(21, 2));
            AddOpNode(nd.Nodes, 17, 19, 3, "Threading (G78)", new CBitsIdTag(21, 3));
            AddOpNode(nd.Nodes, 17, 19, 4, "SurfaceRough (G71)", new CBitsIdTag(21, 4));
            AddOpNode(nd.Nodes, 17, 19, 5, "EndRoughCutting (G72)", new CBitsIdTag(21, 5));
            AddOpNode(nd.Nodes, 17, 19, 6, "PattrnRepeating (G73)", new CBitsIdTag(21, 6));
            AddOpNode(nd.Nodes, 17, 19, 7, "Finishing (G70)", new CBitsIdTag(21, 7));
            AddOpNode(nd.Nodes, 17, 19, 8, "MultipleThreading (G76)", new CBitsIdTag(21, 8));
            AddOpNode(nd.Nodes, 17, 19, 9, "EndCuttingOff (G74)", new CBitsIdTag(21, 9));
            AddOpNode(nd.Nodes, 17, 19, 10, "SurfaceCutOff (G75)", new CBitsIdTag(21, 10));
            nd = null;

            nd = AddOpNode(ndProg.Nodes, 17, 20, "Drilling cycles for Turning", new CBitsIdTag(21));
            AddOpNode(nd.Nodes, 17, 20, 1, "Peck Drilling cycle (G83)", new CBitsIdTag(21, 16));
            AddOpNode(nd.Nodes, 17, 20, 2, "High Speed peck drilling (G83.1)", new CBitsIdTag(21, 11));
            AddOpNode(nd.Nodes, 17, 20, 3, "Tapping cycle (G84)", new CBitsIdTag(21, 17));
            AddOpNode(nd.Nodes, 17, 20, 4, "High Speed tapping cycle left (G84.1)", new CBitsIdTag(21, 12));
            AddOpNode(nd.Nodes, 17, 20, 5, "Boring cycle (G86.1)", new CBitsIdTag(21, 13));
            AddOpNode(nd.Nodes, 17, 20, 6, "Drilling cycle (G81)", new CBitsIdTag(21, 14));
            AddOpNode(nd.Nodes, 17, 20, 7, "Drilling cycle with wait (G82)", new CBitsIdTag(21, 15));
            AddOpNode(nd.Nodes, 17, 20, 8, "Rigid Tapping cycle (G84.2, G84.3)", new CBitsIdTag(21, 18));
            AddOpNode(nd.Nodes, 17, 20, 9, "Boring cycle (G85)", new CBitsIdTag(21, 20));
            AddOpNode(nd.Nodes, 17, 20, 10, "Boring cycle rapid out (G86)", new CBitsIdTag(21, 21));
            AddOpNode(nd.Nodes, 17, 20, 11, "Back Boring cycle (G87)", new CBitsIdTag(21, 22));
            AddOpNode(nd.Nodes, 17, 20, 12, "Boring cycle (G88)", new CBitsIdTag(21, 23));
            AddOpNode(nd.Nodes, 17, 20, 13, "Boring cycle (G89)", new CBitsIdTag(21, 24));
            nd = null;

            nd = AddOpNode(ndProg.Nodes, 17, 21, "G10 data write", new CBitsIdTag(20));
            AddOpNode(nd.Nodes, 17, 21, 1, "Workoffset write (G10 L2 - G54-G59)", new CBitsIdTag(20, 43));
            AddOpNode(nd.Nodes, 17, 21, 2, "WorkoffsetExt. write (G10 L20 - G54.1 Pn)", new CBitsIdTag(20, 44, 32));
            AddOpNode(nd.Nodes, 17, 21, 3, "Toolcompensation write", new CBitsIdTag(20, 45));
            AddOpNode(nd.Nodes, 17, 21, 4, "Tooltable (G10 L75, L76)", new CBitsIdTag(20, 46));
            nd = null;

            nd = AddOpNode(ndProg.Nodes, 17, 22, "Electronic Gearbox (G81.8, G80.8)", new CBitsIdTag(20, 54));
            nd = AddOpNode(ndProg.Nodes, 17, 23, "Polygon turning (G51.2, G50.2)", new CBitsIdTag(20, 55));
            nd = AddOpNode(ndProg.Nodes, 17, 24, "Prog. stroke check (G22, G23)", new CBitsIdTag(20, 52));
            nd = AddOpNode(ndProg.Nodes, 17, 25, "Check before move", new CBitsIdTag(20, 53));
            nd = AddOpNode(ndProg.Nodes, 17, 26, "Interference check ext. (8 block)", new CBitsIdTag(20, 50));
            nd = AddOpNode(ndProg.Nodes, 17, 27, "Intersection calc.", new CBitsIdTag(20, 51));
            ndProg = null;

            TreeNode ndInt = AddOpNode(triStateTreeView1.Nodes, 18, "Interrupt control", new CBitsIdTag(20));
            AddOpNode(ndInt.Nodes, 18, 1, "Block restart", new CBitsIdTag(20, 28));
            AddOpNode(ndInt.Nodes, 18, 2, "Block end", new CBitsIdTag(20, 29));
            AddOpNode(ndInt.Nodes, 18, 3, "Thread cut interrupt", new CBitsIdTag(20, 30));
            ndInt = null;

            AddOpNode(triStateTreeView1.Nodes, 19, "Block search", new CBitsIdTag(20, 31));

            TreeNode ndAutoMeas = AddOpNode(triStateTreeView1.Nodes, 20, "Auto measurement", new CBitsIdTag(20));
            // Cross-group tags: bits 17 and 18 of group 22 each name bit 35 of group 20 as
            // prerequisite, which AfterCheck looks for among this node's siblings.
            AddOpNode(ndAutoMeas.Nodes, 20, 1, "Automatic workoffset measure", new CBitsIdTag(22, 17, 20, 35));
            AddOpNode(ndAutoMeas.Nodes, 20, 2, "Automatic tool measure", new CBitsIdTag(22, 18, 20, 35));
            ndAutoMeas = null;

            OldVer = false;
        }

        /// <summary>
        /// Applies a mask to one group without touching the Imported marks.
        /// </summary>
        public void SetVal(ulong iVal, int iGr)
        {
            SetVal(iVal, iGr, false);
        }

        public void SetVal(ulong iVal, int iGr, Boolean iClearImportedMark)
        {
            SetVal(triStateTreeView1.Nodes, iVal, iGr, iClearImportedMark);
        }

        /// <summary>
        /// Depth-first over the whole tree. Each node of group iGr with a bit index is checked
        /// exactly when that bit is set, and nodes of other groups keep their state. For example,
        /// iVal 0x1000 with iGr 20 checks the bit 12 node ("Macro programming") and unchecks every
        /// other bit node of group 20.
        /// </summary>
        private void SetVal(TreeNodeCollection iNodes, ulong iVal, int iGr, Boolean iClearImportedMark)
        {
            foreach (TreeNode nd in iNodes)
            {
                if (nd.Nodes != null && nd.Nodes.Count > 0)
                {
                    SetVal(nd.Nodes, iVal, iGr, iClearImportedMark);
                }

                if (nd.Tag != null)
                {
                    CBitsIdTag tag = (CBitsIdTag)nd.Tag;
                    if (tag.Group == iGr && tag.Bit >= 0)
                    {
                        // A ulong shift accepts bit indices 0 to 63, which covers the highest bit
                        // used (63). Setting Checked here raises AfterCheck, and outside NVRAM
                        // mode the dependency rules then run for these changes too.
                        nd.Checked = ((iVal & ((ulong)1 << tag.Bit)) > 0);

                        // Imported is reset only on the nodes this call updated.
                        if (iClearImportedMark)
                            ((CBitsIdTag)nd.Tag).Imported = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one line per exportable bit node and returns how many lines were written.
        /// </summary>
        public int GetValExportCSV(StreamWriter sw, Char iSeparator, String iLineend)
        {
            return GetValExportCSV(triStateTreeView1.Nodes, sw, iSeparator, iLineend);
        }

        /// <summary>
        /// Children are written before their parent and counted into the total. Header nodes are
        /// skipped even when checked.
        /// </summary>
        private int GetValExportCSV(TreeNodeCollection iNodes, StreamWriter sw, Char iSeparator, String iLineend)
        {
            int cnt = 0;
            foreach (TreeNode nd in iNodes)
            {
                if (nd.Nodes != null && nd.Nodes.Count > 0)
                {
                    cnt += GetValExportCSV(nd.Nodes, sw, iSeparator, iLineend);
                }

                if (nd.Tag != null)
                {
                    CBitsIdTag tag = (CBitsIdTag)nd.Tag;
                    if (tag.Bit >= 0)
                    {
                        String sBit = "0";
                        if (nd.Checked) sBit = "1";

                        // The code is the text before the first '-' with all spaces removed; a
                        // node whose code is empty, like the "x.x" entry, is skipped.
                        if (nd.Text.Split(new char[] { '-' })[0].Replace(" ", "").Length > 0)
                        {
                            // For example, a checked "17.4.2 - Macro..." node with separator ';'
                            // and line end "\r\n" writes "OP17.4.2;1\r\n". An unchecked node
                            // writes 0 instead.
                            sw.Write("OP" + nd.Text.Split(new char[] { '-' })[0].Replace(" ", "") + iSeparator + sBit + iLineend);
                            cnt++;
                        }
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree is a standard TreeView with CheckBoxes on, so each node is simply checked or
        /// unchecked. It fills the control, and AfterCheck is the single hook for all check
        /// changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.triStateTreeView1 = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // triStateTreeView1
            // 
            this.triStateTreeView1.Name = "triStateTreeView1";
            this.triStateTreeView1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f, System.Drawing.FontStyle.Regular);
            this.triStateTreeView1.BackColor = BackColor;
            this.triStateTreeView1.CheckBoxes = true;
            this.triStateTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.triStateTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.triStateTreeView1_AfterCheck);
            // 
            // Select
            // 
            this.Controls.Add(this.triStateTreeView1);
            this.Name = "Select";
            this.ResumeLayout(false);

        }
    }
}
