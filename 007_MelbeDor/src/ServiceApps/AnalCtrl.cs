/*
 * Renders up to NrOfLines digital traces, one per bit of the sample words returned by
 * LogicAnalyzer, with a vertical marker, per-line value labels and drag-to-scroll. A background
 * thread runs DoPainting, a loop over the States values that draws into an off-screen bitmap in
 * 50-column chunks. It then either waits for ClearScreen or, in continuous mode, advances the
 * offset by one screen width, and after each step it invokes Refresh so OnPaint copies the bitmap
 * to the screen. The mutex mut guards the bitmap, State, PaintSize and the unit fields shared by
 * both threads. The thread starts from OnHandleCreated and is stopped by KillThread when the
 * handle is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms.Design;

namespace ServiceApps
{
    class AnalCtrl : Control
    {
        
        /// <summary>
        /// Set by OnMouseDown together with MouseX, so OnMouseUp only reports a drag whose press
        /// was seen by this control.
        /// </summary>
        bool bMouseDown;
        int MouseX;
        /// <summary>
        /// Sample offset passed to drawSign as the screen position; it is changed by Offset, by a
        /// trigger in the Paint state and by continuous scrolling in the Wait state.
        /// </summary>
        int fOffset;

        /// <summary>
        /// Only OnHandleCreated sets this.
        /// </summary>
        bool bCreate;

        enum States { Wait, Paint, Resize };

        Thread PaintThread;
        /// <summary>
        /// Checked by the paint loop; KillThread sets it together with RefreshEvent so that a
        /// thread blocked in Wait wakes and leaves the loop.
        /// </summary>
        bool fKillThread;
        bool bFirstRun;
        /// <summary>
        /// True selects continuous mode, where the Wait state scrolls on by a screen width instead
        /// of blocking; a trigger seen in the Paint state switches it off.
        /// </summary>
        bool drawCont;
        States State;
        /// <summary>
        /// True while a wake-up from ClearScreen is pending; the paint thread clears it just before
        /// blocking, so RefreshEvent is set at most once per wait.
        /// </summary>
        bool clrRdy;

        Mutex mut = new Mutex();

        /// <summary>
        /// Number of samples fetched per GetAnalData call in drawSign, and the length of
        /// analTmpData.
        /// </summary>
        const int MultiBuffSize = 250;

        int fYUnit = 10;
        int fXUnit = 1;
        int fLead = 30;
        int yOffsetMain = 20;

        /// <summary>
        /// Drawn by the paint thread and shown by OnPaint; it is replaced on every Wait and Resize
        /// pass, so its readers hold mut.
        /// </summary>
        Bitmap m_BmpOffScreen;
        AutoResetEvent RefreshEvent = new AutoResetEvent(false);

        /// <summary>
        /// Lets OnPaintBackground erase only on the first paint.
        /// </summary>
        bool backPRun = true;

        NewAnalLine[] lines = new NewAnalLine[1];
        int fNrOfLines = 1;
        Label[] mtext = new Label[1];
        /// <summary>
        /// Its Position holds a negated sample offset, as MarkerVertical_IsVisible sets it to
        /// -fOffset.
        /// </summary>
        Marker markVert = new Marker(Color.Magenta, true);


        Pen WhitePen = new Pen(Color.White);
        Pen YellowPen = new Pen(Color.Yellow);
        Pen RedPen = new Pen(CalraDor.Display.ColorError);
        Color wh = Color.White;
        
        Size PaintSize = new Size(0, 0);
        
        Font analFont = new Font(FontFamily.GenericMonospace, 8, FontStyle.Regular);
        SolidBrush WhiteBrush = new SolidBrush(Color.White);
        
        /// <summary>
        /// Length of the sample ring buffer, used for wrap-around in markerRefresh and in
        /// continuous scrolling.
        /// </summary>
        int SizeOfAnalPuff;
        int[] analTmpData = new int[MultiBuffSize];

        /// <summary>
        /// Raised by OnMouseUp with the horizontal drag distance in pixels.
        /// </summary>
        public event delSetScrollVal SetScrollValue;
        public delegate void delSetScrollVal(int value);

        public AnalCtrl()
            : base()
        {
            InitLines();
            InitLabels();
            for (int i = 0; i < mtext.Length; i++)
                Controls.Add(mtext[i]);
            try
            {
                // If this throws, the error is reported through VELRETOREventClass and PaintThread
                // stays null, so OnHandleCreated never starts a painting thread.
                SizeOfAnalPuff = AlnoTo.Direct.Service.LogicAnalyzer.GetSizeOfAnalPuff();
                fKillThread = false;
                PaintThread = new Thread(DoPainting);
                PaintThread.Priority = ThreadPriority.BelowNormal;
                PaintThread.Name = "PaintAnalThread";
                bFirstRun = true;


                // bCreate is set only in OnHandleCreated, so the thread is normally started there
                // on the first handle creation.
                if (bCreate) PaintThread.Start();
            }
            catch (Exception e)
            {
                string str = TelmeDor.Config.GetMemoryException(e);
                str = str + " - " + e.StackTrace;
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "AnalCtrl(): " + str);
            }

        }
        /// <summary>
        /// Releases the GDI objects; the paint thread is stopped separately through
        /// OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_BmpOffScreen != null)
                    m_BmpOffScreen.Dispose();

                if (WhitePen != null)
                    WhitePen.Dispose();
                if (YellowPen != null)
                    YellowPen.Dispose();
                if (RedPen != null)
                    RedPen.Dispose();
                if (WhiteBrush != null)
                    WhiteBrush.Dispose();
                if (analFont != null)
                    analFont.Dispose();
                
            }

            base.Dispose(disposing);
        }



        /// <summary>
        /// Access goes through mut because the paint thread changes fOffset in the Paint and Wait
        /// states.
        /// </summary>
        public int Offset
        {
            get
            {
                int r;
                mut.WaitOne();
                r = fOffset;
                mut.ReleaseMutex();
                return r;
            }

            set
            {
                mut.WaitOne();
                fOffset = value;
                mut.ReleaseMutex();
            }
        }



        /// <summary>
        /// Guarded by mut like Offset, since drawDig and the label placement read fYUnit on the
        /// paint thread.
        /// </summary>
        public int YUnit
        {
            get
            {
                int r;
                mut.WaitOne();
                r = fYUnit;
                mut.ReleaseMutex();
                return r;
            }

            set
            {
                mut.WaitOne();
                fYUnit = value;
                mut.ReleaseMutex();
            }
        }

        public int XUnit
        {
            get
            {
                int r;
                mut.WaitOne();
                r = fXUnit;
                mut.ReleaseMutex();
                return r;
            }

            set
            {
                mut.WaitOne();
                fXUnit = value;
                mut.ReleaseMutex();
            }
        }

        

        public int Lead
        {
            get
            {
                int r;
                mut.WaitOne();
                r = fLead;
                mut.ReleaseMutex();
                return r;
            }

            set
            {
                mut.WaitOne();
                fLead = value;
                mut.ReleaseMutex();
            }
        }
    
          
        
        public bool DrawCont
        {
           
            get
            {
                return drawCont;
            }

            set
            {
                drawCont = value;
            }
        }

        /// <summary>
        /// Showing the marker places it at -fOffset and fills the labels from the sample there,
        /// while hiding it hides every label; both cases repaint at once.
        /// </summary>
        public bool MarkerVertical_IsVisible
        {
            get
            {
                return markVert.IsVisible;
            }

            set
            {
                markVert.IsVisible = value;

                if (value == true)
                {
                    markVert.Position = -fOffset;
                    markerRefresh();
                }
                else
                {
                    markerRem();
                }
                Refresh();
            }
        }

        public double MarkerVertical_Position
        {
            get
            {
                return markVert.Position;
            }

            set
            {
                markVert.Position = value;
                markerRefresh();
                Refresh();
                
                 
            }
        }

        /// <summary>
        /// Replaces the lines and labels with fNrOfLines new ones, removing the old labels from
        /// Controls first so none stay attached.
        /// </summary>
        public int NrOfLines
        {
            get
            {
                return fNrOfLines;
            }

            set
            {

                fNrOfLines = value;
                lines = new NewAnalLine[fNrOfLines];
                for (int i = 0; i < mtext.Length; i++)
                    Controls.Remove(mtext[i]);
                
                mtext = new Label[fNrOfLines];
                InitLines();
                InitLabels();
                for (int i = 0; i < mtext.Length; i++)
                    Controls.Add(mtext[i]);
                
            }


        }

        private void InitLabels()
        {
            for (int i = 0; i < fNrOfLines; i++)
            {
                this.mtext[i] = new Label();
                this.mtext[i].BackColor = Color.Black;
                this.mtext[i].ForeColor = Color.Magenta;
                this.mtext[i].Location = new System.Drawing.Point(0, (int)((i + .5) * fLead - YUnit - 1.5) + yOffsetMain);
                this.mtext[i].Width = 10;
                this.mtext[i].Font = analFont;
                this.mtext[i].Text = "0";
                this.mtext[i].Visible = false;
                
            }
        }

        /// <summary>
        /// Resets the style and position of every label and hides them; any exception is ignored.
        /// </summary>
        public void MarkerLabelColor()
        {
            try
            {
                for (int i = 0; i < fNrOfLines; i++)
                {
                    this.mtext[i].BackColor = Color.Black;
                    this.mtext[i].ForeColor = Color.Magenta;
                    this.mtext[i].Location = new System.Drawing.Point(0, (int)((i + .5) * fLead - YUnit - 1.5) + yOffsetMain);
                    this.mtext[i].Width = 10;
                    this.mtext[i].Font = analFont;
                    this.mtext[i].Visible = false;
                }
            }
            catch { }
        }

        private void markerRefresh()
        {
            // The marker Position is negated, added to the trigger time and wrapped into the ring
            // buffer. Example: Position -10, trigger time 995 and SizeOfAnalPuff 1000 give index
            // (10 + 995) % 1000 = 5.
            int newVal = AlnoTo.Direct.Service.LogicAnalyzer.GetAnalData(
                    (Convert.ToInt32(-markVert.Position) +
                    AlnoTo.Direct.Service.LogicAnalyzer.GetAnalTrigTime())
                    % SizeOfAnalPuff);

            for (int i = 0; i < fNrOfLines; i++)
            {
                if (AlnoTo.Direct.Service.LogicAnalyzer.GetAnalUsed(i) == true)
                {
                    this.mtext[i].Visible = true;
                    // Bit i of the sample word is the level of line i.
                    if (Convert.ToBoolean(newVal & (1 << i)))
                        this.mtext[i].Text = "1";
                    else
                        this.mtext[i].Text = "0";
                }
                else
                {
                    this.mtext[i].Visible = false;
                }
            }
        }

        private void markerRem()
        {
            for (int i = 0; i < mtext.Length; i++)
            {
                this.mtext[i].Visible = false;
            }
        }
        /// <summary>
        /// Holds mut so the paint thread cannot dispose or replace the bitmap while it is being
        /// saved.
        /// </summary>
        public void SaveScreen(string savename, ImageFormat imf)
        {
            mut.WaitOne();
            try
            {
                m_BmpOffScreen.Save(savename, imf);
            }
            finally
            {
                mut.ReleaseMutex();
            }
        }

        /// <summary>
        /// Wakes the paint thread from its Wait state so it builds a blank bitmap and redraws.
        /// </summary>
        public void ClearScreen()
        {
            mut.WaitOne();
            if(clrRdy==false)
                RefreshEvent.Set();

            clrRdy = true;
            mut.ReleaseMutex();
        }

        /// <summary>
        /// Number of sample columns across the bitmap; for example, width 1000 with fXUnit 1 gives
        /// 1000.
        /// </summary>
        private int NumberOfDigitsY
        {
            get
            {
                return PaintSize.Width / fXUnit;
            }
        }

        /// <summary>
        /// Plots one column of one line with single pixels: where the two levels differ it draws
        /// the whole vertical edge, otherwise one pixel at the high or low level. Rows beyond the
        /// bitmap height are skipped.
        /// </summary>
        private void drawDig(Bitmap bmp, int line, int index, bool lastV, bool value)
        {
            int x = index * fXUnit;
            int y = (int)((line + 0.5) * fLead) + yOffsetMain;
            if (y >= bmp.Height) return;
            
            if (value != lastV)
            {
                for (int i = y - fYUnit; i <= y; i++)
                {
                    bmp.SetPixel(x, i, Color.White);

                }
            }
            else if (value == true)
            {
                bmp.SetPixel(x, y - fYUnit, Color.White);
            }
            else
            {
                bmp.SetPixel(x, y, Color.White);
            }


        }

        /// <summary>
        /// Graphics-based counterpart of drawDig that draws a horizontal segment fXUnit wide, plus
        /// an edge where the level changes.
        /// </summary>
        private void DrawDigit(Graphics g, int line, int index, bool lastValue, bool value)
        {
            int x = index * fXUnit;
            int y = (int)((line + .5) * fLead) + yOffsetMain;

            if (value != lastValue)
            {
                g.DrawLine(WhitePen, x, y - fYUnit, x, y);
            }
            if (value == true)
            {
                g.DrawLine(WhitePen, x, y - fYUnit, x + fXUnit, y - fYUnit);
            }
            else
            {
                g.DrawLine(WhitePen, x, y, x + fXUnit, y);
            }
        }

        /// <summary>
        /// Draws screen columns from startY up to endY, fetching samples in MultiBuffSize chunks.
        /// It returns false early when a column reaches TTime and isR is false, so DoPainting keeps
        /// PrecX and retries the same columns on its next pass; true means the range is done.
        /// </summary>
        private bool drawSign(Bitmap bmp,int startY, int endY, bool trigged, int screenPos)
        {
            int TTime=0;
            // Columns start half a screen left of screenPos, which puts screenPos on the red
            // centre line; when triggered, TPos is added as well.
            int start = -NumberOfDigitsY / 2;
            int TPos=0;
            bool isR = false;
            bool isBl = true;
            int last = 0, newVal = 0;
            bool c = false;
            string s = "0";
            bool SoundOff = false;
            bool isLA = false;
            

            AlnoTo.Direct.Service.LogicAnalyzer.GetAnalTimeAndPos(ref TTime, ref TPos, ref isLA, ref isR, ref SoundOff);
            if (trigged == true) start += TPos;
            if (endY >= bmp.Width / fXUnit) endY = bmp.Width / fXUnit - 1;
            // Example: startY 0 and endY 51 give size 52, and the remainder check rounds MultSize
            // up from 0 to one chunk.
            int size = endY - startY + 1;
            int MultSize = size / MultiBuffSize;

            if (size % MultiBuffSize != 0)
                MultSize++;

            uint used = 0;
            // Bit j of used enables line j; lines whose bit is clear are not drawn.
            AlnoTo.Direct.Service.LogicAnalyzer.GetAnalUsedAll(ref used);

            for (int i = 0; i < MultSize; i++)
            {
                int ind = startY + screenPos + start + i * MultiBuffSize;

                // Samples at or after TTime, older than TTime minus the buffer length, or negative
                // before the buffer has filled lie outside the recorded data. isBl then turns
                // false, and since nothing sets it back, the rest of this call draws nothing.
                if (ind >= TTime)
                {
                    if (isR == true) isBl = false;
                    else return false;
                }
                else
                {
                    if (ind < TTime - SizeOfAnalPuff)
                        isBl = false;
                    if (ind < 0 && TTime < SizeOfAnalPuff)
                        isBl = false;
                }

                int retRead = size;
                int ptrRead = 0;

                if (size > MultiBuffSize) retRead = size - i * MultiBuffSize;
                // Reads up to retRead samples starting one before ind; ptrRead is returned by the
                // same call and compared with each column's index to place the yellow trigger
                // line.
                AlnoTo.Direct.Service.LogicAnalyzer.GetAnalData((ind - 1), ref retRead, ref analTmpData, ref ptrRead);

                for (int scrInd = startY + i * MultiBuffSize, anInd = 0; (scrInd < endY) && (anInd < MultiBuffSize); scrInd++, anInd++)
                {

                    ind = scrInd + screenPos + start + i * MultiBuffSize;

                    if (ind >= TTime)
                    {
                        if (isR == true) isBl = false;
                        else return false;
                    }
                    else
                    {
                        if (ind < TTime - SizeOfAnalPuff)
                            isBl = false;
                        if (ind < 0 && TTime < SizeOfAnalPuff)
                            isBl = false;
                    }


                    if (isBl == true)
                    {
                        int pos = ind;

                        if (ind > 0 && anInd < MultiBuffSize)
                        {
                            last = analTmpData[anInd + 1];
                            newVal = analTmpData[anInd];
                        }
                        else
                        {   
                            last = analTmpData[0];
                            newVal = last;
                        }

                        if (trigged == true)
                        {
                            if (pos == ptrRead)
                            {
                                Graphics gr = Graphics.FromImage(bmp);
                                DrawVerticalLine(gr, YellowPen, scrInd);
                                gr.Dispose();
                            }
                        }
                        for (int j = 0; j < fNrOfLines; j++)
                        {
                            if ((used & (1 << j)) != 0)
                            {
                                c = Convert.ToBoolean(last & (1 << j));

                                drawDig(bmp, j, scrInd, Convert.ToBoolean(newVal & (1 << j)), c);

                                // In stopped mode, the level of each line at the centre column is
                                // also written as text near the right edge.
                                if (!drawCont)
                                {
                                        if (scrInd == NumberOfDigitsY / 2)
                                        {
                                            s = "0";
                                            if (c == true) s = "1";
                                            Graphics gr = Graphics.FromImage(bmp);
                                            gr.DrawString(s, analFont, WhiteBrush, Convert.ToSingle(PaintSize.Width - 10), Convert.ToSingle((j + .5) * fLead - YUnit - 1.5) + yOffsetMain);
                                            gr.Dispose();
                                        }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        

        
        private delegate void RefreshDelegate();

        private void DrawVerticalLine(Graphics g, Pen p, int index)
        {
            g.DrawLine(p, index * fXUnit + fXUnit / 2, 0, index * fXUnit + fXUnit / 2, PaintSize.Height);
        }


        private void InitLines()
        {
            for (int i = 0; i < fNrOfLines; i++)
                lines[i] = new NewAnalLine();
        }

        /// <summary>
        /// PrecX is the next column to draw, and LPrecX counts buffer wraps in continuous mode,
        /// scaling SizeOfAnalPuff into the screen position passed to drawSign.
        /// </summary>
        private void DoPainting()
        {
            
            
            mut.WaitOne();
            // With a zero size no bitmap is made, and OnPaint draws nothing until a Resize or Wait
            // pass builds one.
            if (PaintSize.Width == 0 || PaintSize.Height == 0) m_BmpOffScreen = null;
            else
            {
	    	    m_BmpOffScreen= new Bitmap(PaintSize.Width , PaintSize.Height);
                Graphics gr = Graphics.FromImage(m_BmpOffScreen);
	    	    gr.Clear(Color.Black);
	    	    DrawVerticalLine(gr, RedPen, (PaintSize.Width / 2) );
                gr.Dispose();
            }
            
	        int PrecX = 0, LPrecX = 0;

            mut.ReleaseMutex();

            while (!fKillThread)
            {

                

	            mut.WaitOne();

                switch (State)
                {
                    case States.Paint:

                        bool tri=AlnoTo.Direct.Service.LogicAnalyzer.GetAnalTrig();

                        // A trigger during continuous mode stops scrolling: the view returns to
                        // offset 0 on a clean bitmap and is redrawn from column 0.
                        if (tri == true && drawCont == true)
                        {
                            drawCont = false;
                            fOffset = 0;
                            Graphics gr = Graphics.FromImage(m_BmpOffScreen);
                            gr.Clear(Color.Black);
                            DrawVerticalLine(gr, RedPen, PaintSize.Width / 2);
                            gr.Dispose();
                            PrecX = 0;
                            LPrecX = 0;
                        }

                        // Each successful pass draws columns PrecX to PrecX + 50 and advances by
                        // 50, so neighbouring chunks share a column; a width of 1000 takes 20
                        // passes before Wait.
                        if (drawSign(m_BmpOffScreen, PrecX, PrecX + 51, tri, fOffset + LPrecX * SizeOfAnalPuff) == true)
                            PrecX += 50;
                        
                        
                        if (PrecX >= NumberOfDigitsY)
                        {
                            State = States.Wait;
                        }

                        break;

                    case States.Wait:
                        // The mutex is released before blocking so the UI thread can still paint
                        // and call ClearScreen, which sets RefreshEvent.
                        mut.ReleaseMutex();
                        if (drawCont == false)
                        {
                            mut.WaitOne();
                            clrRdy=false;
                            mut.ReleaseMutex();
                            RefreshEvent.WaitOne();
                            LPrecX = 0;
                        }
                        else
                        {
                            // Example with a buffer of 2000 and a width of 1000: the offset goes
                            // 0, 1000, 2000, then 3000 wraps to 1000 with LPrecX 1.
                            fOffset += NumberOfDigitsY;
                            if (fOffset > SizeOfAnalPuff)
                            {
                                LPrecX++;
                                fOffset %= SizeOfAnalPuff;
                            }
                        }
                        mut.WaitOne();

                        if (!fKillThread)
                        {
                            PrecX = 0;
                            // A Resize requested while waiting is kept, so the next pass rebuilds
                            // the bitmap for the new size first.
                            if (State == States.Wait) State = States.Paint;

                            if (m_BmpOffScreen != null)
                                m_BmpOffScreen.Dispose();

                            Size SerfaceRect = new Size(PaintSize.Width , PaintSize.Height);
                            // The 1x1 minimum keeps the Bitmap constructor from throwing on a
                            // zero-sized client area.
                            if (SerfaceRect.Height < 1) SerfaceRect.Height = 1;
                            if (SerfaceRect.Width < 1) SerfaceRect.Width = 1;

                            m_BmpOffScreen = new Bitmap(SerfaceRect.Width , SerfaceRect.Height );

                            Graphics gr = Graphics.FromImage(m_BmpOffScreen);
                            gr.Clear(Color.Black);

                            DrawVerticalLine(gr, RedPen, (PaintSize.Width / 2) );
                            gr.Dispose();
                        }
                        break;

                    case States.Resize:

                        if (m_BmpOffScreen != null)
                            m_BmpOffScreen.Dispose();

                        Size r = new Size(PaintSize.Width , PaintSize.Height);
                        if (r.Height < 1) r.Height = 1;
                        if (r.Width < 1) r.Width = 1;
                        
                        m_BmpOffScreen = new Bitmap(r.Width, r.Height);

                        Graphics gr1 = Graphics.FromImage(m_BmpOffScreen);
                        gr1.Clear(Color.Black);

                        DrawVerticalLine(gr1, RedPen, (PaintSize.Width / 2) );
                        gr1.Dispose();

                    
               

                    // After a resize, painting restarts and the marker's stored picture is reset
                    // for the new size.
                    State = States.Paint;
                    
                        // Resize Marker
                        markVert.ResPicture();

                        break;
                }
                // mut is released before Invoke because Refresh runs OnPaint on the UI thread,
                // which waits on mut. Invoke blocks until that paint is done, which paces the loop
                // to the UI, and any exception from it is ignored while the loop rechecks
                // fKillThread.
                mut.ReleaseMutex();
                if (!fKillThread)
                {
                    try
                    {
                        this.Invoke(new RefreshDelegate(this.Refresh));
                    }
                    catch { }
                }
                
            }
        }

        /// <summary>
        /// Sets the stop flag and the event so that a thread blocked in Wait wakes, then aborts the
        /// thread.
        /// </summary>
        public void KillThread()
        {
            mut.WaitOne();
            fKillThread = true;
            RefreshEvent.Set();
            PaintThread.Abort();
            mut.ReleaseMutex();
        }

        /// <summary>
        /// Outside the Paint state, the marker is drawn onto the bitmap at fOffset before the copy;
        /// during Paint its picture is reset instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            mut.WaitOne();
            if (m_BmpOffScreen != null)
            {
                if (State != States.Paint)
                {
                    markVert.DrawMarker(fOffset, -1, m_BmpOffScreen, false);

                }
                else
                {
                    markVert.ResPicture();
                }

                e.Graphics.DrawImage(m_BmpOffScreen, 0, 0);
            }
            mut.ReleaseMutex();


            base.OnPaint(e);

        }

        /// <summary>
        /// Only the first call erases the background; later paints draw the bitmap straight over
        /// the old content.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (backPRun == true)
            {
                base.OnPaintBackground(e);
                backPRun = false;
            }
        }




        protected override void OnHandleDestroyed(EventArgs e)
        {
            KillThread();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// The first handle starts the thread made in the constructor. A recreated handle, after
        /// OnHandleDestroyed has stopped the old thread, needs a new Thread object because a
        /// started thread cannot be started again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            if (bFirstRun == true)
            {
                bFirstRun = false;
                if (PaintThread != null)
                    PaintThread.Start();
            }
            else if (PaintThread != null)
            {
                fKillThread = false;
                PaintThread = new Thread(DoPainting);
                PaintThread.Priority = ThreadPriority.BelowNormal;
                PaintThread.Name = "PaintAnalThread";
                PaintThread.Start();
            }
            base.OnHandleCreated(e);
        }

        protected override void OnResize(EventArgs e)
        {

            // The paint thread reads PaintSize, so it and State change under mut; ClearScreen then
            // wakes a waiting thread to carry out the resize.
            mut.WaitOne();
            PaintSize = ClientSize;


            State = States.Resize;
            mut.ReleaseMutex();
            ClearScreen();

            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
        	
            bMouseDown = true;
            MouseX = e.X;


            base.OnMouseDown(e);
        }

        /// <summary>
        /// Reports the drag distance in pixels; for example, a press at 300 and a release at 250
        /// give -50. Nothing is raised when Width is 0 or no handler is attached.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
        	

            if (bMouseDown == true)
            {
                int val = (e.X - MouseX);

                if (Width != 0 && SetScrollValue != null) SetScrollValue(val);
            }
            bMouseDown = false;
            base.OnMouseUp(e);
        }

    }
}
