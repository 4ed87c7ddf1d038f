/*
 * Provides single-cell comparison contacts drawn like relays: power enters on edge 3, and the
 * contact is not a flow source. Painting fills a background, draws a box with leads, writes the
 * mnemonic from the first entry of CommandList, and splits the fName label into a name and a
 * parameter, with the SV label below. The active state is read live from PLC memory.
 * ActiveArguments resolves integer words, ActiveArgumentsDouble resolves two-word floating values,
 * and CompareRelay turns the integer pair into an equality test.
 */
using TelmeDor;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using AlnoTo;
using System.Collections.Generic;
using System.Drawing;

namespace MelbeDor.Elements
{
  public class CompareRelayBase : Feet1Arg2
  {
    /// <summary>
    /// Uses the relay edge refresh instead of the inherited one.
    /// </summary>
    public override void RefreshEdgeValues()
    {
      RelayRefreshEdgeValues();
    }
    public override void SetEdgeValues(int index)
    {
      // Only edge 3 is stored; requests for any other edge index are ignored.
      if (index == 3)
        base.SetEdgeValues(index);
    }

    #region CONSTRUCTOR

    public CompareRelayBase(LadderDiagramCtrl par)
      : base(par)
    {
      ldc = par;
      // Only neighbour slots 1 and 3 are enabled.
      NeighBourEnabled = new bool[] { false, true, false, true };
      fName.TypeEnable.Register = true;
      fName.TypeEnable.RegisterAndOffset = true;
      SV.TypeEnable.Register = true;
      SV.TypeEnable.Constant = true;
      SV.TypeEnable.RegisterAndOffset = true;
      fIsFlowSource = false;
    }

    #endregion

    #region DRAWING
    protected override void DrawBackground(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      int lx = l.X;
      int ly = l.Y;
      SolidBrush brush = WhiteBrush;
      if (GetIsSelected())
        brush = YellowBrush;
      // The fill covers one bmpSize square, and the base background is drawn on top of it
      // afterwards.
      g.FillRectangle(brush, new Rectangle(l.X, l.Y, ldc.bmpSize, ldc.bmpSize));
      base.DrawBackground(g, current);
    }


    protected override void DrawImage(Graphics g, Point current)
    {
      base.DrawImage(g, current);

      Point l = PaintLocation(current);

      int x = l.X;
      int y = l.Y;
      Pen mainPen = BlackPen;
      Pen edgePen = BlackPen;
      // The left lead turns green whenever edge 3 is powered. The box and the right lead turn
      // green only when Active is also true, so a false comparison shows a powered input with a
      // black output.
      if (fEdgeValues[3])
      {
        edgePen = GreenPen;
      }
      if (fEdgeValues[3] && Active == true)
      {
        mainPen = GreenPen;
      }
      DrawRectangle(mainPen, x + ldc.left, y + ldc.top, ldc.right - ldc.left, ldc.bottom - ldc.top, g, true, false);
      DrawLine(edgePen, x, y + ldc.mid, x + ldc.left - 1, y + ldc.mid, g, true);
      DrawLine(mainPen, x + ldc.right + 1, y + ldc.mid, x + ldc.bmpSize - 1, y + ldc.mid, g, true);
      // CommandList builds a new command on every access, so each repaint creates one just to read
      // its mnemonic.
      g.DrawString(CommandList[0].MnemonicCommandName, ldc.BigFont, BlackBrush, x + ldc.StringPoint[2].X, y + ldc.StringPoint[2].Y);
    }

    protected override void DrawActiveState(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      int x = l.X;
      int y = l.Y;
      // Filling is skipped when the green brush is transparent.
      if ((Active == true) && (GreenBrush.Color != Color.Transparent))
        g.FillRectangle(GreenBrush, x + ldc.left, y + ldc.top, ldc.right - ldc.left, ldc.bottom - ldc.top);
    }

