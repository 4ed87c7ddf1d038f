/*
 * Shows a find-and-replace dialog for a parent PlcForm and runs its searches and replacements
 * through that form's FindLadderElement, DoReplace and DoReplaceAll. Every button first copies the
 * dialog's inputs into fields on the parent, so the parent holds the current search settings and a
 * short history of search terms. OnLoad reads those fields back, so reopening the dialog shows the
 * last values used. The constructor picks a sizable desktop window or the inherited touch style,
 * based on PlcForm.PCVersion.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace MelbeDor
{
  public class FindAndReplaceForm : AcceptForm
  {

    public FindAndReplaceForm(PlcForm iParentForm)
    {
      fPlcForm = iParentForm;

      this.InitializeComponent();

      // FindWhatBox is built here rather than in InitializeComponent. It takes ReplaceWithBox's X
      // position and size and label1's Y position, and TabIndex 0 makes it the first stop in the
      // tab order.
      FindWhatBox = new ComboBox();
      ReplaceWithBox.AllEnabled = true;
      FindWhatBox.Location = new Point(ReplaceWithBox.Location.X, label1.Location.Y);
      FindWhatBox.Size = new Size(ReplaceWithBox.Width, ReplaceWithBox.Height);
      FindWhatBox.TabIndex = 0;
      ClientPanel.Controls.Add(FindWhatBox);

      CloseReally = true;
      SendShowKeyboardVisible = true;
      // Centers the dialog over the parent. For example, parent Left 100 and Width 800 with dialog
      // Width 416 gives X = 100 + (800 - 416)/2 = 292.
      if (fPlcForm != null)
        Location = new Point(fPlcForm.Left + (fPlcForm.Width - Width)/2, fPlcForm.Top + (fPlcForm.Height - Height)/2);
      // The desktop layout removes the custom caption bar, lets ClientPanel fill the form and uses
      // a normal sizable border. The height shrinks by Display.MenuBarHeight.
      if (PlcForm.PCVersion)
      {
        isTouchForm = false;
        this.Controls.Remove(captionBar);
        ClientPanel.Dock = DockStyle.Fill;
        ClientPanel.BackColor = SystemColors.Control;
        this.FormBorderStyle = FormBorderStyle.Sizable;
        OffsetSoftkeyHeight = -4;
        OffsetStatusHeight = -4;
        this.ControlBox = true;
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        XPLocationExamine = false;
        CloseReally = true;
        Height = Height - Display.MenuBarHeight;

        // Disable editing.
        if (iParentForm != null && iParentForm.EditDisabled)
        {
          ReplceButton.Enabled = false;
          ReplaceAllButton.Enabled = false;
        }
      }
      else
      {

        this.SetFormStyle();

        // Disable editing.
        if (iParentForm.EditDisabled)
        {
          ReplceButton.Enabled = false;
          ReplaceAllButton.Enabled = false;
        }
      }
    }

    public override void SetFormStyle()
    {
      base.SetFormStyle();
    }

    private void SetMyFormStyle()
    {

      this.SuspendLayout();

      this.ResumeLayout();
    }

    public override void SetControlsColor()
    {
      if (!PlcForm.PCVersion)
        base.SetControlsColor();
    }

    protected override void OnLoad(System.EventArgs e)
    {
      if (fPlcForm != null)
      {
        // The history list has the newest term at its end, so it is walked backwards to put the
        // newest term first in the drop-down. For example, [a, b, c] lists c, b, a.
        List<string> hist = fPlcForm.findHistory;
        if (hist != null)
          for (int i = (hist.Count - 1); i >= 0; i--)
            FindWhatBox.Items.Add(hist[i]);

        FindWhatBox.Text = fPlcForm.findWhat;
        ReplaceWithBox.Text = fPlcForm.ReplaceWidth;
        MatchWholeBox.Checked = fPlcForm.matchWhole;
        SplitBox.Checked = fPlcForm.splitBox;
        FindWhatBox.Focus();
        FindWhatBox.SelectedItem = 0;
      }
      base.OnLoad(e);
    }

    private void CancelButton_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Appends the parent's current findWhat to the end of both the shared history list and the
    /// drop-down items.
    /// </summary>
    private void AddHistory()
    {
      fPlcForm.findHistory.Add(fPlcForm.findWhat);
      FindWhatBox.Items.Add(fPlcForm.findWhat);
    }

    /// <summary>
    /// All options go to the parent before each action, because the handlers read their arguments
    /// back from the parent's fields.
    /// </summary>
    private void FindAndReplaceCommon()
    {
      fPlcForm.findWhat = FindWhatBox.Text;
      fPlcForm.ReplaceWidth = ReplaceWithBox.Text;
      fPlcForm.matchWhole = MatchWholeBox.Checked;
      fPlcForm.splitBox = SplitBox.Checked; ;
      fPlcForm.matchCase = MatchCaseBox.Checked;
      fPlcForm.searchInComments = searchInCommentsBox.Checked;

      // A term is added only when it differs from the last entry. With history [x, y], searching y
      // again adds nothing, while searching x gives [x, y, x].
      if (fPlcForm.findHistory.Count == 0)
        AddHistory();
      else if (fPlcForm.findHistory.Count > 0
        && fPlcForm.findHistory[fPlcForm.findHistory.Count - 1] != fPlcForm.findWhat)
        AddHistory();

      // Only the oldest entry, at index 0, is dropped, and only one per call.
      if (fPlcForm.findHistory.Count > 5)
        fPlcForm.findHistory.RemoveAt(0);
    }

    private void FindButton_Click(object sender, System.EventArgs e)
    {
      if (fPlcForm != null)
      {
        FindAndReplaceCommon();
        // The fourth argument is false here, while FindBackButton_Click passes true for the same
        // call.
        fPlcForm.FindLadderElement(fPlcForm.findWhat, fPlcForm.matchWhole, fPlcForm.matchCase, false, fPlcForm.searchInComments, fPlcForm.splitBox);
      }
    }

    private void ReplceButton_Click(object sender, System.EventArgs e)
    {
      if (fPlcForm != null)
      {
        FindAndReplaceCommon();
        fPlcForm.DoReplace(fPlcForm.findWhat, fPlcForm.ReplaceWidth, fPlcForm.matchWhole, fPlcForm.matchCase, true, fPlcForm.searchInComments, fPlcForm.splitBox);
      }
    }

    private void FindBackButton_Click(object sender, System.EventArgs e)
    {
      if (fPlcForm != null)
      {
        FindAndReplaceCommon();
        fPlcForm.FindLadderElement(fPlcForm.findWhat, fPlcForm.matchWhole, fPlcForm.matchCase, true, fPlcForm.searchInComments, fPlcForm.splitBox);
      }
    }

    private void ReplaceAllButton_Click(object sender, System.EventArgs e)
    {
      if (fPlcForm != null)
      {
        FindAndReplaceCommon();
        fPlcForm.DoReplaceAll(fPlcForm.findWhat, fPlcForm.ReplaceWidth, fPlcForm.matchWhole, fPlcForm.matchCase, fPlcForm.searchInComments, fPlcForm.splitBox);
      }
    }

    // clean up any resources being used.
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      // FindWhatBox is also disposed here, together with the designer components.
      if (disposing && FindWhatBox != null)
      {
        FindWhatBox.Dispose();
      }

      base.Dispose(disposing);
    }
    //Windows Form Designer
    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.ReplaceWithBox = new TelmeDor.NumericTextBox();
      this.FindButton = new CancelAcceptButton();
      this.ReplceButton = new System.Windows.Forms.Button();
      this.CancelBut = new CancelAcceptButton();
      this.MatchWholeBox = new System.Windows.Forms.CheckBox();
      this.FindBackButton = new System.Windows.Forms.Button();
      this.ReplaceAllButton = new System.Windows.Forms.Button();
      this.MatchCaseBox = new System.Windows.Forms.CheckBox();
      this.searchInCommentsBox = new System.Windows.Forms.CheckBox();
      this.SplitBox = new System.Windows.Forms.CheckBox();
      this.ClientPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // captionBar
      // 
      this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
      this.captionBar.Size = new System.Drawing.Size(412, 22);
      this.captionBar.Text = "Find and Replace";
      // 
      // ClientPanel
      // 
      this.ClientPanel.Controls.Add(this.SplitBox);
      this.ClientPanel.Controls.Add(this.searchInCommentsBox);
      this.ClientPanel.Controls.Add(this.MatchCaseBox);
      this.ClientPanel.Controls.Add(this.ReplaceAllButton);
      this.ClientPanel.Controls.Add(this.FindBackButton);
      this.ClientPanel.Controls.Add(this.MatchWholeBox);
      this.ClientPanel.Controls.Add(this.CancelBut);
      this.ClientPanel.Controls.Add(this.ReplceButton);
      this.ClientPanel.Controls.Add(this.FindButton);
      this.ClientPanel.Controls.Add(this.ReplaceWithBox);
      this.ClientPanel.Controls.Add(this.label2);
      this.ClientPanel.Controls.Add(this.label1);
      this.ClientPanel.Size = new System.Drawing.Size(412, 182);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 31);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(100, 20);
      this.label1.Text = "Find What:";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 60);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(100, 20);
      this.label2.Text = "Replace With:";
      // 
      // ReplaceWithBox
      // 
      this.ReplaceWithBox.Location = new System.Drawing.Point(138, 60);
      this.ReplaceWithBox.Name = "ReplaceWithBox";
      this.ReplaceWithBox.Size = new System.Drawing.Size(156, 23);
      this.ReplaceWithBox.TabIndex = 3;
      // 
      // FindButton
      // 
      this.FindButton.Location = new System.Drawing.Point(16, 133);
      this.FindButton.Name = "FindButton";
      this.FindButton.Size = new System.Drawing.Size(72, 23);
      this.FindButton.TabIndex = 4;
      this.FindButton.Text = "Find Fwd";
      this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
      // 
      // ReplceButton
      // 
      this.ReplceButton.Location = new System.Drawing.Point(172, 133);
      this.ReplceButton.Name = "ReplceButton";
      this.ReplceButton.Size = new System.Drawing.Size(72, 23);
      this.ReplceButton.TabIndex = 5;
      this.ReplceButton.Text = "Replace";
      this.ReplceButton.Click += new System.EventHandler(this.ReplceButton_Click);
      // 
      // CancelBut
      // 
      this.CancelBut.Location = new System.Drawing.Point(327, 133);
      this.CancelBut.Name = "CancelBut";
      this.CancelBut.Size = new System.Drawing.Size(72, 23);
      this.CancelBut.TabIndex = 6;
      this.CancelBut.Text = "Cancel";
      this.CancelBut.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // MatchWholeBox
      // 
      this.MatchWholeBox.Location = new System.Drawing.Point(16, 89);
      this.MatchWholeBox.Name = "MatchWholeBox";
      this.MatchWholeBox.Size = new System.Drawing.Size(150, 20);
      this.MatchWholeBox.TabIndex = 9;
      this.MatchWholeBox.Text = "Match Whole Word";
      // 
      // FindBackButton
      // 
      this.FindBackButton.Location = new System.Drawing.Point(94, 133);
      this.FindBackButton.Name = "FindBackButton";
      this.FindBackButton.Size = new System.Drawing.Size(72, 23);
      this.FindBackButton.TabIndex = 12;
      this.FindBackButton.Text = "Find Back";
      this.FindBackButton.Click += new System.EventHandler(this.FindBackButton_Click);
      // 
      // ReplaceAllButton
      // 
      this.ReplaceAllButton.Location = new System.Drawing.Point(249, 133);
      this.ReplaceAllButton.Name = "ReplaceAllButton";
      this.ReplaceAllButton.Size = new System.Drawing.Size(72, 23);
      this.ReplaceAllButton.TabIndex = 15;
      this.ReplaceAllButton.Text = "ReplaceAll";
      this.ReplaceAllButton.Click += new System.EventHandler(this.ReplaceAllButton_Click);
      // 
      // MatchCaseBox
      // 
      this.MatchCaseBox.Location = new System.Drawing.Point(172, 89);
      this.MatchCaseBox.Name = "MatchCaseBox";
      this.MatchCaseBox.Size = new System.Drawing.Size(100, 20);
      this.MatchCaseBox.TabIndex = 18;
      this.MatchCaseBox.Text = "Match case";
      // 
      // searchInCommentsBox
      // 
      this.searchInCommentsBox.Location = new System.Drawing.Point(16, 107);
      this.searchInCommentsBox.Name = "searchInCommentsBox";
      this.searchInCommentsBox.Size = new System.Drawing.Size(150, 20);
      this.searchInCommentsBox.TabIndex = 21;
      this.searchInCommentsBox.Text = "Search in comments";
      // 
      // SplitBox
      // 
      this.SplitBox.Location = new System.Drawing.Point(172, 107);
      this.SplitBox.Name = "SplitBox";
      this.SplitBox.Size = new System.Drawing.Size(100, 20);
      this.SplitBox.TabIndex = 24;
      this.SplitBox.Text = "Split";
      // 
      // FindAndReplaceForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(416, 208);
      this.ClientSizeMain = new System.Drawing.Size(412, 182);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "FindAndReplaceForm";
      this.SavedBounds = new System.Drawing.Rectangle(15, 64, 416, 208);
      this.Text = "Find and Replace";
      this.ClientPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.ComboBox FindWhatBox;
    /// <summary>
    /// Parent form that owns the search settings and history. Every handler checks it for null
    /// before use.
    /// </summary>
    private PlcForm fPlcForm;
    private IContainer components;
    private Label label1;
    private Label label2;
    private NumericTextBox ReplaceWithBox;
    private CancelAcceptButton FindButton;
    private Button ReplceButton;
    private CancelAcceptButton CancelBut;
    private CheckBox MatchWholeBox;
    private Button FindBackButton;
    private Button ReplaceAllButton;
    private CheckBox MatchCaseBox;
    private CheckBox searchInCommentsBox;
    private CheckBox SplitBox;
  }
}
