/*
 * Shows a dialog that lists the parent viewer's chain of open entries and lets the user set a
 * repeat count for each before starting a block search or goto. The constructor copies the
 * viewer's open list, appends the current position read through GetFormProperties, and shows each
 * entry as a tree node with file, row and maximum-repeat children. Selecting a node loads its
 * count into numericLevel, and every change to that value rewrites both the node text and the
 * matching subList entry. Pressing OK sends every entry in order to the viewer between two state
 * calls, posts a summary line and closes the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace CalraDor {
public class VELRETORSeekForm : TouchRealForm
{
    /// <summary>
    /// Index of the top-level node, and of the subList entry, that numericLevel currently edits.
    /// </summary>
    private int          selectIndex = 0;
    private int          iSizeWidth = 0;
    private int          iSizeHeight = 0;
    private ViewerWnd    parent;
    /// <summary>
    /// Kept parallel to the tree: entry i belongs to top-level node i.
    /// </summary>
    private List<OpenList> subList; 
    /// <summary>
    /// Text placed between a node's index and its repeat count. AfterSelect parses the count from
    /// just after it, so the node text format must stay in step with that parsing.
    /// </summary>
    private string       strLevel = " Level: L";

    public override Font Font
    {
        get
        {
            return base.Font;
        }
        set
        {
            base.Font = value;
            // numericLevel is null until InitializeComponent has created it, so the layout step
            // runs only for Font assignments made after that.
            if (numericLevel != null)
            {
                numericLevel.Top = 1;
                labelText.Top    = numericLevel.Top;
                labelText.Height = numericLevel.Height;
                // The panel height is the button height plus the numericLevel height plus 3
                // pixels.
                panelSearch.Height = buttonOk.Height + numericLevel.Height + 3;
            }
        }
    }
    protected override void OnClosed(EventArgs e)
    {
        // Closing brings back the parent form and then the parent panel, skipping either one if it
        // is missing or disposed.
        if ((this.skeyAllMenu.ParentForm != null) && (!this.skeyAllMenu.ParentForm.DisposedForm))
        {    // Active (parent) subform
            this.skeyAllMenu.ParentForm.ShowWindow();
        }
        if ((this.skeyAllMenu.ParentPanel != null) && (!this.skeyAllMenu.ParentPanel.DisposedForm))
        {
            this.skeyAllMenu.ParentPanel.ShowWindow();
        }

        if (subList != null) subList.Clear();
        subList = null;

        base.OnClosed(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            // Escape closes the dialog without sending anything to the viewer.
            this.Close();
            return;
        }
        if (this.softkeyForm != null)
            this.softkeyForm.OnKeyDown(this, e);
        base.OnKeyDown(e);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        if (this.softkeyForm != null)
            this.softkeyForm.OnKeyUp(this, e);
        base.OnKeyUp(e);
    }
    protected override void OnActivated(EventArgs e)
    {
        if (!this.DisposedForm)
        {
            if (this.skeyAllMenu.ParentForm != null)
            {
                if (this.softkeyForm == null)
                    this.softkeyForm = this.skeyAllMenu.ParentForm.softkeyForm;
                if (this.skeyAllMenu.ParentMenu == null)
                    this.skeyAllMenu.ParentMenu = this.skeyAllMenu.ParentForm.skeyAllMenu.ActiveMenu;
            }
            else if (this.skeyAllMenu.ParentPanel != null)
            {
                this.softkeyForm = this.skeyAllMenu.ParentPanel.softkeyForm;
                if (this.skeyAllMenu.ParentMenu == null)
                    this.skeyAllMenu.ParentMenu  = this.skeyAllMenu.ParentPanel.skeyAllMenu.ActiveMenu;
            }
            // The softkey bar is shared with the parent, so this form's menu is placed on it again
            // each time the form becomes active.
            if (this.softkeyForm != null)
                this.softkeyForm.softkey.Menu = this.skeyAllMenu;
        }
        base.OnActivated(e);
    }

    protected override void OnLoad(EventArgs e)
    {
        if (this.skeyAllMenu.ParentForm != null)
        {
            if (this.softkeyForm == null)
                this.softkeyForm = this.skeyAllMenu.ParentForm.softkeyForm;
            if (this.skeyAllMenu.ParentMenu == null)
                this.skeyAllMenu.ParentMenu = this.skeyAllMenu.ParentForm.skeyAllMenu.ActiveMenu;
        }
        else if (this.skeyAllMenu.ParentPanel != null)
        {
            if (this.softkeyForm == null)
                this.softkeyForm = this.skeyAllMenu.ParentPanel.softkeyForm;
            if (this.skeyAllMenu.ParentMenu == null)
                this.skeyAllMenu.ParentMenu  = this.skeyAllMenu.ParentPanel.skeyAllMenu.ActiveMenu;
        }
        if (this.softkeyForm != null)
            this.softkeyForm.softkey.Menu = this.skeyAllMenu;
        // Focus starts on the tree so Space and Shift+Space immediately change the level.
        treeViewLevels.Focus();
        base.OnLoad(e);
    }

    private void treeViewLevels_KeyUp(object sender, KeyEventArgs e)
    {
        OnKeyUp(e);
    }
    private void treeViewLevels_KeyDown(object sender, KeyEventArgs e)
    {
        // Space raises the count and Shift+Space lowers it, within the control's bounds. Each
        // change fires numericLevel_ValueChanged. The key is then forwarded, so Escape still
        // closes the form.
        if (e.KeyCode == Keys.Space)
        {
            if (e.Shift)
            {
                if (numericLevel.Value > numericLevel.Minimum)
                    numericLevel.Value -= numericLevel.Increment;
            }
            else
            {
                if (numericLevel.Value < numericLevel.Maximum)
                    numericLevel.Value += numericLevel.Increment;
            }
        }
        OnKeyDown(e);
    }

    private void treeViewLevels_GotFocus(object sender, EventArgs e)
    {
        if (treeViewLevels.SelectedNode != null)
        {
            treeViewLevels.SelectedNode.ForeColor = treeViewLevels.ForeColor;
            treeViewLevels.SelectedNode.BackColor = treeViewLevels.BackColor;
        }
    }

    private void treeViewLevels_LostFocus(object sender, EventArgs e)
    {
        if (treeViewLevels.SelectedNode != null)
        {
            // A selected node is drawn in inactive colours while the tree lacks focus, so the
            // selection stays visible. GotFocus restores the tree's own colours.
            treeViewLevels.SelectedNode.BackColor = VELRETORColors.InActiveCaptionColor;
            treeViewLevels.SelectedNode.ForeColor = VELRETORColors.InActiveTextColor;
        }
    }

    private void treeViewLevels_AfterSelect(object sender, TreeViewEventArgs e)
    {
        int  index = 0;
        bool flag  = false;
        // Finds the top-level index whether a top node or one of its children is selected. For
        // example, selecting the row child of node 2 stops the loop with index 2.
        for (index = 0; index < treeViewLevels.Nodes.Count; index++)
        {
            if (treeViewLevels.Nodes[index] == treeViewLevels.SelectedNode) 
                break;
            for (int i = 0; i < treeViewLevels.Nodes[index].Nodes.Count; i++)
            {
                if (treeViewLevels.Nodes[index].Nodes[i] == treeViewLevels.SelectedNode)
                {
                    flag = true;
                    break;
                }
            }
            if (flag) break;
        }
        selectIndex = index;
        
        // Maximum is set before Value so that the value read below is not limited by the previous
        // entry's maximum.
        numericLevel.Maximum = subList[selectIndex].repeatNumber;
        string  s1 = treeViewLevels.Nodes[index].Text;
        index = s1.IndexOf(strLevel);
        if (index != -1)
        {
            // With strLevel " Level: L" and node text "2. Level: L3", everything up to the
            // separator is removed, leaving "3", so Value becomes 3.
            s1 = s1.Remove(0, index + strLevel.Length);
            numericLevel.Value = Convert.ToInt32(s1);
            return;
        }
        numericLevel.Value = 1;
        return;
    }

    private void numericLevel_KeyUp(object sender, KeyEventArgs e)
    {
        OnKeyUp(e);
    }
    private void numericLevel_KeyDown(object sender, KeyEventArgs e)
    {
        OnKeyDown(e);
    }

    private void numericLevel_ValueChanged(object sender, EventArgs e)
    {
        if (treeViewLevels.Nodes.Count > selectIndex)
        {
            // Uses the same format as the constructor so that AfterSelect can parse the count
            // back.
            treeViewLevels.Nodes[selectIndex].Text = "" + selectIndex + "." + strLevel + numericLevel.Value;
            OpenList top;
            // A new entry copies every field of the old one except repeatNumber, which takes the
            // new value, and then replaces the list element.
            top = new OpenList();

            top.fileName = subList[selectIndex].fileName;
            top.rowNumber = subList[selectIndex].rowNumber;
            top.repeatNumber = (int)numericLevel.Value;
            top.charNumber = subList[selectIndex].charNumber;
            top.charNumberCall = subList[selectIndex].charNumberCall;
            subList[selectIndex] = top;
        }
    }
    private void buttonOk_Click(object sender, EventArgs e)
    {
        // bSearchGoto is chosen in the constructor and defaults to goto.
        if (bSearchGoto)
        {
            miGoto_Command();
        }
        else
        {
            miFind_Command();
        }
    }

    private void miFind_Command()
    {
        int    retVal;
        FileInfo fInfo;
        string s1 = "BlockSearch - START search ->";

        // A return value of 1 counts as success. Any other value adds "Err " or the returned code
        // to the summary text.
        retVal = parent.SetRtProgramSearchState(-1);
        if (retVal != 1)
        {
            s1 += "Err ";
        }
        for (int i = 0; i < subList.Count; i ++)
        {
            // FileInfo.Name strips the directory, so only the bare file name is passed to the
            // viewer.
            fInfo = new FileInfo(subList[i].fileName);
            retVal = parent.SetRtProgramSearch(fInfo.Name, subList[i].charNumber, 
                subList[i].charNumberCall, subList[i].repeatNumber);
            if (retVal == 1)
            {
                s1 += " ";
            }
            else
            {
                s1 += " " + retVal;
            }
            // Rows are shown one-based. An entry with rowNumber 4, charNumber 120 and repeatNumber
            // 2 that succeeds adds " Row5(120) L2,".
            s1 += "Row" + (subList[i].rowNumber + 1) + 
                  "(" + (subList[i].charNumber) + 
                  ") L" + (subList[i].repeatNumber) + ",";
        }
        // The -1 and -2 state calls bracket the entries for search, as -3 and -4 do for goto.
        retVal = parent.SetRtProgramSearchState(-2);
        if (retVal != 1)
        {
            s1 += "Err ";
        }
        parent.SetMsgFromWnd(s1);
        this.Close();
    }

    private void miGoto_Command()
    {
        int    retVal;
        FileInfo fInfo;
        string s1 = "BlockSearch - START goto ->";

        retVal = parent.SetRtProgramSearchState(-3);
        if (retVal != 1)
        {
            s1 += "Err ";
        }
        for (int i = 0; i < subList.Count; i ++)
        {
            fInfo = new FileInfo(subList[i].fileName);
            retVal = parent.SetRtProgramSearch(fInfo.Name, subList[i].charNumber, 
                subList[i].charNumberCall, subList[i].repeatNumber);
            if (retVal == 1)
            {
                s1 += " ";
            }
            else
            {
                s1 += " " + retVal;
            }
            s1 += "Row" + (subList[i].rowNumber + 1) + 
                  "(" + (subList[i].charNumber) + 
                  ") L" + (subList[i].repeatNumber) + ",";
        }
        retVal = parent.SetRtProgramSearchState(-4);
        if (retVal != 1)
        {
            s1 += "Err ";
        }
        parent.SetMsgFromWnd(s1);
        this.Close();
    }

    private void miLinc_Command()
    {
        // Bounded like the Space key handling. Any change fires numericLevel_ValueChanged.
        if (numericLevel.Value >= numericLevel.Maximum) return;
        numericLevel.Value += numericLevel.Increment;
    }
    private void miLdec_Command()
    {
        if (numericLevel.Value <= numericLevel.Minimum) return;
        numericLevel.Value -= numericLevel.Increment;
    }

    /// <summary>
    /// Top-left corner of the area the dialog is centred over.
    /// </summary>
    private Point  pLocXY = new Point(0,0);
    private bool   bSearchGoto = true;

    public VELRETORSeekForm(ViewerWnd parentForm, int type)
    {
        InitializeComponent();
        this.SuspendLayout();
        this.CloseReally = true;
        this.EnabledTopMost = true;
        miFind.Text = ResourceMain.ViewBSearch;
        miGoto.Text = ResourceMain.ViewBGoto;
        labelText.Text = ResourceMain.ViewActRep;

        // Type 0 gives goto and type 1 gives search, and each removes the other command from the
        // menu. Any other type keeps both and leaves goto as the OK action.
        if (type == 0)   // Goto
        {
            bSearchGoto = true;
            this.Text =  ResourceMain.ViewBGoto;
            buttonOk.Text = ResourceMain.ViewBGoto;
            if (mainMenuVELRETOR.MenuItems.Contains(miFind))
                mainMenuVELRETOR.MenuItems.Remove(miFind);
        }
        if (type == 1)   // Search
        {
            bSearchGoto = false;
            this.Text =  ResourceMain.ViewBSearch;
            buttonOk.Text = ResourceMain.ViewBSearch;
            if (mainMenuVELRETOR.MenuItems.Contains(miGoto))
                mainMenuVELRETOR.MenuItems.Remove(miGoto);
        }
        // Ten items are added in InitializeComponent. Types 0 and 1 leave nine, so this runs only
        // for other types, where it removes the tenth item, miSeek9.
        if(mainMenuVELRETOR.MenuItems.Count > 9)
            mainMenuVELRETOR.MenuItems.RemoveAt(9);
        strLevel = " "+ResourceMain.ViewLevel+": L";
        this.BackColor      = Display.ColorActiveForm;
        this.ForeColor      = Display.ColorActiveText;
        labelText.BackColor = Display.ColorActiveForm;
        labelText.ForeColor = Display.ColorActiveText;
        this.buttonOk.SetColors(Display.ColorActiveBack, this.ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);

        parent = parentForm;
        if (parentForm != null)
        {    // Name of this form:  GetThisForm
            this.softkeyForm         = parentForm.softkeyForm;
        }
        // All.Menu for softkeys:
        this.skeyAllMenu.ThisForm   = this.GetThisForm;
        this.skeyAllMenu.ThisPanel  = this.GetThisPanel;
        if (parentForm != null)
        {
            this.skeyAllMenu.ParentForm  = parentForm.GetThisForm;
            this.skeyAllMenu.ParentPanel = parentForm.GetThisPanel;
        }
        else
        {
            this.skeyAllMenu.ParentForm  = null;
            this.skeyAllMenu.ParentPanel = null;
        }

        treeViewLevels.Nodes.Clear();

        if (parent != null)
        {
            this.Font   = parent.Font;
            pLocXY      = parent.Location;
            if (parent.TopLevelControl != null)
            {
                // parent.Location is relative to its container, so the top-level control's
                // position is added.
                pLocXY.X += parent.TopLevelControl.Left;
                pLocXY.Y += parent.TopLevelControl.Top;
            }
            iSizeWidth  = parent.Width;
            iSizeHeight = parent.Height;

            subList = new List<OpenList>();

            // Entries are copied field by field, so edits made here change only subList and not
            // the viewer's own list.
            List<OpenList>  subLevels = parent.GetOpenListItems;
            for (int i = 0; i < subLevels.Count; i ++)
            {
                OpenList top;
                top = new OpenList();
                top.fileName = subLevels[i].fileName;
                top.rowNumber = subLevels[i].rowNumber;
                top.repeatNumber = subLevels[i].repeatNumber;
                top.charNumber = subLevels[i].charNumber;
                top.charNumberCall = subLevels[i].charNumberCall;
                subList.Add(top);
            }
            if (subList == null)
                subList = new List<OpenList>();
            OpenList akt = new OpenList();
            // Property slots 0 to 4 hold file name, row, repeat count, character number and call
            // character number. Slots 1 to 4 go through Convert.ToInt32, so non-numeric text
            // throws here.
            akt.fileName = parent.GetFormProperties(0);
            akt.rowNumber = Convert.ToInt32(parent.GetFormProperties(1));
            akt.repeatNumber = Convert.ToInt32(parent.GetFormProperties(2));
            akt.charNumber = Convert.ToInt32(parent.GetFormProperties(3));
            akt.charNumberCall = Convert.ToInt32(parent.GetFormProperties(4));
            subList.Add(new OpenList());
            subList[subList.Count - 1] = akt;

            // The current position has been copied into subList, so the viewer's property slots
            // are cleared.
            parent.SetFormPropertiesClear();
            for (int i = 0; i < subList.Count; i ++)
            {
                treeViewLevels.Nodes.Add("" + i + "." + strLevel + subList[i].repeatNumber);
                treeViewLevels.Nodes[treeViewLevels.Nodes.Count - 1].Nodes.Add(subList[i].fileName);
                treeViewLevels.Nodes[treeViewLevels.Nodes.Count - 1].Nodes.Add(ResourceMain.ViewRow+ ": " +subList[i].rowNumber);
                treeViewLevels.Nodes[treeViewLevels.Nodes.Count - 1].Nodes.Add("Lmax: "+subList[i].repeatNumber);
            }
            if (treeViewLevels.Nodes.Count > 0)
                treeViewLevels.SelectedNode = treeViewLevels.Nodes[0];
            // Applies the inactive selection colours at once, before the tree first gains or loses
            // focus.
            treeViewLevels_LostFocus(treeViewLevels, null);
            }
        else
        {
            // Without a parent, subList stays null and the dialog is centred on the user screen
            // area instead.
            pLocXY = Display.UserScreenClosedSideForm.Location;
            iSizeWidth  = Display.UserScreenClosedSideForm.Width;
            iSizeHeight = Display.UserScreenClosedSideForm.Height;
        }

        // Centres the dialog over the chosen area. For example, an area 480 wide and a form 388
        // wide give an X offset of (480 - 388) / 2 = 46.
        this.Location = new System.Drawing.Point (pLocXY.X + (iSizeWidth - Width)/2,
                                                  pLocXY.Y + (iSizeHeight - Height)/2);
        this.ResumeLayout();
    }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region Windows Form Designer generated code
    /// <summary>
    /// numericLevel starts with minimum, maximum and value all 1, so the count stays fixed at 1
    /// until AfterSelect sets the maximum from the selected entry.
    /// </summary>
    private void InitializeComponent()
    {
            this.miFind = new TelmeDor.VelretorMenuItem();
            this.miGoto = new TelmeDor.VelretorMenuItem();
            this.miLinc = new TelmeDor.VelretorMenuItem();
            this.miLdec = new TelmeDor.VelretorMenuItem();
            this.miSeek1 = new TelmeDor.VelretorMenuItem();
            this.miSeek2 = new TelmeDor.VelretorMenuItem();
            this.miSeek3 = new TelmeDor.VelretorMenuItem();
            this.miSeek4 = new TelmeDor.VelretorMenuItem();
            this.miSeek8 = new TelmeDor.VelretorMenuItem();
            this.miSeek9 = new TelmeDor.VelretorMenuItem();
            this.labelText = new TelmeDor.VELRETORLabel();
            this.numericLevel = new System.Windows.Forms.NumericUpDown();
            this.treeViewLevels = new System.Windows.Forms.TreeView();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.buttonOk = new TelmeDor.VELRETORButton();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(384, 22);
            this.captionBar.Text = "Keresd/Ugorj";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.treeViewLevels);
            this.ClientPanel.Controls.Add(this.panelSearch);
            this.ClientPanel.Size = new System.Drawing.Size(384, 229);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.numericLevel);
            this.panelSearch.Controls.Add(this.labelText);
            this.panelSearch.Controls.Add(this.buttonOk);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSearch.Size = new System.Drawing.Size(384, 54);
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind);
            this.mainMenuVELRETOR.MenuItems.Add(this.miGoto);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSeek1);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSeek2);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSeek3);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSeek4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miLinc);
            this.mainMenuVELRETOR.MenuItems.Add(this.miLdec);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSeek8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSeek9);
            // 
            // miFind
            // 
            this.miFind.MenuImage = null;
            this.miFind.Text = "Keresd";
            this.miFind.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            this.miFind.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFind_Command);
            // 
            // miGoto
            // 
            this.miGoto.MenuImage = null;
            this.miGoto.Text = "Ugorj";
            this.miGoto.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            this.miGoto.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miGoto_Command);
            // 
            // miLinc
            // 
            this.miLinc.MenuImage = null;
            this.miLinc.Text = "L++";
            this.miLinc.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            this.miLinc.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miLinc_Command);
            // 
            // miLdec
            // 
            this.miLdec.MenuImage = null;
            this.miLdec.Text = "L--";
            this.miLdec.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            this.miLdec.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miLdec_Command);
            // 
            // miSeek1
            // 
            this.miSeek1.MenuImage = null;
            this.miSeek1.Text = "";
            this.miSeek1.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            // 
            // miSeek2
            // 
            this.miSeek2.MenuImage = null;
            this.miSeek2.Text = "";
            this.miSeek2.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            // 
            // miSeek3
            // 
            this.miSeek3.MenuImage = null;
            this.miSeek3.Text = "";
            this.miSeek3.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            // 
            // miSeek4
            // 
            this.miSeek4.MenuImage = null;
            this.miSeek4.Text = "";
            this.miSeek4.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            // 
            // miSeek8
            // 
            this.miSeek8.MenuImage = null;
            this.miSeek8.Text = "";
            this.miSeek8.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            // 
            // miSeek9
            // 
            this.miSeek9.MenuImage = null;
            this.miSeek9.Text = "";
            this.miSeek9.Type = TelmeDor.VelretorMenuItem.tItemMode._exit;
            // 
            // labelText
            // 
            this.labelText.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelText.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle._2D;
            this.labelText.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelText.Font = new System.Drawing.Font("Tahoma", 10F, TelmeDor.Config.FontStyleText);
            this.labelText.Location = new System.Drawing.Point(0, 0);
            this.labelText.MultiLine = false;
            this.labelText.Name = "labelText";
            this.labelText.ScrollEnable = false;
            this.labelText.Size = new System.Drawing.Size(384, 26);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "Aktuális szint ismétlési száma:";
            this.labelText.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.middle;
            this.labelText.VisibleAllText = true;
            // 
            // numericLevel
            // 
            this.numericLevel.Font = new System.Drawing.Font("Tahoma", 10F, TelmeDor.Config.FontStyleText);
            this.numericLevel.Location = new System.Drawing.Point(280, 204);
            this.numericLevel.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLevel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLevel.Name = "numericLevel";
            this.numericLevel.Size = new System.Drawing.Size(100, 24);
            this.numericLevel.TabIndex = 1;
            this.numericLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLevel.ValueChanged += new System.EventHandler(this.numericLevel_ValueChanged);
            this.numericLevel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericLevel_KeyUp);
            this.numericLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLevel_KeyDown);
            // 
            // treeViewLevels
            // 
            this.treeViewLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewLevels.Font = new System.Drawing.Font("Tahoma", 10F, TelmeDor.Config.FontStyleText);
            this.treeViewLevels.Location = new System.Drawing.Point(0, 0);
            this.treeViewLevels.Name = "treeViewLevels";
            this.treeViewLevels.Size = new System.Drawing.Size(384, 203);
            this.treeViewLevels.TabIndex = 2;
            this.treeViewLevels.LostFocus += new System.EventHandler(this.treeViewLevels_LostFocus);
            this.treeViewLevels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLevels_AfterSelect);
            this.treeViewLevels.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewLevels_KeyUp);
            this.treeViewLevels.GotFocus += new System.EventHandler(this.treeViewLevels_GotFocus);
            this.treeViewLevels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewLevels_KeyDown);
            // 
            // buttonOk
            // 
            this.buttonOk.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonOk.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle._3DLOW;
            this.buttonOk.ButtonState = TelmeDor.VELRETORButton.tButtonState.normal;
            this.buttonOk.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, TelmeDor.Config.FontStyleText);
            this.buttonOk.EnableStay = false;
            this.buttonOk.GlyphImage = null;
            this.buttonOk.ImageChangeClick = true;
            this.buttonOk.ImageChecked = false;
            this.buttonOk.ImageFromTwoBitmap = false;
            this.buttonOk.ImageNextText = false;
            this.buttonOk.Location = new System.Drawing.Point(42, 26);
            this.buttonOk.Multiline = false;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonOk.Size = new System.Drawing.Size(300, 28);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "Start search";
            this.buttonOk.VisibleFocus = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // VELRETORSeekForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(388, 255);
            this.ClientSizeMain = new System.Drawing.Size(384, 229);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "VELRETORSeekForm";
            this.Text = "Keresd/Ugorj";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

    }
  #endregion

    private TelmeDor.VelretorMenuItem miFind;
    private TelmeDor.VelretorMenuItem miGoto;
    private TelmeDor.VelretorMenuItem miSeek1;
    private TelmeDor.VelretorMenuItem miSeek2;
    private TelmeDor.VelretorMenuItem miSeek3;
    private TelmeDor.VelretorMenuItem miSeek4;
    private TelmeDor.VelretorMenuItem miLinc;
    private TelmeDor.VelretorMenuItem miLdec;
    private TelmeDor.VelretorMenuItem miSeek8;
    private TelmeDor.VelretorMenuItem miSeek9;
    private System.Windows.Forms.TreeView treeViewLevels;
    private System.Windows.Forms.NumericUpDown numericLevel;
    private System.Windows.Forms.Panel panelSearch;
    private TelmeDor.VELRETORLabel labelText;
    private TelmeDor.VELRETORButton buttonOk;

  private System.ComponentModel.IContainer components;


  }
}
