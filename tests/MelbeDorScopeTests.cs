using System;
using System.Threading;
using System.Windows.Forms;
using MelbeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MelbeDor's oscilloscope control: a painting thread draws the grid and the curves into an
    /// offscreen bitmap and hands each page to the UI.
    /// </summary>
    public class MelbeDorScopeTests
    {
        [Fact]
        public void Scope_DeviceNotAnswering_ThePaintingThreadWaitsForTheNextCommand()
        {
            // No scope device answers here, so the first sizing and drawing passes throw.
            Form form = new Form { Width = 600, Height = 400 };
            Control scope = (Control)Activator.CreateInstance(typeof(PlcForm).Assembly.GetType("ServiceApps.OscilloscopeCtrl"), true);
            scope.Dock = DockStyle.Fill;
            form.Controls.Add(scope);
            form.Show();
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }

            Assert.True(((Thread)Ui.Field(scope, "PaintingThread")).IsAlive);
            Ui.Call(scope, "KillThread");
            form.Dispose();
        }
    }
}
