/*
 * Panel with a main progress bar, a sub progress bar and a module label that mirror
 * Direct.Common.SystemStart.GetRtLoader_Status. RefreshStatus polls the status, looks up a
 * localised text for the current module and updates both bars. It returns -1 when the poll fails,
 * 1 when loading is complete and 0 otherwise. RtLoaderForm calls it from its timer;
 * RefreshThreadMain is a loop that marshals the same call to the UI thread through Invoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using AlnoTo;
using System.Resources;

namespace AlnoTo
{
    public partial class RtLoaderPanel : UserControl
    {
        /// <summary>
        /// Filled by reference on every status poll; RefreshStatus compares these with the bars and
        /// applies only the changes.
        /// </summary>
        Direct.Common.SystemStart.eRTModule ActLoadTextId;
        int ProgrBarSubVal = 0;
        int ProgrBarSubMax= 0;
        int ProgrBarMainVal= 0;
        int ProgrBarMainMax= 0;
        Thread RefreshThread;
        RefreshDisplayDelegate RefreshInvoke;
        Boolean PanelDisplayed;
 
        /// <summary>
        /// Its signature matches RefreshStatus, so a worker thread can Invoke it.
        /// </summary>
        private delegate int RefreshDisplayDelegate();

        public RtLoaderPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the delegate and an above-normal-priority thread running RefreshThreadMain.
        /// </summary>
        public void StartExternalThread()
        {
            RefreshInvoke = new RefreshDisplayDelegate(RefreshStatus);
            RefreshThread = new Thread(RefreshThreadMain);
            RefreshThread.Name = "ExternalLoadThread";
            RefreshThread.Priority = ThreadPriority.AboveNormal;
        }

        int UserMargin = 15;

        /// <summary>
        /// Keeps all three controls UserMargin pixels from both sides; e.g. a 402 px wide panel
        /// gives 372 px wide controls.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            pBarSub.Location = new System.Drawing.Point(UserMargin, pBarSub.Location.Y);
            pBarMain.Location = new System.Drawing.Point(UserMargin, pBarMain.Location.Y);
            labelModuleName.Location = new System.Drawing.Point(UserMargin, labelModuleName.Location.Y);
            pBarMain.Width = Width - (UserMargin * 2);
            pBarSub.Width = Width - (UserMargin * 2);
            labelModuleName.Width = Width - (UserMargin * 2);
        }

        /// <summary>
        /// Loops until the module id reaches Completed; while the panel is displayed, each
        /// successful poll is passed to RefreshStatus on the UI thread via Invoke.
        /// </summary>
        private void RefreshThreadMain()
        {
            while(ActLoadTextId!= Direct.Common.SystemStart.eRTModule.Completed)
            {
                if (PanelDisplayed == true)
                {
                    if (Direct.Common.SystemStart.GetRtLoader_Status(ref ActLoadTextId, ref ProgrBarMainVal, ref ProgrBarSubVal, ref ProgrBarMainMax, ref ProgrBarSubMax) >= 0)
                    {
                        Invoke(RefreshInvoke);
                    }
                    Application.DoEvents();
                }
            }
        }

        public int RefreshStatus()
        {
            // A failed poll returns -1 before anything on the panel changes.
            if (Direct.Common.SystemStart.GetRtLoader_Status(ref ActLoadTextId, ref ProgrBarMainVal, ref ProgrBarSubVal, ref ProgrBarMainMax, ref ProgrBarSubMax) < 0)
                return -1;
            int tmpRes = 0;

            // The resource key is RT_LOAD plus the module number padded to three digits, e.g.
            // module 7 gives RT_LOAD007; Completed with a found text yields 1.
            object Obj = Language.ResourceManager.GetObject("RT_LOAD" + ((int)ActLoadTextId).ToString().PadLeft(3, '0'), Language.Culture);
            if (Obj != null)
            {
                labelModuleName.Text = (String)Obj;
                if (ActLoadTextId != Direct.Common.SystemStart.eRTModule.Completed)
                {
                    labelModuleName.Text += "...";
                }
                else
                {
                    tmpRes = 1;
                }
            }
            else
            {
                // Without a resource, the number appears in a fixed English text and this branch
                // leaves the result at 0.
                labelModuleName.Text = "Loading module " + ((int)ActLoadTextId).ToString() + "...";
            }
            labelModuleName.Refresh();
            labelModuleName.Invalidate();

            // The sub bar is hidden while its reported maximum is 0.
            pBarSub.Visible = ProgrBarSubMax != 0;
            // Loading also counts as finished if the main bar was already full from the previous
            // call; this is checked before this call's values are applied.
            if ((pBarMain.Maximum != 0) && (pBarMain.Maximum == pBarMain.Value))
            {
                tmpRes = 1;
            }

            // A changed maximum resets Value to 0 first, so the bar starts the new range empty.
            if (pBarMain.Maximum != ProgrBarMainMax)
            {
                pBarMain.Value = 0;
                pBarMain.Maximum = ProgrBarMainMax;
                pBarMain.Refresh();
                pBarMain.Invalidate();
            }

            if (pBarMain.Value != ProgrBarMainVal)
            {
                // A value above the maximum is not applied, since a ProgressBar rejects it; the
                // bar keeps its old value.
                if (pBarMain.Maximum >= ProgrBarMainVal)
                {
                    pBarMain.Value = ProgrBarMainVal;
                    pBarMain.Refresh();
                    pBarMain.Invalidate();
                }
            }

            if (pBarSub.Maximum != ProgrBarSubMax)
            {
                pBarSub.Value = 0;
                pBarSub.Maximum = ProgrBarSubMax;
                pBarSub.Refresh();
            }

            if (pBarSub.Value != ProgrBarSubVal)
            {
                if (pBarSub.Maximum >= ProgrBarSubVal)
                {
                    pBarSub.Value = ProgrBarSubVal;
                    pBarSub.Refresh();
                    pBarSub.Invalidate();
                }
            }

            // Repaints and pumps pending messages so the display updates even when called from a
            // busy loop.
            Refresh();
            Application.DoEvents();

            return tmpRes;
        }
    }
}
