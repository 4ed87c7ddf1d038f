/*
 * Draws and compiles a counter that spans two rows, with input DI on the upper row and RST on the
 * lower one. The counter address is in fName and the set value in SV. Like the comparison relays,
 * it refreshes edges the relay way and stores only edge 3, yet it stays a flow source through
 * CounterBase. Painting fills a double-height background, draws the leads and box in the edge
 * colour, writes the first command's mnemonic and labels the feet.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelbeDor.Commands;


namespace MelbeDor.Elements
{
  public class Dct : CounterBase
  {
    #region CONSTRUCTOR

    /// <summary>
    /// Uses the relay edge refresh instead of the inherited one.
    /// </summary>
    public override void RefreshEdgeValues()
    {
      RelayRefreshEdgeValues();
    }
    public override void SetEdgeValues(int index)
    {
      // Requests for edges other than 3 are dropped.
      if (index == 3)
        base.SetEdgeValues(index);
    }

    public Dct(LadderDiagramCtrl par)
      : base(par)
    {
      NeighBourEnabled = new bool[] { false, true, false, true };
      NumberOfPins = 2;
      LeftFootName.Clear();
      LeftFootName.Add("DI");
      LeftFootName.Add("RST");
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of Counter");
      ArgumentNames.Add("Set Value");
    }
    #endregion

    #region INTERFACE
    

    protected override object CloneImpl(object clone)
    {
      // A non-null clone from a subclass is kept; otherwise a new Dct is created.
      if (null == clone)
        clone = new Dct(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        // Like the Counter family, this passes myIndex.Y where other elements pass LineNumber.
        return new List<PlcCommand> {
          new DctCmd(Tail.Value, fName, SV, myIndex.Y)
        };
      }
    }

    #endregion
    #region DRAWING

    protected override void DrawBackground(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      int lx = l.X;
      int ly = l.Y;
      SolidBrush brush = LocalBackBrush;
      if (GetIsSelected())
        brush = YellowBrush;
      // The fill is two cells high because the lower input lead lies in the second row.
      g.FillRectangle(brush, new Rectangle(l.X, l.Y, ldc.bmpSize, 2 * ldc.bmpSize));
      base.DrawBackground(g, current);
    }

    protected override void DrawImage(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      int x = l.X;
      int y = l.Y;
      Pen mainPen = BlackPen;
      Pen edgePen = BlackPen;
      // The leads and box follow edge 3 alone. mainPen turns green only when Active is also true,
      // and it is used only for the foot labels.
      if (fEdgeValues[3])
      {
        edgePen = GreenPen;
      }
      if (fEdgeValues[3] && Active == true)
      {
        mainPen = GreenPen;
      }
      int ttop = y + ldc.top;
      int mid = y + ldc.mid;
      // Row of the lower input lead. With bmpSize 40 this is y + 61, just past the middle of the
      // second row.
      int bmid = y + ((3 * ldc.bmpSize / 2) + 1);
      int bottom = y + ldc.bottom;
      int left = x + ldc.left;
      int right = x + ldc.bottom;
      g.DrawLine(edgePen, x, mid, left, mid);
      g.DrawLine(edgePen, right, mid, x + ldc.bmpSize, mid);
      g.DrawLine(edgePen, x, bmid, left, bmid);
      g.DrawRectangle(edgePen, left, ttop, right - left, bottom - ttop);

      // The mnemonic goes into a fixed 50 by 15 rectangle offset by a quarter cell plus 2; with
      // bmpSize 40 that is 12 pixels right and 12 down.
      RectangleF rect = new RectangleF(x + ldc.bmpSize / 4 + 2, y + ldc.bmpSize / 4 + 2, 50, 15);
      g.DrawString(CommandList[0].MnemonicCommandName, ldc.BigFont, BlackBrush, rect);
      DrawLeftFootName(g, current, mainPen);
    }
    protected override void DrawName(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      SolidBrush brush = TextBrush;
      string name = "";
      string parameter = "";
      // Uses the same colon-then-comma split as the comparison relays: "C5:2" gives name "C5" and
      // parameter ":2".
      string[] args = fName.SymbolicName.Split(new char[] { ':' });
      if (args.Length > 1)
      {
        name = args[0];
        for (int i = 1; i < args.Length; i++)
          parameter = parameter + ":" + args[i];
      }
      else
      {
        args = fName.SymbolicName.Split(new char[] { ',' });
        if (args.Length > 1)
        {
          name = args[0];
          for (int i = 1; i < args.Length; i++)
            parameter = parameter + "," + args[i];
        }
        else
        {
          name = fName.SymbolicName;
        }
      }
      if (name != "")
      {
        // Both strings are trimmed to the width right of the first anchor and drawn at that same
        // anchor.
        while (g.MeasureString(name, ldc.LittleFont).Width > (ldc.bmpSize - ldc.StringPoint[0].X))
        {
          name = name.Substring(0, name.Length - 1);
        }
        g.DrawString(name, ldc.LittleFont, brush, l.X + ldc.StringPoint[0].X, l.Y + ldc.StringPoint[0].Y);
      }
      if (parameter != "")
      {
        while (g.MeasureString(parameter, ldc.LittleFont).Width > (ldc.bmpSize - ldc.StringPoint[0].X))
        {
          parameter = parameter.Substring(0, parameter.Length - 1);
        }
        g.DrawString(parameter, ldc.LittleFont, brush, l.X + ldc.StringPoint[0].X, l.Y + ldc.StringPoint[0].Y);
      }
      PreviousTextBrush = brush;
    }

    /// <summary>
    /// No comment or value text is drawn for this element.
    /// </summary>
    protected override void DrawComment(Graphics g, Point current)
    {
    }

    protected override void DrawValue(Graphics g, Point current)
    {

    }

    public override void DrawIndex(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      SolidBrush brush = TextBrush;
      // The offsets scale with bmpSize: with 40 the SV label sits 4 pixels right and 30 down.
      g.DrawString(SV.SymbolicName, ldc.LittleFont, brush, ldc.bmpSize / 4 - 6 + l.X, ldc.bmpSize / 4 + 20 + l.Y);
      PreviousTextBrush = brush;
    }

    #endregion
  }

}