    protected override void DrawName(Graphics g, Point current)
    {
      Point l = PaintLocation(current);
      SolidBrush brush = TextBrush;
      string name = "";
      string parameter = "";
      // Colons are tried first, and commas only when no colon is present; the separator stays at
      // the front of the parameter. For example, "D100:5" gives name "D100" and parameter ":5",
      // "A:B:C" gives "A" and ":B:C", and "X1" stays whole with no parameter.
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
        // Characters are trimmed one at a time until the name fits the cell width. The parameter
        // is limited to the width left to the right of its own anchor.
        while (g.MeasureString(name, ldc.LittleFont).Width > ldc.bmpSize)
        {
          name = name.Substring(0, name.Length - 1);
        }
        g.DrawString(name, ldc.LittleFont, brush, l.X + ldc.StringPoint[0].X, l.Y + ldc.StringPoint[0].Y);
      }
      if (parameter != "")
      {
        while (g.MeasureString(parameter, ldc.LittleFont).Width > (ldc.bmpSize - ldc.StringPoint[1].X))
        {
          parameter = parameter.Substring(0, parameter.Length - 1);
        }
        g.DrawString(parameter, ldc.LittleFont, brush, l.X + ldc.StringPoint[1].X, l.Y + ldc.StringPoint[1].Y);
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
      // The SV label is drawn at the fourth text anchor.
      g.DrawString(SV.SymbolicName, ldc.LittleFont, brush, l.X + ldc.StringPoint[3].X, l.Y + ldc.StringPoint[3].Y);
      PreviousTextBrush = brush;
    }
    #endregion
    /// <summary>
    /// Resolves both comparison values as integers. fName needs a non-negative address, and the
    /// value stored there is read from PlcMemory. SV is dereferenced only when it is a register;
    /// otherwise its BinaryCodedAddressPlusOffset is used as it stands. Example: fName at address
    /// 10 holding 7 and SV a register at 20 holding 7 give bca 7 and index 7. Any exception yields
    /// zeros and false.
    /// </summary>
    protected bool ActiveArguments(out int bca, out int index)
    {
      try
      {
        bca = fName.BinaryCodedAddressPlusOffset;
        index = SV.BinaryCodedAddressPlusOffset;
        if (bca < 0)
          return false;
        bca = AlnoTo.PLC.PLCStates.PlcMemory[bca];
        if (SV.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
          index = AlnoTo.PLC.PLCStates.PlcMemory[index];
        return true;
      }
      catch
      {
        bca = 0;
        index = 0;
        return false;
      }
    }
    /// <summary>
    /// Each floating value comes from two consecutive memory words, ibca and ibca+1, which
    /// FloatConverter combines into a double. SV supplies its own word pair when it is a register
    /// and its DoubleConstant when it is a double constant. Any other SV type returns false.
    /// </summary>
    protected bool ActiveArgumentsDouble(out double bca, out double index)
    {
      try
      {
        int ibca = fName.BinaryCodedAddressPlusOffset;
        index = SV.DoubleConstant;
        bca = 0D;
        if (ibca < 0)
          return false;
        FloatConverter fc1 = new FloatConverter(AlnoTo.PLC.PLCStates.PlcMemory[ibca], AlnoTo.PLC.PLCStates.PlcMemory[ibca + 1]);
        bca = fc1.dVal;
        if (SV.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
        {
          int ibca1 = SV.BinaryCodedAddressPlusOffset;
          FloatConverter fc = new FloatConverter(AlnoTo.PLC.PLCStates.PlcMemory[ibca1], AlnoTo.PLC.PLCStates.PlcMemory[ibca1 + 1]);
          index = fc.dVal;
        }
        else if (SV.PlcArgType != PlcArg.PlcArgTypeEnum.DoubleConstant)
          return false;
        return true;
      }
      catch
      {
        bca = 0D;
        index = 0D;
        return false;
      }
    }
  }
  internal class CompareRelay : CompareRelayBase
  {
    /// <summary>
    /// Active is true only when both arguments resolve and the value at fName equals SV. A negative
    /// or unreadable address counts as inactive.
    /// </summary>
    public override bool Active
    {
      get
      {
        int bca, index;
        if (!ActiveArguments(out bca, out index))
          return false;
        return (bca == index);
      }
    }
    public override List<PlcCommand> CommandList
    {
      get
      {
        // This is also the list DrawImage reads the mnemonic from.
        return new List<PlcCommand> {
          new CompareRelayCmd(Tail.Value, fName, SV, LineNumber)
        };
      }
    }
    public CompareRelay(LadderDiagramCtrl par)
      : base(par)
    {
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of Value");
      ArgumentNames.Add("Data");
    }
    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // CompareRelay is the leaf of its clone chain, so a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new CompareRelay(ParentDiagram);
      return base.CloneImpl(clone);
    }
    #endregion
  }
}
