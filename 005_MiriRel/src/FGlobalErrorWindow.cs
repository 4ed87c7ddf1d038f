/*
 * Shows the messages held in CMessages.MessageListByNegTime as text lines in a VELRETORViewer.
 * Each line is an 8-digit code, then a timestamp, then the message text. On Load the form
 * subscribes to CMessages.EventNewMessage and rebuilds the whole list on every event; OnClosed
 * removes that subscription. Deleting by menu or double-click passes ClearMessageBin the selected
 * line's position counted from the end and its 8-character code, then starts a 500 ms timer whose
 * ticks keep clearing the selected line while lines remain. Export writes every viewer line to a
 * text file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.IO;

using TelmeDor;
using AlnoTo.Common;
using AlnoTo.Direct.Common;

namespace MiriRel
{
  /// <summary>
  /// Das Fenster zum Anzeigen der neuesten Fehlermeldungen 
  /// </summary>
  public class FGlobalErrorWindow : CalraDor.TouchForm
  {

    #region Instance Variables (12) 

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Menu commands for export, delete selected and delete all; the constructor replaces their
    /// texts with the localized strings.
    /// </summary>
    private VelretorMenuItem mierrexp;
    private VelretorMenuItem mierrdel;
    private VelretorMenuItem mierrdelall;
    private VelretorMenuItem mierr4;
    private VelretorMenuItem mierr5;
    private VelretorMenuItem mierr6;
    private VelretorMenuItem mierr7;
    private VelretorMenuItem mierr8;
    private VelretorMenuItem mierr9;
    /// <summary>
    /// VELRETOR Viewer zum Anzeigen der Fehlermeldungen
    /// </summary>
    public VELRETORViewer velretorViewer1;
    /// <summary>
    /// Save dialog used by the export command; DisposeAll disposes it and sets it to null.
    /// </summary>
    private CalraDor.FileDialogSaveNew saveFileDialog1;
    #endregion Instance Variables 

    #region Constructors (1) 

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="iFatherform"></param>
    public FGlobalErrorWindow(VELRETORFormPanelBase iFatherform)
    {
      ChannelIndex     = -1;
      // Must run before the lines below, because the menu items, the viewer and the dialog used
      // there are created here.
      InitializeComponent();
      AutoScroll   = false;
      SetMultiChannel = false;  MultiChannel = false;

      AutoDrawCaption                    = false;
      captionBar.MoveBtnVisible          = true;

      base.FatherForm = iFatherform;

      MiriRel_Language.Culture = Language.Culture;
      this.Text                          = MiriRel_Language.Text_Global;
      mierrdel.Text = MiriRel_Language.ErrDel;
      mierrdelall.Text = MiriRel_Language.ErrDelAll;
      mierrexp.Text = MiriRel_Language.ErrExp;

      saveFileDialog1.SetParentForm(this);
      saveFileDialog1.Filter = CommonText.TextFilesFilterTxt;

      // Insets the viewer by one pixel on each side of the main client area.
      velretorViewer1.Bounds                  = new Rectangle(1, 1, ClientSizeMain.Width - 2, ClientSizeMain.Height - 2);
      velretorViewer1.EnableScrollSelectline  = true;
      velretorViewer1.ClearAllItems(false);
      velretorViewer1.Paint                   += new System.Windows.Forms.PaintEventHandler(velretorViewer1_Paint);
      velretorViewer1.DoubleClick             += new System.EventHandler(velretorViewer1_DoubleClick);

      //Timer-Interval
      TimerInterval                      = 500;
      // Each tick handler disables the timer at its start and re-enables it only while lines
      // remain, so the 500 ms interval stays active only during deletion.
      TimerTick                          += new VELRETORFormPanel.TimerEvent(FGlobalErrorWindow_TimerTick);
      HideEventTick                      += new  VELRETORFormPanel.HideEvent(FGlobalErrorWindow_HideEventTick);

      SetMyFormStyle();
    }

    #endregion Constructors 

    #region Overridable Methods (8) 

    /// <summary>
    /// Zoomen der Controls
    /// </summary>
    public override void DoResizeControls()
    {

    }

    /// <summary>
    ///  Speichern der Controls-Originalmaße
    /// </summary>
    public override void StoreOriginalSizes()
    {
     
    }

    /// <summary>
    /// Style einstellen
    /// </summary>
    public override void SetFormStyle()
    {
      // Base styling runs first and the viewer colours are applied after it; the constructor calls
      // SetMyFormStyle directly as well.
      base.SetFormStyle();
      SetMyFormStyle();
    }
    /// <summary>
    /// Applies the display colour set to the viewer, with layout suspended so it is laid out once
    /// and not after each change.
    /// </summary>
    private void SetMyFormStyle()
    {
      SuspendLayout();
      velretorViewer1.SetColors(
        CalraDor.Display.ColorSelectedText,
        CalraDor.Display.ColorSelectedBack,
        CalraDor.Display.ColorInactiveBack,
        CalraDor.Display.ColorEditText,
        CalraDor.Display.ColorActiveForm,
        CalraDor.Display.ColorActiveBack,
        CalraDor.Display.ColorError,
        CalraDor.Display.ColorComment,
        CalraDor.Display.ColorCommentSelect
        );

      ResumeLayout();
    }

    /// <summary>
    /// MouseWheelevent TouchFormVELRETOR - FatherForm
    /// </summary>
    /// <param name="e">Eventargs</param>
    /// <param name="Clicks">Anzahl Rad-Schritte</param>
    /// <param name="Delta">Anzahl Rad-Schritte</param>
    public override void MouseWheelEvent(MouseEventArgs e, Int32 Clicks, Int32 Delta)
    {
      //VELRETORViewer mit Mausrad steuern
      velretorViewer1.ScrollWheel(Clicks, Delta);
      // The viewer scrolls before the base class handles the wheel event.
      base.MouseWheelEvent(e, Clicks, Delta);

    }
    /// <summary>
    /// Aufräummethode
    /// </summary>
    protected override void DisposeAll()
    {
      if (saveFileDialog1 != null)
        saveFileDialog1.Dispose();
      saveFileDialog1 = null;

      base.DisposeAll();
    }
    /// <summary>
    /// Event ausgelöst, wenn das Fenster den Fokus bekommt
    /// </summary>
    /// <param name="e"></param>
    protected override void OnActivated(EventArgs e)
    {
      // Keeps the viewer's Active flag equal to the window's focus state; OnDeactivate clears it
      // again.
      if (velretorViewer1 != null)
        velretorViewer1.Active = true;
      base.OnActivated(e);
    }
    /// <summary>
    /// Event ausgelöst, wenn das Fenster den Fokus verliert
    /// </summary>
    /// <param name="e"></param>
    protected override void OnDeactivate(EventArgs e)
    {
      if (velretorViewer1 != null)
        velretorViewer1.Active = false;
      base.OnDeactivate(e);
    }

    /// <summary>
    /// Ereignisbehandlung beim Schließen des Fensters
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosed(EventArgs e)
    {
      // Removing a new delegate works because delegate equality compares the target and the
      // method. Without this the event source keeps a reference to the closed form and keeps
      // calling into it.
      CMessages.EventNewMessage -= new CMessages.EventNewMessageDelegate(CMessages_EventNewMessage);

      base.OnClosed(e);
    }

    #endregion Overridable Methods 

    #region Eventhandling (11) 

    private void FGlobalErrorWindow_TimerTick(object sender, EventArgs e)
    {
      TimerEnabled = false;
      if (velretorViewer1.Lines.Count > 0)
      {
        int Index = velretorViewer1.GetLine();
        string tMessageText = velretorViewer1.Lines[Index].strLine.Substring(0, 8);
        CMessages.ClearMessageBin(velretorViewer1.Lines.Count - 1 - Index, tMessageText, false);
        TimerEnabled = true;
      }
    }


    /// <summary>
    /// Reads the 8-character code at the start of the selected line. The length check and the empty
    /// catch keep a short or non-numeric line from throwing inside the paint event.
    /// </summary>
    private void velretorViewer1_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        if (velretorViewer1.Lines.Count > 0)
        {
          int Index               = velretorViewer1.GetLine();
          string Zeile            = velretorViewer1.Lines[Index].strLine;
          if (Zeile.Length >= 8)
          {
            string tMessageText     = Zeile.Substring(0, 8);
            int tMessageChannel         = Convert.ToInt32(tMessageText.Substring(0, 2));
            int tMessageGroup        = Convert.ToInt32(tMessageText.Substring(2, 1));
            int tMessageNumber      = Convert.ToInt32(tMessageText.Substring(3, 3));
            int tMessageIndex      = Convert.ToInt32(tMessageText.Substring(5, 2));
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// aktueller Fehler löschen
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void velretorViewer1_DoubleClick(object sender, EventArgs e)
    {
      try
      {
        // A double-click does the same as the delete menu command. The empty catch keeps
        // exceptions out of the event.
        mierrdel_Command();
      }
      catch { }
    }
    private void FGlobalErrorWindow_Load(object sender, EventArgs e)
    {
      // The handler is also called once right away, so messages that exist before the first event
      // are listed.
      CMessages.EventNewMessage += new CMessages.EventNewMessageDelegate(CMessages_EventNewMessage);
      CMessages_EventNewMessage("", new EventArgs());
    }
    /// <summary>
    /// Rebuilds every viewer line from the message list on each event. It also records the widest
    /// line in pixels, so the viewer can set its horizontal range through SetHmax.
    /// </summary>
    private void CMessages_EventNewMessage(string ErrorNumber,EventArgs e)
    {
      if (CMessages.MessageListByNegTime.Count > 0)
      {
        velretorViewer1.ClearAllItems(false);          
        ViewerStruct tLine = new ViewerStruct();
        int z = 0;
        int HmaxLength = -1;
        int HmaxIndex = -1;

        // Resets the widest-line record to -1/-1 before the lines are rebuilt.
        velretorViewer1.SetHmax(HmaxLength, HmaxIndex);
        Graphics g = velretorViewer1.CreateGraphics();
        AlnoTo.Direct.Common.Messages.tMessage tMessage;
        DateTime tDateTime;
        string lineText = "";
        for (int j = 0; j <CMessages.MessageListByNegTime.Count; j++)
        {
          tLine = new ViewerStruct();
          z = 0;
          tMessage = CMessages.MessageListByNegTime[j];

          // In VELRETOR300Mode the stored time fields are read as UTC and shown in local time.
          // Otherwise they are shown unchanged.
          DateTimeKind tDateTimeKind= DateTimeKind.Unspecified;
          if(AlnoTo.Direct.Config.VELRETOR300Mode)
          {
            tDateTimeKind = DateTimeKind.Utc;
          }
          tDateTime=new DateTime(tMessage.Year, tMessage.Month, tMessage.Day, tMessage.Hour, tMessage.Min, tMessage.Sec,tMessage.Ms
                                     ,tDateTimeKind);

          if (AlnoTo.Direct.Config.VELRETOR300Mode)
          {
            tDateTime = tDateTime.ToLocalTime();
          }
          // Packs channel, group, number and index into one code. For example, Ch=1, Gr=0, Nr=2,
          // Ind=3 gives 1000203, padded to "01000203". That prefix is what the delete and timer
          // handlers send back to ClearMessageBin.
          int tMessageDescriptionNumber =
            (tMessage.Ch * 1000000 + tMessage.Gr * 100000 + tMessage.Nr * 100 + tMessage.Ind);
          lineText =
            tMessageDescriptionNumber.ToString().PadLeft(8,'0') + " " +
            tDateTime.ToString("yyyy.MM.dd HH:mm:ss.ffff")  + " " +
            CMessages.MessageToString(tMessage, ref z);
          
          tLine.strLine       = lineText;
          tLine.iCharNumber   = lineText.Length;
          // Width is measured with the viewer's own font, so the value matches what the viewer
          // draws.
          tLine.iLineLength   = Convert.ToInt32(g.MeasureString(lineText, velretorViewer1.Font).Width);
          if (tLine.iLineLength > HmaxLength)
          {
            HmaxLength        = tLine.iLineLength;
            HmaxIndex         = j;
          }
          velretorViewer1.Lines.Add(tLine);
        }
        g.Dispose();
        g                     = null;
        velretorViewer1.SetHmax(HmaxLength, HmaxIndex);

        if (velretorViewer1.Lines.Count > 0)
        {
          velretorViewer1.Visible    = true;
          velretorViewer1.SetScrollBar();

          int Index       = velretorViewer1.GetLine();
          // Keeps the selection in range after a rebuild. An index past the end, left over when
          // the list has shrunk, moves to the last line, and -1 moves to the first.
          if (Index >= velretorViewer1.Lines.Count)
            velretorViewer1.SetLine(velretorViewer1.Lines.Count - 1);
          if (Index == -1)  /* <- scrollen nach oben */
            velretorViewer1.SetLine(0);
        }
      }
      else
      {
        // With no messages the viewer is simply emptied; it is called with true here and with
        // false before a rebuild.
        velretorViewer1.ClearAllItems(true);
      }
      Refresh();
    }
    private void FGlobalErrorWindow_KeyUp(object sender, KeyEventArgs e)
    {
      // Escape closes the form, which also runs the unsubscribe in OnClosed.
      if (e.KeyCode == Keys.Escape)
        Close();
    }
    private void FGlobalErrorWindow_LostFocus(object sender, EventArgs e)
    {
    }
    private void mierrdel_Command()
    {
      try
      {
        if (velretorViewer1.Lines.Count > 0)
        {
          int Index = velretorViewer1.GetLine();
          // A negative index means no line is selected, so nothing is cleared.
          if (Index >= 0)
          {
            string zeile = velretorViewer1.Lines[Index].strLine.Substring(0, 8);
            // Viewer lines follow the order of MessageListByNegTime, so Count-1-Index gives the
            // position counted from the end of that list. The true flag differs from the false
            // that the timer ticks pass.
            CMessages.ClearMessageBin(velretorViewer1.Lines.Count - 1 - Index, zeile,true);
            TimerEnabled = true;
          }
        }
      }
      catch { }
    }
    private void FGlobalErrorWindow_HideEventTick(object sender, EventArgs e)
    {
    }
    private void mierrexp_Command()
    {
      // Proposes "Errors.txt" as the default file name.
      saveFileDialog1.FileName = "Errors.txt";
      if (saveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        if (saveFileDialog1.FileName != "")
        {
          try
          {
            bool FileExistsYN                     = new System.IO.FileInfo(saveFileDialog1.FileName).Exists;
            // If the file already exists and the first NCAccessProtect flag is set, an access
            // message is shown and nothing is written.
            if (FileExistsYN && AlnoTo.Common.State.NCAccessProtect[0]) // File exist
            {
              VELRETORMessageBox.Show(this,AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
              return;
            }

            // Opens with append false, so an existing file is overwritten; it uses
            // Config.EncodingDefault and a 512-byte buffer.
            using (StreamWriter sw                = new StreamWriter(saveFileDialog1.FileName, false, Config.EncodingDefault, 512))
            {
              for (int i = 0; i < velretorViewer1.Lines.Count; ++i)
              {
                sw.WriteLine(velretorViewer1.Lines[i].strLine);
              }
              sw.Close();
              // Reports the written file, including whether it existed before, so other listeners
              // can react to the change.
              VELRETOREventClass.EventFileModifiedFire(saveFileDialog1.FileName, FileExistsYN);
            }
          }
          catch (Exception ex)
          {
            // Any IO failure becomes a message box instead of leaving the command.
            string Text     = Config.GetMemoryException(ex);
            TelmeDor.VELRETORMessageBox.Show(this, Text);
          }
        }
      }
    }
    private void mierrdelall_Command()
    {
      // Copies the list first, so the loop does not iterate the live collection that the clear
      // calls work on. Changing a List during foreach would throw.
      List<AlnoTo.Direct.Common.Messages.tMessage> _List = new List<AlnoTo.Direct.Common.Messages.tMessage>();
      foreach (AlnoTo.Direct.Common.Messages.tMessage tMessage in CMessages.MessageListByNegTime)
      {
        _List.Add(tMessage);
      }             
      for (int i = 0; i < _List.Count; i++)
      {
        // For 3 messages the positions passed are 2, 1 and 0, each paired with its message object.
        CMessages.ClearMessageBin(_List.Count - 1 - i, _List[i],true);
    
      }
      // Starts the timer ticks after the bulk clear.
      TimerEnabled = true;
    }

    #endregion Eventhandling 
    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed only on explicit disposal, not from a finalizer.
      if (disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Codeeditor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FGlobalErrorWindow));
      this.mierrexp = new TelmeDor.VelretorMenuItem();
      this.mierrdel = new TelmeDor.VelretorMenuItem();
      this.mierrdelall = new TelmeDor.VelretorMenuItem();
      this.mierr4 = new TelmeDor.VelretorMenuItem();
      this.mierr5 = new TelmeDor.VelretorMenuItem();
      this.mierr6 = new TelmeDor.VelretorMenuItem();
      this.mierr7 = new TelmeDor.VelretorMenuItem();
      this.mierr8 = new TelmeDor.VelretorMenuItem();
      this.mierr9 = new TelmeDor.VelretorMenuItem();
      this.velretorViewer1 = new TelmeDor.VELRETORViewer();
      this.saveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
      this.ClientPanel.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources(this.captionBar, "captionBar");
      this.ClientPanel.Controls.Add(this.velretorViewer1);
      resources.ApplyResources(this.ClientPanel, "ClientPanel");
      // 
      // mainMenuVELRETOR
      // 
      this.mainMenuVELRETOR.MenuItems.Add(this.mierrexp);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierrdel);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierrdelall);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierr4);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierr5);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierr6);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierr7);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierr8);
      this.mainMenuVELRETOR.MenuItems.Add(this.mierr9);
      // 
      // mierrexp
      // 
      resources.ApplyResources(this.mierrexp, "mierrexp");
      this.mierrexp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.mierrexp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.mierrexp_Command);
      // 
      // mierrdel
      // 
      resources.ApplyResources(this.mierrdel, "mierrdel");
      this.mierrdel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.mierrdel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.mierrdel_Command);
      // 
      // mierrdelall
      // 
      resources.ApplyResources(this.mierrdelall, "mierrdelall");
      this.mierrdelall.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      this.mierrdelall.Command += new TelmeDor.VelretorMenuItem.tCommand(this.mierrdelall_Command);
      // 
      // mierr4
      // 
      resources.ApplyResources(this.mierr4, "mierr4");
      this.mierr4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      // 
      // mierr5
      // 
      resources.ApplyResources(this.mierr5, "mierr5");
      this.mierr5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      // 
      // mierr6
      // 
      resources.ApplyResources(this.mierr6, "mierr6");
      this.mierr6.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      // 
      // mierr7
      // 
      resources.ApplyResources(this.mierr7, "mierr7");
      this.mierr7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      // 
      // mierr8
      // 
      resources.ApplyResources(this.mierr8, "mierr8");
      this.mierr8.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      // 
      // mierr9
      // 
      resources.ApplyResources(this.mierr9, "mierr9");
      this.mierr9.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
      // 
      // velretorViewer1
      // 
      this.velretorViewer1.BackColor = System.Drawing.Color.White;
      resources.ApplyResources(this.velretorViewer1, "velretorViewer1");
      this.velretorViewer1.EnableScrollSelectline = true;
      this.velretorViewer1.Name = "velretorViewer1";
      this.velretorViewer1.ScrollAutoEnabled = true;
      this.velretorViewer1.SelectColor = System.Drawing.SystemColors.ActiveCaption;
      this.velretorViewer1.StatusOnlyRow = true;
      this.velretorViewer1.StatusSearchEnable = true;
      this.velretorViewer1.StatusSearchLower = false;
      this.velretorViewer1.StatusSearchRowNumber = false;
      this.velretorViewer1.StatusSearchVisible = true;
      this.velretorViewer1.StatusVisible = false;
      // 
      // FGlobalErrorWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.ClientSizeMain = new System.Drawing.Size(594, 389);
      this.Name = "FGlobalErrorWindow";
      this.Load += new System.EventHandler(this.FGlobalErrorWindow_Load);
      this.LostFocus += new System.EventHandler(this.FGlobalErrorWindow_LostFocus);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FGlobalErrorWindow_KeyUp);
      this.ClientPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
