/*
 * Modal dialog that shows realtime load progress. A 50 ms designer timer polls
 * Common.SystemStart.GetRtLoadState, and the dialog closes itself with OK once the load ends.
 * Closing it earlier aborts the load and gives Abort.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlnoTo
{
    public partial class RtLoadState : Form
    {
        int ProgressbarMaxValue = 10;        
        int ProgressbarValue;
        Boolean ProgressbarMarquee;
        String LoadingText = "";
        /// <summary>
        /// Starts true, so closing before the first tick aborts the load.
        /// </summary>
        Boolean LoadRunning = true;

        public RtLoadState()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            LoadRunning = Common.SystemStart.GetRtLoadState(ref ProgressbarMarquee, ref ProgressbarValue, ref ProgressbarMaxValue, ref LoadingText);

            if (ProgressbarMarquee)
            {
                progressBar1.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                progressBar1.Style = ProgressBarStyle.Continuous;
            }
            // A changed maximum first sets Value to 0, so the bar restarts from zero in the new
            // range.
            if (progressBar1.Maximum != ProgressbarMaxValue)
            {
                progressBar1.Value = 0;
                progressBar1.Maximum = ProgressbarMaxValue;
            }
            // Value is capped at Maximum because a ProgressBar rejects a larger value; e.g.
            // Maximum 10 with 12 reported shows 10.
            if (progressBar1.Maximum > ProgressbarValue)
            {
                progressBar1.Value = ProgressbarValue;
            }
            else
            {
                progressBar1.Value = progressBar1.Maximum;
            }
            labelLoadModule.Text = LoadingText;

            // Setting DialogResult on the modal form closes it; LoadRunning is already false then,
            // so OnClosing does not abort.
            if (LoadRunning == false)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The timer is stopped first so that no tick runs during closing. The load is aborted
            // if the dialog closes while it is still running.
            timer1.Enabled = false;
            base.OnClosing(e);

            if (LoadRunning)
            {
                Common.SystemStart.AbortRtLoad();

                this.DialogResult = DialogResult.Abort;
            }
        }
    }
}
