/*
 * Draws the traces of several channels into an offscreen bitmap on a background thread and shows
 * that bitmap in a WinForms control. The UI side (resize, scrolling, marker and time-base changes)
 * takes scopeLock, sets Command or flags such as reDraw and measStop, and calls Continue, which
 * wakes the thread through RefreshAllEvent. The painting thread switches on Command. Resize
 * rebuilds the grid bitmap, NoOperation draws the traces in slices of about 100 pixels through
 * DrawAll and each channel's ScopeLine, and Wait either blocks until woken (stopped) or moves
 * OffsetX on by one page (running). After each pass the thread invokes Refresh on the UI thread,
 * and OnPaint draws the markers onto the offscreen bitmap and copies it to the screen. Settings
 * and data counts come from Oscilloscope calls, most wrapped so that a failing call yields 0 or a
 * fixed fallback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Globalization;
using System.Drawing.Imaging;
using AlnoTo.Direct.Service;
using TelmeDor;

namespace ServiceApps
{
    /// <summary>
    /// Control whose drawing runs on its own thread. Fields that both the painting thread and the
    /// UI thread use are mostly changed inside lock (scopeLock).
    /// </summary>
    class OscilloscopeCtrl:Control
    {
        #region private variables

        /// <summary>
        /// Set only in OnHandleCreated. It is still false when the constructor tests it, so the
        /// thread is always started from OnHandleCreated.
        /// </summary>
        private bool bCreate = false;
        /// <summary>
        /// Makes sure PaintingThread.Start runs once, because a Thread object cannot be started a
        /// second time.
        /// </summary>
        private bool bFirstRun = true;
        /// <summary>
        /// While true, DrawNet repaints the grid into the bitmap and then clears the flag, so later
        /// calls only clone the cached grid. The Resize command sets it again.
        /// </summary>
        private bool netReDraw = true;
        /// <summary>
        /// False while acquisition is running; true when the view is stopped and scrolled by hand.
        /// Start clears it, DrawAll sets it when a trigger arrives outside manual mode, and the
        /// Wait command blocks only while it is true.
        /// </summary>
        private bool measStop = true;
        private bool firstRun = true;

        /// <summary>
        /// Set when the difference marker is shown. OnPaint uses it to remove markHor1 once, when
        /// its position coincides with markHorZ.
        /// </summary>
        private bool markDrawn = false;

        /// <summary>
        /// OnPaint draws markVert using OffsetX and a time scale, and draws the two horizontal
        /// markers using MouseDeltaY.
        /// </summary>
        private Marker markVert = new Marker(Color.Magenta, true);
        private Marker markHorZ = new Marker(Color.Magenta , false);
        private Marker markHor1 = new Marker(Color.Magenta, false);

        /// <summary>
        /// Tells the next NoOperation pass to restart drawing at column 0 instead of continuing
        /// from startX.
        /// </summary>
        private bool reDraw = false;
        /// <summary>
        /// Continue signals the event only while this is false, and the thread sets it back to
        /// false just before WaitOne. Repeated Continue calls between two waits therefore release
        /// the thread only once.
        /// </summary>
        private bool clearRdy = false;
        /// <summary>
        /// Pixel column where the next drawing slice begins. It is moved on by the end column that
        /// DrawAll reports.
        /// </summary>
        private int startX = 0;
        /// <summary>
        /// Counts how many times OffsetX wrapped past NumberOfData while running. DrawAll adds
        /// countCikl * NumberOfData to its start position.
        /// </summary>
        private int countCikl = 0;

        /// <summary>
        /// Indexed by channel number in the constructor, which reads Colors[i] for each channel; it
        /// holds eight entries.
        /// </summary>
        private Color[] Colors = new Color[] { 
            Color.Cyan, 
            Color.Yellow, 
            Color.Red, 
            Color.GreenYellow ,
            Color.Orange ,
            Color.Magenta,
            Color.Pink , 
            Color.DodgerBlue };

        /// <summary>
        /// One ScopeLine per channel, drawn in array order by DrawAll. Bit i of the mask from
        /// GetTrigAndPos decides whether channel i is drawn.
        /// </summary>
        public ScopeLine[] channels;

        /// <summary>
        /// Horizontal offset in samples. Mouse drags and the running Wait pass change it in sample
        /// units.
        /// </summary>
        private double fOffsetX = 0;

        private Thread PaintingThread;

        /// <summary>
        /// State of the painting loop. The UI side writes it under scopeLock and the thread reads
        /// it at the top of each pass.
        /// </summary>
        eCmd Command = eCmd.Wait;
        object scopeLock = new object();
        /// <summary>
        /// Auto-reset, so each Set releases exactly one WaitOne in the Wait branch.
        /// </summary>
        AutoResetEvent RefreshAllEvent = new AutoResetEvent(false);

        /// <summary>
        /// Cached grid image. DrawNet returns a clone of it, which becomes m_bmpOffscreen.
        /// </summary>
        Bitmap netPicture;
        /// <summary>
        /// Bounds computed by setScroll and used to clamp mouse drags in OnMouseUp.
        /// </summary>
        private int scrollMax = 0;
        private int scrollMin = 0;

        /// <summary>
        /// Bitmap that traces and markers are drawn into. Each redraw replaces it with a fresh grid
        /// clone after disposing the old one.
        /// </summary>
        private Bitmap m_bmpOffscreen;
        private Pen netPen;
        /// <summary>
        /// Passed as the od argument of DrawAll and on to each ScopeLine.
        /// </summary>
        private bool fDotsOnly;
        /// <summary>
        /// Client size captured in OnResize; the thread sizes its bitmaps from it.
        /// </summary>
        private Size PaintSize;
        /// <summary>
        /// Refresh wrapped in a delegate so the painting thread can Invoke it on the UI thread.
        /// </summary>
        private RefreshDelegate dRefresh;
        /// <summary>
        /// Ends the painting loop. While it is set, Dispose skips releasing the bitmaps and pen.
        /// </summary>
        private bool fKillThread;

        private enum eCmd
        {
            NoOperation = 0,
            Start = 1,
            Resize = 2,
            Wait = 3
        }

        #endregion

        public OscilloscopeCtrl()
            :base()
        {

            DoubleBuffered = true;
            dRefresh = new RefreshDelegate(this.Refresh);

            // Four channels are used when Init or the channel-count query throws.
            int chCount = 4;
            try
            {
                Oscilloscope.Init();
                chCount = Oscilloscope.GetNumberOfChannels();
            }
            catch
            { }

            channels = new ScopeLine[chCount];
            for( int i= 0; i<chCount; i++)
            {
                channels[i] = new ScopeLine (i, this);
                channels[i].Color = Colors[i];
            }


            fKillThread = false ;
            
            // The thread is only created here. bCreate is still false at this point, so
            // OnHandleCreated starts the thread.
            PaintingThread = new Thread(DoPainting);
            PaintingThread.Priority = ThreadPriority.BelowNormal;

            PaintingThread.Name = "PaintOscThread";
            
            bFirstRun = true;
            if (bCreate)
                PaintingThread.Start();

        }


        #region MarkerVertikalny - zobrazit a pozicia (velka)

        /// <summary>
        /// Showing the marker sets its Position to -OffsetX; hiding it leaves Position unchanged.
        /// Refresh repaints in both cases, and OnPaint draws markers only while Command is not
        /// NoOperation.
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
                if (value)
                {
                    markVert.Position = -OffsetX;
                }
                Refresh();
            }
        }
        #endregion


        #region MarkerHorZ - zobrazit a pozicia (mala)

        /// <summary>
        /// Showing the marker sets its Position to -MouseDeltaY; hiding it leaves Position
        /// unchanged.
        /// </summary>
        public bool MarkerHorZ_IsVisible
        {
            get
            {
                return markHorZ.IsVisible;
            }
            set
            {
                markHorZ.IsVisible = value;
                if (value)
                {
                    markHorZ.Position = -MouseDeltaY;
                }
                Refresh();
            }
        }
        #endregion


        #region MarkerHorDiff- zobrazit a pozicia (mala)

        /// <summary>
        /// Showing the difference marker starts it at the zero marker's position and sets
        /// markDrawn. Once the two positions match, OnPaint removes it again.
        /// </summary>
        public bool MarkerHorDiff_IsVisible
        {
            get
            {
                return markHor1.IsVisible;
            }
            set
            {
                markHor1.IsVisible = value;
                if (value)
                {
                    markHor1.Position = markHorZ.Position;
                    markDrawn = true;
                }

                Refresh();
            }
        }
        #endregion


        #region MeasStop - flag - krivka sa kresli posuvne alebo v beznom rezine

        /// <summary>
        /// Setting the flag also recomputes the scroll bounds, because setScroll uses ManualTrig
        /// and the current data count.
        /// </summary>
        public bool MeasStop
        {
            get
            {
                return measStop;
            }
            set
            {
                measStop = value;

                setScroll();
            }
        }

        /// <summary>
        /// countPxDiv is the number of samples across the width: Width * SecPerDivX / (PixelPerDiv
        /// * SampleRate). Example: width 500, 0.01, 50 and 0.0001 give 1000. With NumberOfData
        /// 3000, scrollSub is 2000, so the bounds are centred on zero: max 1000, min -1000. In
        /// manual trigger mode the range instead runs from GetEndPos minus NumberOfData up to
        /// GetEndPos minus one page. If a rate is 0, the division gives infinity or NaN and
        /// Convert.ToInt32 throws. The catch then keeps the old bounds and raises no event.
        /// </summary>
        void setScroll()
        {
            try
            {
                double countPxDiv = this.Size.Width * SecPerDivX / (PixelPerDiv * SampleRate);
                int scrollSub = Convert.ToInt32(NumberOfData - countPxDiv);

                if (ManualTrig)
                {
                    scrollMax = Oscilloscope.GetEndPos();
                    scrollMin = scrollMax - NumberOfData;
                    scrollMax -= Convert.ToInt32(countPxDiv);
                }
                else
                {
                    scrollMax = scrollSub / 2;
                    scrollMin = -1 * scrollSub / 2;
                }
                if (SetScrollMax != null)
                    SetScrollMax(scrollMax);
                if (SetScrollMin != null)
                    SetScrollMin(scrollMin);
            }
            catch { }
        }

        /// <summary>
        /// Počet vzorků na stránku
        /// </summary>
        public int PageSample()
        {
            // Returns the samples on one page while stopped: Width / PixelPerDiv * SecPerDivX /
            // BaseSampleRate. Example: 500 / 50 * 0.01 / 0.0001 = 1000. While running it returns
            // 0, so a mouse drag does not move the offset.
            int retVal;
            if (measStop)
            {
                try
                {
                    retVal = (int)(PaintSize.Width / PixelPerDiv * SecPerDivX / BaseSampleRate);
                }
                catch
                {
                    retVal = 0;
                }
            }
            else
            {
                retVal = 0;
            }

            return retVal;
        }

        #endregion


        #region MarkerVertical_Position

        public double MarkerVertical_Position
        {
            get
            {
                return markVert.Position;
            }
            set
            {
                markVert.Position = value;
                Refresh();
            }
        }
        #endregion


        #region MarkHorZ_Position

        public double MarkHorZ_Position
        {
            get
            {
                return markHorZ.Position;
            }
            set
            {
                markHorZ.Position = value;
                Refresh();
            }
        }
        #endregion


        #region MarkHorDiff_Position

        /// <summary>
        /// Returns the zero marker's position while the difference marker is hidden.
        /// </summary>
        public double MarkHorDiff_Position
        {
            get
            {
                if (markHor1.IsVisible)
                    return markHor1.Position;
                return MarkHorZ_Position;
            }
        }
        #endregion


        #region posuv o X

        public double OffsetX
        {
            get
            {
                return fOffsetX;
            }
            // No lock is taken here; the callers that change it hold scopeLock.
            set
            {
                fOffsetX = value;
            }
        }
        #endregion



        #region nacitanie argumentu ManualTrig - stlaceny button/ aktualna vzorkovacka

        public bool ManualTrig
        {
            get
            {
                try
                {
                    return Oscilloscope.GetTriggerManual();
                }
                catch
                {
                    // A failing query counts as manual trigger, which sends setScroll and DrawAll
                    // down their manual paths.
                    return true;
                }
            }
            set
            {
                try
                {
                    Oscilloscope.SetTriggerManual(value);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// This getter and the rate getters below return 0 when the Oscilloscope call throws.
        /// Callers that divide by them must allow for that.
        /// </summary>
        public double PixelPerDiv
        {
            get
            {
                double retVal = 0;
                try
                {
                    Oscilloscope.GetPixelPerDiv(out retVal);
                }
                catch
                { }
                return retVal;
            }
        }

        public double SecPerDivX
        {
            get
            {
                double retVal = 0;
                try
                {
                    Oscilloscope.GetSecPerDivX(out retVal);
                }
                catch
                { }
                return retVal;
            }
            set
            {
                try
                {
                    Oscilloscope.SetSecPerDivX(value);
                }
                catch
                { }
                // Wakes the painting thread so the new time base is drawn. When stopped, the Wait
                // branch then starts from a fresh grid.
                Continue();
            }
        }
        #endregion


        #region clearScreen

        public void ClearScreen()
        {
                Continue();
        }
        /// <summary>
        /// The thread reads clearRdy outside the lock. Calling Continue while the thread is busy
        /// drawing makes its next WaitOne return at once.
        /// </summary>
        public void Continue()
        {
            if (!clearRdy)
            {
                RefreshAllEvent.Set();
                clearRdy = true;
            }
        }
        #endregion


        #region metoda ClrScr - vynuluje obrazovku

        /// <summary>
        /// Replaces the picture with a bare grid. When stopped, startX is set to the full width, so
        /// the next pass draws nothing and the screen stays clear. When running, reDraw restarts
        /// drawing at column 0.
        /// </summary>
        public void ClrScr()
        {
            lock (scopeLock)
            {
                if (m_bmpOffscreen != null)
                    m_bmpOffscreen.Dispose();

                m_bmpOffscreen = DrawNet(netPicture);
                if (measStop)
                {
                    startX = m_bmpOffscreen.Width;
                }
                else
                {
                    reDraw = true;
                }
            }
            // Called after the lock is released; OnPaint takes scopeLock itself.
            Refresh();
        }

        #endregion

        #region samplerate

        public double SampleRate
        {
            get
            {
                double retVal = 0;
                try
                {
                    Oscilloscope.GetSamplingRate(out retVal);
                }
                catch
                { }
                return retVal;
            }
        }

        /// <summary>
        /// Returns false when the call throws, and otherwise returns whatever Oscilloscope reports.
        /// </summary>
        public bool SetSampleRate(double value)
        {
            try
            {
                return Oscilloscope.SetSamplingRate(value);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion


        #region metoda BaseSampleRate

        public double BaseSampleRate
        {
            get
            {
                double retVal = 0;
                try
                {
                    Oscilloscope.GetBaseSamplingRate(out retVal);
                }
                catch
                {
                }
                return retVal;
            }
        }
        #endregion


        #region pocet vzorkov

        public int ManualCount
        {
            get
            {
                try
                {
                    return Oscilloscope.GetCounter();
                }
                catch
                {
                    return 0;
                }
            }
        }


        public int NumberOfData
        {
            get
            {
                try
                {
                    return Oscilloscope.GetNumberOfData();

                }
                catch
                {
                    return 0;
                }
            }
        }
        public int InitNumberOfData
        {
            get
            {
                try
                {
                    return Oscilloscope.GetInitNumberOfData();
                }
                catch
                {
                    return 0;
                }
            }
        }

        #endregion

        #region new HScrollBar functions
        /// <summary>
        /// SetScrollMax and SetScrollMin are raised by setScroll. SetScrollValue is raised by a
        /// horizontal mouse drag with the new offset in samples.
        /// </summary>
        public delegate void delSetScrollMax(int value);
        public event delSetScrollMax SetScrollMax;
        public event delSetScrollMax SetScrollMin;
        public event delSetScrollMax SetScrollValue;

        /// <summary>
        /// While stopped, this also swaps in a fresh grid and sets reDraw, so the whole page is
        /// redrawn at the new offset. While running, only OffsetX changes, and the next page picks
        /// it up. Continue wakes the thread in both cases.
        /// </summary>
        public void SetHScrollValue(Int32 value)
        {
            try
            {
                lock (scopeLock)
                {
                    OffsetX = value;
                    if (measStop)
                    {
                        if (m_bmpOffscreen != null)
                            m_bmpOffscreen.Dispose();
                        m_bmpOffscreen = DrawNet(netPicture);
                        reDraw = true;
                    }
                }
                Continue();
            }
            catch { }
        }
        #endregion

        #region InitDividers

        /// <summary>
        /// Prepocita hodnotu delickov znova do Measurmenta
        /// </summary>
        /// <returns>unitPerDivY</returns>
        public double Fit()
        {
            // The unit per division is chosen so that plus and minus the maximum fill the height.
            // Example: max 5, PixelPerDiv 50, Height 500 gives 1.0. Ten divisions of 1.0 then span
            // 10, which is 2 * 5. The same value is applied to every channel.
            double max = 0;
            try
            {
                Oscilloscope.GetMax(ref max);
            }
            catch
            { }

            double val = 2.0 * max * PixelPerDiv / Height;
   
            foreach (ScopeLine sc in channels)
            {
                sc.unitPerDivY = val;
            }
            Continue();

            return val;
        }
        #endregion


        #region file operations

        /// <summary>
        /// Writes the offscreen bitmap, including traces and any markers drawn onto it. Nothing
        /// happens when no bitmap exists yet, and errors are shown in a message box.
        /// </summary>
        public void SaveScreen(string filename, ImageFormat imf, bool bExists)
        {
            if (m_bmpOffscreen != null)
                try
                {
                    m_bmpOffscreen.Save(filename, imf);
                    VELRETOREventClass.EventFileModifiedFire(filename, bExists);
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this.Bounds, ex.Message);
                }
        }

        public void SaveData(string filename, char separator, string headerline)
        {
            int size = Oscilloscope.GetNumberOfData();
            int end_pos = Oscilloscope.GetEndPos();
            int init_size = Oscilloscope.GetInitNumberOfData();

            #region chunk decimal separator
            // Export runs from end_pos - size up to end_pos. A negative position is wrapped by
            // adding init_size before it is passed to GetData.
            int pos = end_pos - size;
            int lenDataWritten = 120;
            string dotStr = ".";
            // new NumberFormatInfo() is culture-invariant, so decsep is ".". With separator ';',
            // dotStr becomes ",", so a value 1.5 is written as "1,5;". With any other separator
            // the invariant text is written unchanged.
            string decsep = new NumberFormatInfo().NumberDecimalSeparator;
            if (separator == ';')
            {
                dotStr = ",";
            }

            bool useDecimalSeparator = true;
            useDecimalSeparator = decsep == dotStr;
            #endregion

            try
            {
                bool[] chUsed = new bool[channels.Length];
                double[][] vals = new double[chUsed.Length][];
                // Two validity bits per sample: sample i uses byte i / 2, bit (i & 1) + 1. Sample
                // 0 is byte 0 bit 1, sample 1 is byte 0 bit 2, sample 2 is byte 1 bit 1. The 60
                // bytes therefore cover the 120 samples of one chunk.
                byte[] isValid = new byte[60];
                for (int i = 0; i < chUsed.Length; i++)
                {
                    chUsed[i] = Oscilloscope.GetChUsed(i);
                    vals[i] = new double[lenDataWritten];
                }

                bool fileExists = false;
                FileInfo fi = new FileInfo(filename);
                // Checked before the StreamWriter creates or overwrites the file, so the event can
                // report whether the file already existed.
                fileExists = fi.Exists;

                using (StreamWriter sw = new StreamWriter(filename))
                {
                    sw.WriteLine(headerline);
                    while (pos < end_pos)
                    {
                        // GetData may lower resultSize, and that limits the rows written from this
                        // chunk. isValid is one array reused by every GetData call, so the flags
                        // tested below are those left by the last used channel read.
                        int resultSize = lenDataWritten;
                        for (int i = 0; i < channels.Length; i++)
                        {
                            ScopeLine scl = channels[i];
                            if (chUsed[i])
                            {
                                int posX = pos;
                                if (posX < 0) posX += init_size;
                                Oscilloscope.GetData(i, 0, 1.0, 10, posX, posX + lenDataWritten, ref resultSize, ref  vals[i], ref isValid);
                            }
                        }

                        // Each row holds one value per used channel, each followed by the
                        // separator; a sample without its validity bit is skipped. pos advances
                        // once per row, and the outer loop stops as soon as end_pos is reached.
                        for (int i = 0; i < resultSize; i++)
                        {
                            for (int j = 0; j < channels.Length; j++)
                            {

                                ScopeLine scl = channels[j];
                                if (chUsed[j])
                                {
                                    int posX = pos;
                                    if (posX < 0) posX += init_size;
                                    if ((isValid[i / 2] & (1 << ((i & 1) + 1))) != 0)
                                    {
                                        if (useDecimalSeparator)
                                            sw.Write(Convert.ToString(vals[j][i], new NumberFormatInfo()));
                                        else
                                            sw.Write(Convert.ToString(vals[j][i], new NumberFormatInfo()).Replace(decsep, dotStr));

                                        sw.Write(separator);
                                    }
                                }
                            }
                            sw.WriteLine();
                            pos++;
                            if (pos >= end_pos)
                                break;
                        }
                    }
                }
                TelmeDor.VELRETOREventClass.EventFileModifiedFire(filename, fileExists);
            }
            catch (Exception ex)
            {

                VELRETORMessageBox.Show(this.Bounds, ex.Message);
            }
        }

        /// <summary>
        /// Reads rows written by SaveData, one column per channel in order. Rows are buffered in
        /// blocks of 120 per channel and passed to Oscilloscope.SetData at their running sample
        /// index. The header line is read into the firstline parameter and is not returned.
        /// </summary>
        internal void OpenData(string filename, char separator, string firstline)
        {
            FileInfo fi = new FileInfo(filename);
            bool fileExists = fi.Exists;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            int size = 120;
            // v poli se nachazi jen 120 hodnot pro 1 kanal

            int i_writed = 0;

            int rest = 0;
            using (StreamReader sr = new StreamReader(fs))
            {
                firstline = sr.ReadLine();
                // This call with channel -1 is made once, before any data rows are passed.
                Oscilloscope.SetData(-1, 0, 0);
                string[] parts;
                double d = 0;
                int chs = 0;
                char decSep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                double[][] vals = new double[channels.Length][];
                for (int i = 0; i < channels.Length; i++)
                    vals[i] = new double[size];

                while (!sr.EndOfStream)
                {
                    int ch_id = 0;
                    parts = sr.ReadLine().Split(separator);
                    for (int i = 0; i < channels.Length; i++)
                        vals[i].Initialize();


                    // Before each new block is started, the full previous block of 120 rows is
                    // passed for the chs channels seen. Example: with 250 rows, rows 0-119 go at
                    // index 0 when i_writed is 120, and rows 120-239 at index 120 when i_writed is
                    // 240.
                    rest = i_writed % size;
                    if (rest == 0 && i_writed > 0)
                    {
                        for (int i = 0; i < chs; i++)
                            Oscilloscope.SetData(i, (i_writed - size), size, vals[i]);
                        chs = 0;
                    }

                    foreach (ScopeLine scl in channels)
                    {
                        d = 0;

                        // A row with fewer fields than channels fills only the leading channels.
                        // Fields beyond the channel count, such as the empty one after a trailing
                        // separator, are ignored; an empty field reads as 0.
                        if (parts.Length <= ch_id)
                            break;

                        if (parts[ch_id].Length > 0)
                        {
                            d = Convert.ToDouble(parts[ch_id].Replace('.', decSep).Replace(',', decSep));
                        }

                        vals[ch_id][rest] = d;
                        ch_id++;
                    }
                    if (chs < ch_id)
                        chs = ch_id;

                    i_writed++;

                }
                // Passes the last partial block for every channel. With 250 rows, rest is 10, so
                // SetData gets index 240 and count 10. With exactly 240 rows, rest 0 becomes a
                // full 120 at index 120.
                rest = i_writed % size;
                if (i_writed > 0)
                {
                    if (rest == 0)
                        rest = size;
                    for (int i = 0; i < this.channels.Length; i++)
                        Oscilloscope.SetData(i, (i_writed - rest), rest, vals[i]);
                }

            }

            fs.Close();

        }

        #endregion

        #region vykresleni pomocnych priamok

        /// <summary>
        /// Places two-pixel dots every 10 pixels to the left and right of newPointX, leaving
        /// newPointX itself out. The dots run from column 0 up to the last column before
        /// PaintSize.Width.
        /// </summary>
        private void DrawPoints(Bitmap bmp, int newPointX, int y)
        {
            for (int i = newPointX - 10; i >= 0; i -= 10)
                VELRETORGraphics.DrawLine2P(bmp, new System.Drawing.Point(i, y),
                    new System.Drawing.Point(i - 1, y), netPen.Color);

            for (int i = newPointX + 10; i < PaintSize.Width; i += 10)
                VELRETORGraphics.DrawLine2P(bmp, new System.Drawing.Point(i, y),
                    new System.Drawing.Point(i - 1, y), netPen.Color);
        }

        /// <summary>
        /// Draws the grid only while netReDraw is set: a black background, a vertical axis at the
        /// horizontal centre, and a horizontal axis at mid height. Both axes get tick marks every
        /// 10 pixels, and a dotted row is added every 10 pixels. Example: width 400 puts the axis
        /// at x = 200 and dots at 190, 180 … 0 and 210 … 390. The return value is always a clone of
        /// netPicture, which every caller passes as bmp.
        /// </summary>
        private Bitmap DrawNet(Bitmap bmp)
        {
            if (netReDraw)
            {
                if (bmp == null)
                    bmp = new Bitmap(PaintSize.Width, PaintSize.Height);

                Graphics g = Graphics.FromImage(bmp);
                g.Clear(Color.Black);
                g.Dispose();
                int y0 = PaintSize.Width / 2;

                VELRETORGraphics.DrawLine2P(bmp, new Point(y0, 0), new Point(y0, bmp.Height), netPen.Color);
                for (int y = PaintSize.Height / 2; y >= 0; y -= 10)
                {
                    VELRETORGraphics.DrawLine2P(bmp, new Point(y0 - 2, y), new Point(y0 + 2, y), netPen.Color);
                    DrawPoints(netPicture, y0, y);
                }
                for (int y = PaintSize.Height / 2; y < PaintSize.Height; y += 10)
                {
                    VELRETORGraphics.DrawLine2P(bmp, new Point(y0 - 2, y), new Point(y0 + 2, y), netPen.Color);
                    DrawPoints(bmp, y0, y);
                }
                for (int x = y0; x >= 0; x -= 10)
                {
                    VELRETORGraphics.DrawLine2P(bmp, new Point(x, PaintSize.Height / 2 - 2), new Point(x, PaintSize.Height / 2 + 2), netPen.Color);
                }
                for (int x = y0; x < PaintSize.Width; x += 10)
                {
                    VELRETORGraphics.DrawLine2P(bmp, new Point(x, PaintSize.Height / 2 - 2), new Point(x, PaintSize.Height / 2 + 2), netPen.Color);
                }
                VELRETORGraphics.DrawLine2P(bmp, new Point(0, PaintSize.Height / 2), new Point(PaintSize.Width - 1, PaintSize.Height / 2), netPen.Color);

                netReDraw = false;
            }
            return (Bitmap)netPicture.Clone();
        }
        #endregion


        #region metoda DotsOnly - obdlznik pri kresleni

        public bool DotsOnly
        {
            get
            {
                return fDotsOnly;
            }
            set
            {
                fDotsOnly = value;
            }
        }
        #endregion


        #region dispose


        protected override void Dispose(bool disposing)
        {
            // Runs only while KillThread has not been called; once fKillThread is set, the bitmaps
            // and pen are not disposed here.
            if (disposing && !fKillThread)
            {
                if (netPicture != null)
                    netPicture.Dispose();
                if (m_bmpOffscreen != null)
                    m_bmpOffscreen.Dispose();
                if (netPen != null)
                    netPen.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region metoda Start 

        /// <summary>
        /// Starts acquisition, resets drawing to column 0 and the wrap count, and switches the
        /// thread to drawing. The event is set so a thread blocked in Wait resumes.
        /// </summary>
        public void Start()
        {
            lock (scopeLock)
            {
                Oscilloscope.Start();
                startX = 0;
                countCikl = 0;
                Command = eCmd.NoOperation;
                RefreshAllEvent.Set();
                measStop = false;
            }
        }
        #endregion

        #region metoda OnHandleCreated - neviem

        /// <summary>
        /// On the first handle creation the painting thread is started here, since its first Invoke
        /// needs a handle. Later handle creations do not start it again, since a Thread starts only once.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            if (bFirstRun)
            {
                bFirstRun = false;
                PaintingThread.Start();
            }
            base.OnHandleCreated(e);
        }
        #endregion

        #region mentoda OnResize


        /// <summary>
        /// Records the new client size and queues the Resize command for the thread, then
        /// recomputes the scroll bounds for the new width.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            lock (scopeLock)
            {
                Command = eCmd.Resize;
                PaintSize = this.ClientSize;
                Continue();
            }
            base.OnResize(e);
            setScroll();
        }
        #endregion


        #region DrawAll - vykreslovanie

        /// <summary>
        /// Draws every channel whose bit is set in pos, from istartX up to iendX clamped to the
        /// picture width. It returns false if any channel's ScopeLine.DrawAll fails or anything
        /// throws. On return, iendX holds the end column reached by channel 0; if channel 0 is not
        /// drawn, iendX keeps its clamped input.
        /// </summary>
        private bool DrawAll(Bitmap picture, bool od, Int32 istartX, ref Int32 iendX, int countCikl)
        {
            try
            {
                bool A = true;

                if (iendX >= picture.Width)
                    iendX = picture.Width;

                int ch_id = 0;
                int pos_val_end = 0;
                int start = 0;
                Int32  currStart = -1;

                bool tirg_buton = false;


                int pos = 0;
                bool full = true;
                int tPos = 0;
                int countDataError=0;
                int countData = 0; 
                int activeCh = 0;

                Oscilloscope.GetTrigAndPos(ref pos, ref tirg_buton, ref currStart, ref full, ref tPos, ref countData, ref countDataError, ref activeCh);

                // When the buffer is full, the data end is countDataError and the start is
                // OffsetX. Otherwise whole cycles are added. Example: NumberOfData 1000, countCikl
                // 2 and OffsetX 300 give start 2300.
                if (full)
                {
                    pos_val_end = countDataError;
                    start = Convert.ToInt32(OffsetX);
                }
                else
                {
                    pos_val_end = tPos + countData * NumberOfData;
                    start = Convert.ToInt32(OffsetX) + countCikl * NumberOfData;
                }
               

                int iAll = iendX;

                foreach (ScopeLine line in channels)
                {
                    int ind = iendX;

                    if ((pos & (1 << ch_id)) != 0)
                    {
                        if (!ManualTrig)
                        {

                            if (tirg_buton)
                            {
                                // The red trigger line is drawn once per page, at the first slice
                                // and only for the channel that triggered. Its column is -OffsetX
                                // * BaseSampleRate * PixelPerDiv / SecPerDivX + Width / 2.
                                // Example: OffsetX -200, 0.0001, 50, 0.01 and width 500 give 100 +
                                // 250 = 350.
                                if (istartX == 0 && currStart == ch_id)
                                {
                                    int posLine = Convert.ToInt32(OffsetX * BaseSampleRate * PixelPerDiv / SecPerDivX * -1 + picture.Width / 2);
                                    VELRETORGraphics.DrawLine2P(picture, new Point(posLine, 0), new Point(posLine, picture.Height), Color.Red);
                                }

                                // A trigger seen while running switches to the stopped view at
                                // offset 0 and restarts the page on a fresh grid. The channel is
                                // not drawn in that case.
                                if (!measStop)
                                {
                                    measStop = true;
                                    OffsetX = 0;
                                    reDraw = true;
                                    if (m_bmpOffscreen != null)
                                        m_bmpOffscreen.Dispose();

                                    m_bmpOffscreen = DrawNet(netPicture);
                                }
                                else
                                    if (!line.DrawAll(picture, od, activeCh, pos_val_end, start, istartX, ref ind))
                                        A = false;
                            }
                            else
                            {
                                if (!line.DrawAll(picture, od, 0, pos_val_end, start, istartX, ref ind))
                                    A = false;
                            }
                        }
                        else
                        {
                            
                            if (!line.DrawAll(picture, od, 0, pos_val_end, start, istartX, ref ind))
                                A = false;

                        }
                    }

                    ch_id++;
                    if (ch_id == 1)
                        iAll = ind;
                }

                iendX = iAll;
                return A;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region doprovadzi akcie

        /// <summary>
        /// Does nothing on a second call. The event is set so a thread blocked in WaitOne can wake
        /// before it is aborted.
        /// </summary>
        public void KillThread()
        {
            if (!fKillThread)
            {
                lock (scopeLock)
                {
                    fKillThread = true;
                    RefreshAllEvent.Set();
                    PaintingThread.Abort();
                }
            }
        }


        #region toto sa obohatilo o vsetky thready do eventov

        private delegate void RefreshDelegate();
        private void DoPainting()
        {
            // The pen is created on the painting thread, before the first DrawNet call that uses
            // netPen.
            netPen = new Pen(Color.White);
            try
            {
                lock (scopeLock)
                {
                    // With no size yet, there is no grid and OnPaint draws nothing until a Resize
                    // builds one.
                    if (PaintSize.Width == 0 || PaintSize.Height == 0)
                    {
                        netPicture = null;
                    }
                    else
                    {
                        if (netPicture != null)
                            netPicture.Dispose();

                        netPicture = new Bitmap(PaintSize.Width, PaintSize.Height);
                        m_bmpOffscreen = DrawNet(netPicture);
                    }


                    IndexReady index_ready1 = new IndexReady(PaintSize.Width);
                    Command = eCmd.Wait;
                }

                // Each pass ends with a synchronous Invoke of Refresh, so the thread waits until
                // the UI thread has painted.
                Invoke(dRefresh);


                while (!fKillThread)
                {
                    int Width = PaintSize.Width;
                    int Height = PaintSize.Height;
                    try
                    {
                        switch (Command)
                        {
                            case eCmd.Start:
                                lock (scopeLock)
                                {
                                    Oscilloscope.Start();
                                    startX = 0;
                                    countCikl = 0;
                                    measStop = false;
                                    Command = eCmd.NoOperation;
                                }
                                break;

                            // Tells Oscilloscope the new width, rebuilds the grid and the markers'
                            // saved images, and restarts drawing at column 0.
                            case eCmd.Resize://tato metoda sa spusti, len ak som zmenil velkost okna aplikacie
                                lock (scopeLock)
                                {
                                    Oscilloscope.SetCtrlWidth(Width);
                                    if (netPicture != null)
                                        netPicture.Dispose();

                                    if (Width > 0 && Height > 0)
                                    {
                                        netPicture = new Bitmap(Width, Height);
                                    }
                                    else
                                    {
                                        netPicture = new Bitmap(1, 1);
                                    }
                                    markHorZ.ResPicture();
                                    markHor1.ResPicture();
                                    markVert.ResPicture();

                                    netReDraw = true;
                                    if (m_bmpOffscreen != null)
                                        m_bmpOffscreen.Dispose();

                                    m_bmpOffscreen = DrawNet(netPicture);
                                    startX = 0;
                                    Command = eCmd.NoOperation;
                                }
                                break;
                            case eCmd.NoOperation:
                                lock (scopeLock)
                                {
                                    if (m_bmpOffscreen != null)
                                    {
                                        if (reDraw)
                                        {
                                            startX = 0;
                                            reDraw = false;
                                        }

                                        // Draws one slice of up to 100 columns. etalon1 is samples
                                        // per pixel. Example: 0.01 / (0.0001 * 50) = 2, which is
                                        // above 1, so startX steps back 2 columns and the next
                                        // slice overlaps this one.
                                        int iEndX = startX + 100;
                                    
                                        bool bSuccess = DrawAll(m_bmpOffscreen, DotsOnly, startX, ref iEndX , countCikl);
                                        startX = iEndX;
                                        double etalon1 = SecPerDivX / (BaseSampleRate * PixelPerDiv);
                                        if (etalon1 > 1)
                                            startX -= 2;

                                        // The page ends, and the loop moves to Wait, when a draw
                                        // fails while GetReady reports true, or when the right
                                        // edge is reached. With fewer than one sample per pixel,
                                        // the edge is reached 1 / etalon1 columns early. Example:
                                        // etalon1 0.5 ends the page at width - 2.
                                        if (!bSuccess && Oscilloscope.GetReady() && Command == eCmd.NoOperation)
                                        {
                                             Command = eCmd.Wait;
                                        }
                                        if ((iEndX >= m_bmpOffscreen.Width || (etalon1 < 1 && iEndX >= m_bmpOffscreen.Width - 1/etalon1)) && Command == eCmd.NoOperation)
                                            Command = eCmd.Wait;
                                    }
                                }
                                break;
                            case eCmd.Wait:
                                // When stopped, the thread blocks here until Continue, Start, a
                                // resize or KillThread sets the event. When running, it does not
                                // block and moves on by one page.
                                if (measStop)
                                {
                                    {
                                        clearRdy = false;
                                        RefreshAllEvent.WaitOne();
                                    }
                                }
                                else
                                {
                                    lock (scopeLock)
                                    {
                                        // One page of samples is added to OffsetX, and the offset
                                        // wraps at NumberOfData. Example: 900 + 200 with
                                        // NumberOfData 1000 gives 100, and countCikl grows by one.
                                        int offset = (int)(Width / PixelPerDiv * SecPerDivX / BaseSampleRate);

                                        OffsetX += offset;
                                        if ( OffsetX > NumberOfData)
                                        {
                                            OffsetX %= NumberOfData;
                                            countCikl ++;
                                        }
                                    }
                                }
                                lock (scopeLock)
                                {
                                    if (!fKillThread)
                                    {

                                        startX = 0;

                                        // Command is changed only if it is still Wait, so a Resize
                                        // or Start set during the wait is not overwritten.
                                        if (Command == eCmd.Wait)
                                            Command = eCmd.NoOperation;
                                        if (measStop)
                                        {
                                            if (m_bmpOffscreen != null)
                                                m_bmpOffscreen.Dispose();
                                            m_bmpOffscreen = DrawNet(netPicture);
                                        }
                                    }
                                }

                                break;
                        }
                    }
                    catch
                    {
                        // A pass that throws (the device not answering, say) ends its page, as a
                        // failed draw does, so the thread waits for the next command instead of
                        // ending.
                        Command = eCmd.Wait;
                    }
                    if (!fKillThread)
                    { 
                        try
                        {
                            Invoke(dRefresh);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
        #endregion


        #region metoda OnPaint - vykreslovanie

        /// <summary>
        /// While the thread is not drawing, the markers are drawn onto the offscreen bitmap.
        /// markHor1 is drawn only where it differs from markHorZ; when the two coincide it is
        /// removed once and takes over markHorZ's saved background. While drawing in the stopped
        /// view, the markers' saved images are reset instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (scopeLock)
            {
                if (m_bmpOffscreen != null)
                {
                    if (Command != eCmd.NoOperation)
                    {
                        markVert.DrawMarker(OffsetX,
                            BaseSampleRate * PixelPerDiv / SecPerDivX * -1,
                            m_bmpOffscreen,
                            false
                            );
                        markHorZ.DrawMarker(MouseDeltaY, 1, m_bmpOffscreen, false);
                        if (markHor1.Position != markHorZ.Position)
                        {
                            markHor1.DrawMarker(MouseDeltaY, 1, m_bmpOffscreen, false);
                        }
                        else
                        {
                            if (markDrawn)
                            {
                                markHor1.RemoveMarker(m_bmpOffscreen);
                                markHor1.BackRGB = markHorZ.BackRGB;
                                markDrawn = false;
                            }
                        }
                    }
                    else if(measStop)
                    {
                        markVert.ResPicture();
                        markHorZ.ResPicture();
                        markHor1.ResPicture();
                    }
                    e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
                    
                }
                else if (netPicture != null)
                {
                    e.Graphics.DrawImage(netPicture, 0, 0);
                }
            }
            base.OnPaint(e);
            
        }
        #endregion


        #region mouse posuv

        /// <summary>
        /// Only a changed value is stored, and then the thread is woken to redraw.
        /// </summary>
        public double MouseDeltaY
        {
            get
            {
                return fMouseDeltaY;
            }
            set
            {
                if (value != MouseDeltaY)
                {
                    lock (scopeLock)
                    {
                        fMouseDeltaY = value;
                    }
                    Continue();
                }
            }
        }
        #endregion

        private double fMouseDeltaY = 0;
        private bool bMouseDown = false;
        private int MouseY = 0;
        int MouseX = 0;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bMouseDown = true;
            MouseY = e.Y;
            MouseX = e.X;
            base.OnMouseDown(e);
        }

        public delegate void GlobYOffsDel(int offs);
        public event GlobYOffsDel GlobOffsetEvent;

        /// <summary>
        /// A drag counts as horizontal when its horizontal distance is at least its vertical one.
        /// The new offset is fOffsetX - delta / Width * PageSample(), clamped to the scroll bounds.
        /// Example: width 500, page 1000 and a 50-pixel drag to the right lower the offset by 100.
        /// OffsetX is not changed here; only SetScrollValue is raised, and only when the
        /// rounded-from value differs.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (bMouseDown)
            {
                int newMx = e.X;
                int MY = e.Y;

                int delta = newMx - MouseX;
                int delYabs = Math.Abs(MY - MouseY);
                if (Math.Abs(delta) >= delYabs)
                {
                    double newOffsetX = fOffsetX;
                    if (Width != 0)
                    {
                        newOffsetX = fOffsetX - ((double)delta / (double)Width) * PageSample();
                    }

                    if (newOffsetX > scrollMax)
                        newOffsetX = scrollMax;

                    if (newOffsetX < scrollMin)
                        newOffsetX = scrollMin;

                    if ((fOffsetX != newOffsetX) && (SetScrollValue != null))
                    {
                        SetScrollValue(Convert.ToInt32(newOffsetX));
                    }
                }
            }
            bMouseDown = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The background is erased only on the first paint; after that, OnPaint's image is all
        /// that is drawn.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (firstRun)
            {
                base.OnPaintBackground(e);
                firstRun = false;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The thread is stopped before the handle goes, since its Invoke calls need the
            // handle.
            KillThread();
            base.OnHandleDestroyed(e);
        }
        #endregion


    }
}
