/*
 * Plots named data series as line graphs inside a WinForms control, drawing into an off-screen
 * bitmap that OnPaint copies to the screen. Each series lives at one index across a set of
 * parallel lists, and GetNameItem maps a name to that index. MarkDraw has to run first: it clears
 * the bitmap, measures label widths to size the borders, draws the title, axes and dotted grids,
 * and sets drawmark, without which FunctionDraw draws nothing. After that, the property setters
 * and the add, remove and range methods redraw by calling MarkDraw and then FunctionDrawAll.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
  /// <summary>
  /// Input record for one series: its points, name, colour, the comment shown right of the plot,
  /// its vertical range, and the step between horizontal grid lines, where 0 draws no grid or
  /// labels for that series.
  /// </summary>
  public class FunctionDatas
  {
    public List<FData> dataslist = new List<FData>();

    public String name = "";

    public Color color;

    public String comment = "";

    public Double maxordinata;

    public Double minordinata;

    public Double ordinatamark;
  }

  public class Function : UserControl
  {
    private int oldWidth;
    private int oldHeight;
    /// <summary>
    /// False until MarkDraw has run once. Until then the setters do not redraw axes, and
    /// FunctionDraw skips drawing.
    /// </summary>
    private bool drawmark;

    public string TitleText = "";

    /// <summary>
    /// Horizontal range shared by every series, in data units.
    /// </summary>
    double minabcissza;
    double maxabcissza;

    /// <summary>
    /// Spacing of the vertical grid lines. MarkDraw replaces 0 with a computed step and keeps it,
    /// so later range changes reuse that step.
    /// </summary>
    double abcisszamark;

    /// <summary>
    /// Changing Width first goes through OnResize, which replaces the bitmap with a blank one, so
    /// the redraw here paints onto the new buffer.
    /// </summary>
    public int controlwidth
    {
      get { return this.Width; }
      set
      {
        this.Width = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
    }
    public int controlheight
    {
      get { return this.Height; }
      set
      {
        this.Height = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
    }

    public double minabcisszavalue
    {
      get { return minabcissza; }
      set
      {
        minabcissza = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
    }
    public double maxabcisszavalue
    {
      get { return maxabcissza; }
      set
      {
        maxabcissza = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
    }
    public double abcisszamarkvalue
    {
      get { return abcisszamark; }
      set
      {
        abcisszamark = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
    }

    /// <summary>
    /// Left, right and top/bottom margins in pixels around the plot area; MarkDraw recomputes them
    /// from label and comment sizes.
    /// </summary>
    int BorderXN;
    int BorderXP;
    int BorderY;

    Bitmap bitmapBuffer;
    Graphics graphicsBuffer;

    public Color color = Color.DarkGray;

    /// <summary>
    /// Pixel position of the previous point, carried between loop passes in FunctionDraw so each
    /// segment can be drawn.
    /// </summary>
    int savexx;
    int saveyy;

    /// <summary>
    /// Parallel per-series lists: index i in each list belongs to the same series, so every add or
    /// remove must touch all of them in the same order. kozepylist is rebuilt by KozepYRecalculate
    /// rather than appended by AddFunctionList.
    /// </summary>
    List<List<FData>> datalist;
    List<string> namelist;
    List<Color> colorlist;
    List<string> commentlist;
    /// <summary>
    /// Per-series width of the left-hand tick-label column (N) and height of the comment line on
    /// the right (P).
    /// </summary>
    List<int> textwidhtlistN;
    List<int> textwidhtlistP;
    List<Double> minordinatalist;
    List<Double> maxordinatalist;
    List<Double> ordinatamarklist;
    /// <summary>
    /// kozepx is the pixel column of abscissa zero; kozepylist holds each series' pixel row for
    /// ordinate zero.
    /// </summary>
    int kozepx;
    List<int> kozepylist;

    SolidBrush myBrush = new SolidBrush(Color.Green);
    Pen myPen = new Pen(SystemColors.ControlDarkDark);

    private System.ComponentModel.IContainer components = null;

    public Function()
    {
      this.DoubleBuffered = Config.DoubleBuffered;
      InitializeComponent();

      // New fields are 0 here, so the borders start at 20 pixels until MarkDraw measures them.
      if (BorderXN == 0) BorderXN = 20;
      if (BorderXP == 0) BorderXP = 20;
      if (BorderY == 0) BorderY = 20;

      datalist = new List<List<FData>>();
      namelist = new List<string>();
      colorlist = new List<Color>();
      commentlist = new List<string>();
      maxordinatalist = new List<double>();
      minordinatalist = new List<double>();
      ordinatamarklist = new List<double>();
      kozepylist = new List<int>();

      textwidhtlistP = new List<int>();
      textwidhtlistN = new List<int>();

      if (bitmapBuffer != null)
      {
        bitmapBuffer.Dispose();
        bitmapBuffer = null;
      }
      if (graphicsBuffer != null)
      {
        graphicsBuffer.Dispose();
        graphicsBuffer = null;
      }
      // The first buffer matches the control's size at this point; OnResize replaces it when the
      // size changes.
      bitmapBuffer = new Bitmap(this.Width, this.Height);
      graphicsBuffer = Graphics.FromImage(bitmapBuffer);

    }

    public void AddFunctionList(FunctionDatas functiondata)
    {
      // A series with the same name is removed first, so adding replaces it and moves it to the
      // end of the lists.
      RemoveFunctionList(functiondata.name);

      // The List itself is stored, not copied, so later changes to the caller's dataslist show up
      // on the next redraw.
      datalist.Add(functiondata.dataslist);
      namelist.Add(functiondata.name);
      colorlist.Add(functiondata.color);
      ordinatamarklist.Add(functiondata.ordinatamark);
      maxordinatalist.Add(functiondata.maxordinata);
      minordinatalist.Add(functiondata.minordinata);
      commentlist.Add(functiondata.comment);

      Ordinatatextmeasure();

      int textwidthaddN = 0;
      for (int i = 0; i < textwidhtlistN.Count; i++)
      {
        textwidthaddN += Convert.ToInt32(textwidhtlistN[i]);
      }

      // If the new series changes the width of the label columns or of the comment column, the
      // borders move and everything is redrawn. Otherwise only the new series is drawn on top of
      // the current picture.
      if (BorderXN != textwidthaddN || OrdinataCommentmeasure() != BorderXP)
      {
        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
      else
      {
        FunctionDraw(functiondata.name);
      }
    }

    public double Getmaxabcissza(string name)
    {
      // An unknown name or an empty series returns this sentinel unchanged; the other getters
      // follow the same pattern, with the sign matching their direction.
      double maxabcisszaloc = -999999999999;
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        for (int i = 0; i < datalist[idx].Count; i++)
        {
          if (datalist[idx][i].abcisszadata > maxabcisszaloc)
          {
            maxabcisszaloc = datalist[idx][i].abcisszadata;
          }
        }
        return maxabcisszaloc;
      }
      else
      {
        return maxabcisszaloc;
      }
    }
    public double Getminabcissza(string name)
    {
      double minabcisszaloc = 999999999999;
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        for (int i = 0; i < datalist[idx].Count; i++)
        {
          if (datalist[idx][i].abcisszadata < minabcisszaloc)
          {
            minabcisszaloc = datalist[idx][i].abcisszadata;
          }
        }
        return minabcisszaloc;
      }
      else
      {
        return minabcisszaloc;
      }
    }

    public double Getminordinata(string name)
    {
      double minordinataloc = 999999999999;
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        for (int i = 0; i < datalist[idx].Count; i++)
        {
          if (datalist[idx][i].ordinatadata < minordinataloc)
          {
            minordinataloc = datalist[idx][i].ordinatadata;
          }
        }
        return minordinataloc;
      }
      else
      {
        return minordinataloc;
      }
    }
    public double Getmaxordinata(string name)
    {
      double maxordinataloc = -999999999999;
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        for (int i = 0; i < datalist[idx].Count; i++)
        {
          if (datalist[idx][i].ordinatadata > maxordinataloc)
          {
            maxordinataloc = datalist[idx][i].ordinatadata;
          }
        }
        return maxordinataloc;
      }
      else
      {
        return maxordinataloc;
      }
    }

    public double Getmaxabcisszaall()
    {
      // Scans every point of every series; with no points at all, the sentinel comes back.
      double maxabcisszaloc = -999999999999;
      for (int j = 0; j < datalist.Count; j++)
      {
        for (int i = 0; i < datalist[j].Count; i++)
        {
          if (datalist[j][i].abcisszadata > maxabcisszaloc)
          {
            maxabcisszaloc = datalist[j][i].abcisszadata;
          }
        }
      }
      return maxabcisszaloc;
    }
    public double Getminabcisszaall()
    {
      double minabcisszaloc = 999999999999;
      for (int j = 0; j < datalist.Count; j++)
      {
        for (int i = 0; i < datalist[j].Count; i++)
        {
          if (datalist[j][i].abcisszadata < minabcisszaloc)
          {
            minabcisszaloc = datalist[j][i].abcisszadata;
          }
        }
      }
      return minabcisszaloc;
    }

    public double Getmaxordinataall()
    {
      double maxordinataloc = -999999999999;
      for (int j = 0; j < datalist.Count; j++)
      {
        for (int i = 0; i < datalist[j].Count; i++)
        {
          if (datalist[j][i].ordinatadata > maxordinataloc)
          {
            maxordinataloc = datalist[j][i].ordinatadata;
          }
        }
      }
      return maxordinataloc;
    }
    public double Getminordinataall()
    {
      double minordinataloc = 999999999999;
      for (int j = 0; j < datalist.Count; j++)
      {
        for (int i = 0; i < datalist[j].Count; i++)
        {
          if (datalist[j][i].ordinatadata < minordinataloc)
          {
            minordinataloc = datalist[j][i].ordinatadata;
          }
        }
      }
      return minordinataloc;
    }

    /// <summary>
    /// Subtracting from both bounds slides the window. A range of -10..10 shifted by 5 becomes
    /// -15..5, so a point at 0 moves from the middle to three quarters of the way up.
    /// </summary>
    public void SetOrdinataShift(string name, double value)
    {
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        maxordinatalist[idx] = maxordinatalist[idx] - value;
        minordinatalist[idx] = minordinatalist[idx] - value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
        return;
      }
    }

    /// <summary>
    /// Unknown names are ignored and nothing is redrawn.
    /// </summary>
    public void SetMaxOrdinata(string name, double value)
    {
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        maxordinatalist[idx] = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
        return;
      }
    }
    public void SetMinOrdinata(string name, double value)
    {
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        minordinatalist[idx] = value;

        if (drawmark) MarkDraw();
        FunctionDrawAll();
        return;
      }
    }

    /// <summary>
    /// Does nothing for an unknown name. Otherwise it removes the entry at the same index from
    /// every list and redraws.
    /// </summary>
    public void RemoveFunctionList(string name)
    {
      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        datalist.RemoveAt(idx);
        namelist.RemoveAt(idx);
        colorlist.RemoveAt(idx);
        commentlist.RemoveAt(idx);
        maxordinatalist.RemoveAt(idx);
        minordinatalist.RemoveAt(idx);
        ordinatamarklist.RemoveAt(idx);
        kozepylist.RemoveAt(idx);

        if (drawmark) MarkDraw();
        FunctionDrawAll();
      }
    }

    /// <summary>
    /// Linear search that keeps the last match and returns -1 when the name is absent.
    /// </summary>
    int GetNameItem(string name)
    {
      int idx = -1;
      for (int i = 0; i < namelist.Count; i++)
      {
        if (namelist[i].ToString() == name)
        {
          idx = i;
        }
      }
      return idx;
    }

    /// <summary>
    /// Empties the series lists without redrawing, so the bitmap keeps showing the old picture
    /// until the next redraw.
    /// </summary>
    public void RemoveAllFunctionList()
    {
      datalist.Clear();
      namelist.Clear();
      colorlist.Clear();
      commentlist.Clear();
      maxordinatalist.Clear();
      minordinatalist.Clear();
      ordinatamarklist.Clear();
      kozepylist.Clear();
    }

    /// <summary>
    /// Releases the buffer, graphics, brush and pen when the window handle goes away. In each line
    /// below only the Clear is guarded, and the null assignment runs regardless.
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      if (bitmapBuffer != null) bitmapBuffer.Dispose();
      if (graphicsBuffer != null) graphicsBuffer.Dispose();
      if (myBrush != null) myBrush.Dispose();
      if (myPen != null) myPen.Dispose();

      if (datalist != null) datalist.Clear(); datalist = null;
      if (namelist != null) namelist.Clear(); namelist = null;
      if (colorlist != null) colorlist.Clear(); colorlist = null;
      if (commentlist != null) commentlist.Clear(); commentlist = null;
      if (maxordinatalist != null) maxordinatalist.Clear(); maxordinatalist = null;
      if (minordinatalist != null) minordinatalist.Clear(); minordinatalist = null;
      if (ordinatamarklist != null) ordinatamarklist.Clear(); ordinatamarklist = null;
      if (kozepylist != null) kozepylist.Clear(); kozepylist = null;

      base.OnHandleDestroyed(e);
    }

    /// <summary>
    /// All drawing happens in the bitmap elsewhere; painting only copies it.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.DrawImage(bitmapBuffer, 0, 0);
      base.OnPaint(e);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);
    }

    protected override void OnResize(EventArgs e)
    {
      // The buffer is rebuilt only on a real size change, and is at least 1x1 because Bitmap
      // rejects zero dimensions. The new bitmap starts blank and is not redrawn here.
      if (oldWidth != this.Width || oldHeight != this.Height)
      {
        oldWidth = this.Width; oldHeight = this.Height;
        if (bitmapBuffer != null)
        {
          bitmapBuffer.Dispose();
          bitmapBuffer = null;
        }
        if (graphicsBuffer != null)
        {
          graphicsBuffer.Dispose();
          graphicsBuffer = null;
        }
        bitmapBuffer = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
        graphicsBuffer = Graphics.FromImage(bitmapBuffer);

        base.OnResize(e);
      }
    }


    void FunctionDraw(string name)
    {
      // The zero rows are recomputed first so they match the current height, borders and ordinate
      // ranges.
      KozepYRecalculate();

      int idx = GetNameItem(name);
      if (idx >= 0)
      {
        {
          // The series colour passes through ForeColor into the pen and, for the comment text,
          // into the brush.
          this.ForeColor = colorlist[idx];
          if (drawmark)
          {
            if (myPen != null) myPen.Dispose();
            myPen = new Pen(this.ForeColor);
            int textpos;
            for (int j = 0; j < datalist[idx].Count; j++)
            {
              // Data maps to pixels by scaling from the zero column and row. With Width 400,
              // BorderXN 30, BorderXP 50 and range -10..30, kozepx is 110 and x = 10 lands at 110
              // + 320*10/40 = 190. With Height 300, BorderY 20 and ordinate range -5..15, the zero
              // row is 215 and y = 10 lands at 215 - 260*10/20 = 85.
              int xx = (int)(kozepx + ((this.Width - BorderXN - BorderXP) * datalist[idx][j].abcisszadata
                / (maxabcissza - minabcissza)));
              int yy = (int)(kozepylist[idx] - ((this.Height - BorderY - BorderY) * datalist[idx][j].ordinatadata
                / (maxordinatalist[idx] - minordinatalist[idx])));
              if (j != 0)
              {
                // A segment is drawn when either endpoint lies inside both ranges. Segments with
                // both ends outside are skipped, and the part of a drawn segment beyond the
                // borders is not cut off here.
                if (
                     (datalist[idx][j - 1].abcisszadata >= minabcissza && datalist[idx][j - 1].abcisszadata <= maxabcissza &&
                      datalist[idx][j - 1].ordinatadata >= minordinatalist[idx] && datalist[idx][j - 1].ordinatadata <= maxordinatalist[idx]) ||

                     (datalist[idx][j].abcisszadata >= minabcissza && datalist[idx][j].abcisszadata <= maxabcissza &&
                      datalist[idx][j].ordinatadata <= maxordinatalist[idx] && datalist[idx][j].ordinatadata >= minordinatalist[idx])
                   )
                {
                  graphicsBuffer.DrawLine(myPen, savexx, saveyy,
                    xx, yy);
                }
              }
              savexx = xx; saveyy = yy;
            }
            textpos = 0;
            // Comments stack down the right margin: each one starts below the heights of the
            // earlier series' comments, and empty comments add 0.
            for (int i = 0; i < idx; i++)
            {
              textpos += Convert.ToInt32(textwidhtlistP[i]);
            }
            myBrush.Color = this.ForeColor;
            graphicsBuffer.DrawString(commentlist[idx],
              this.Font, myBrush, new Point(this.Width - BorderXP + 1, BorderY + textpos));
            this.Invalidate();
          }
        }
      }

    }
    void FunctionDrawAll()
    {
      // Refresh after each series forces an immediate repaint, so the series appear one by one.
      for (int i = 0; i < datalist.Count; i++)
      {
        FunctionDraw(namelist[i]);
        this.Refresh();
      }
      this.Invalidate();
    }

    public void MarkDraw()
    {
      this.BackColor = color;
      this.ForeColor = Color.Black;
      // Axes and title are drawn in black; the background colour comes from the public color
      // field.
      if (myPen != null) myPen.Dispose();
      myBrush.Color = this.ForeColor;
      myPen = new Pen(this.ForeColor);

      graphicsBuffer.Clear(this.BackColor);

      // Borders are sized from the measured labels before anything is positioned: the left from
      // the summed label columns, the right from the widest comment, and the top and bottom from a
      // text height plus 4.
      Ordinatatextmeasure();
      int textwidthaddN = 0;
      for (int i = 0; i < textwidhtlistN.Count; i++)
      {
        textwidthaddN += Convert.ToInt32(textwidhtlistN[i]);
      }
      BorderXN = textwidthaddN;
      BorderXP = OrdinataCommentmeasure();

      BorderY = Convert.ToInt32(graphicsBuffer.MeasureString("fjlyA", this.Font).Height) + 4;

      // Pixel column of abscissa zero; in the FunctionDraw example, -1*320*(-10)/40 + 30 = 110.
      // When minabcissza is above 0, this column lies left of the plot area.
      kozepx = (int)(-1 * (this.Width - BorderXN - BorderXP) * minabcissza / (maxabcissza - minabcissza)) + BorderXN;
      graphicsBuffer.DrawLine(myPen, kozepx, BorderY, kozepx, this.Height - BorderY);
      graphicsBuffer.DrawString(0.ToString(), this.Font, myBrush, kozepx - 3, this.Height - BorderY + 2);
      // Centres the title: a 100-pixel title in a 400-pixel control starts at x = 150.
      int txtstart = (this.Width - Convert.ToInt32(graphicsBuffer.MeasureString(TitleText, this.Font).Width)) / 2;
      graphicsBuffer.DrawString(TitleText, this.Font, myBrush, txtstart, 1);

      // A zero step becomes a tenth of the range, rounded by Convert.ToInt64, so a range of 40
      // gives 4. A range of 3 gives 0.3, which rounds to 0, and the next line turns that into 1.
      if (abcisszamark == 0) abcisszamark = Convert.ToInt64((maxabcissza - minabcissza) / 10);
      if (abcisszamark == 0) abcisszamark = 1;
      // Vertical grid lines go at each negative multiple of the step down to minabcissza, then at
      // each positive multiple up to maxabcissza. Each line is made of 2-pixel dashes every 4
      // pixels, with its value printed below the plot.
      for (int i = 1; (-i * abcisszamark) >= minabcissza; i++)
      {
        int xx = (int)(kozepx + (this.Width - BorderXN - BorderXP) * (-i * abcisszamark)
          / (maxabcissza - minabcissza));
        for (int k = BorderY / 4; k < (this.Height - BorderY) / 4; k++)
        {
          graphicsBuffer.DrawLine(myPen, xx, k * 4, xx, k * 4 + 1);
          graphicsBuffer.DrawString((-i * abcisszamark).ToString(),
            this.Font, myBrush, xx - 9, this.Height - BorderY + 2);
        }
      }
      for (int i = 1; (i * abcisszamark) <= maxabcissza; i++)
      {
        int xx = (int)(kozepx + (this.Width - BorderXN - BorderXP) * (i * abcisszamark)
          / (maxabcissza - minabcissza));
        for (int k = BorderY / 4; k < (this.Height - BorderY) / 4; k++)
        {
          graphicsBuffer.DrawLine(myPen, xx, k * 4, xx, k * 4 + 1);
          graphicsBuffer.DrawString((i * abcisszamark).ToString(),
            this.Font, myBrush, xx - 9, this.Height - BorderY + 2);
        }
      }

      // Horizontal grids are drawn per series and only for series with a nonzero step. Each
      // series' labels sit in their own column, offset by the widths of the earlier series'
      // columns.
      for (int i = 0; i < ordinatamarklist.Count; i++)
      {
        if (ordinatamarklist[i] != 0)
        {
          this.ForeColor = colorlist[i];
          myPen.Dispose();
          myBrush.Color = this.ForeColor;
          myPen = new Pen(this.ForeColor);
          int textpos = 0;
          for (int k = 0; k < i; k++)
          {
            textpos += Convert.ToInt32(textwidhtlistN[k]);
          }
          KozepYRecalculate();
          for (int j = 1; (-j * ordinatamarklist[i]) >= minordinatalist[i]; j++)
          {
            int yy = (int)(kozepylist[i] - ((this.Height - BorderY - BorderY) * (-j * ordinatamarklist[i])
              / (maxordinatalist[i] - minordinatalist[i])));
            for (int k = BorderXN / 4; k < (this.Width - BorderXP) / 4; k++)
            {
              graphicsBuffer.DrawLine(myPen, k * 4, yy, k * 4 + 1, yy);
            }
            graphicsBuffer.DrawString((-j * ordinatamarklist[i]).ToString(),
              this.Font, myBrush, textpos, yy - 6);
          }
          for (int j = 1; (j * ordinatamarklist[i]) <= maxordinatalist[i]; j++)
          {
            int yy = (int)(kozepylist[i] - ((this.Height - BorderY - BorderY) * (j * ordinatamarklist[i])
              / (maxordinatalist[i] - minordinatalist[i])));
            for (int k = BorderXN / 4; k < (this.Width - BorderXP) / 4; k++)
            {
              graphicsBuffer.DrawLine(myPen, k * 4, yy, k * 4 + 1, yy);
            }
            graphicsBuffer.DrawString((j * ordinatamarklist[i]).ToString(),
              this.Font, myBrush, textpos, yy - 6);
          }
          // The series' zero line runs solid across the plot and is labelled 0 in its column.
          graphicsBuffer.DrawLine(myPen, BorderXN, kozepylist[i], this.Width - BorderXP, kozepylist[i]);
          graphicsBuffer.DrawString(0.ToString(), this.Font, myBrush, textpos, kozepylist[i] - 6);
        }
      }
      // From here on, the setters and the add and remove methods redraw the axes before the
      // series.
      drawmark = true;
      this.Invalidate();
    }

    void KozepYRecalculate()
    {
      kozepylist.Clear();
      for (int i = 0; i < namelist.Count; i++)
      {
        // Row for ordinate zero: the plot bottom minus the share of plot height that lies below
        // zero. With Height 300, BorderY 20 and range -5..15, this is 260 + 260*(-5)/20 + 20 =
        // 215.
        int kozepy = (int)(this.Height - BorderY - BorderY + (this.Height
            - BorderY - BorderY) * (minordinatalist[i]) /
            (maxordinatalist[i] - minordinatalist[i]))
            + BorderY;
        kozepylist.Add(kozepy);
      }
    }

    void Ordinatatextmeasure()
    {
      // Width of each series' tick-label column: the widest label among its multiples and 0, plus
      // 2. A series with step 0 gets 2.
      textwidhtlistN.Clear();
      for (int i = 0; i < ordinatamarklist.Count; i++)
      {
        int maxordinata = 0;
        if (ordinatamarklist[i] != 0)
        {
          for (int j = 1; (-j
              * ordinatamarklist[i]) >= minordinatalist[i]; j++)
          {
            for (int k = BorderXN / 4; k < (this.Width - BorderXP) / 4; k++)
            {
              if (maxordinata < graphicsBuffer.MeasureString((-j
                 * ordinatamarklist[i]).ToString(), this.Font).Width)
              {
                maxordinata = Convert.ToInt32(graphicsBuffer.MeasureString((-j
                  * ordinatamarklist[i]).ToString(), this.Font).Width);
              }
            }
          }
          for (int j = 1; (j
              * ordinatamarklist[i]) <= maxordinatalist[i]; j++)
          {
            for (int k = BorderXN / 4; k < (this.Width - BorderXP) / 4; k++)
            {
              if (maxordinata < graphicsBuffer.MeasureString((j
                 * ordinatamarklist[i]).ToString(), this.Font).Width)
              {
                maxordinata = Convert.ToInt32(graphicsBuffer.MeasureString((j
                  * ordinatamarklist[i]).ToString(), this.Font).Width);
              }
            }
          }
          if (maxordinata < graphicsBuffer.MeasureString(0.ToString(), this.Font).Width)
          {
            maxordinata = Convert.ToInt32(graphicsBuffer.MeasureString(0.ToString(), this.Font).Width);
          }
        }
        textwidhtlistN.Add(maxordinata + 2);
      }
      this.Invalidate();
    }

    int OrdinataCommentmeasure()
    {
      // Records one comment height per series (0 for an empty comment) and returns the widest
      // comment plus 4, or 4 when no series has a comment.
      int maxcomment = 0;
      textwidhtlistP.Clear();
      for (int i = 0; i < commentlist.Count; i++)
      {
        if (commentlist[i].Length > 0)
        {
          textwidhtlistP.Add(Convert.ToInt32(graphicsBuffer.MeasureString(commentlist[i], this.Font).Height) + 2);
          if (maxcomment < graphicsBuffer.MeasureString(commentlist[i], this.Font).Width)
          {
            maxcomment = Convert.ToInt32(graphicsBuffer.MeasureString(commentlist[i], this.Font).Width);
          }
        }
        else
        {
          textwidhtlistP.Add(0);
        }
      }
      return (maxcomment + 4);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup: DPI-based autoscaling and the control name.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Name = "Function";
      this.ResumeLayout(false);
    }
  }

}
