using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using Xunit;

namespace Tests
{
    public class CalraDorTests
    {
        [Fact]
        public void CoordSelect_AChannelWithoutAxesFirst_ShowsAndReportsTheChosenChannel()
        {
            // As the editors' "insert coordinates" builds it: channel 1 has no axes, so the
            // combo lists only "CH2", and its axes are what the grid shows and OK reports.
            List<List<AxisNameSelect>> axes = new List<List<AxisNameSelect>>
            {
                new List<AxisNameSelect>(),
                new List<AxisNameSelect>
                {
                    new AxisNameSelect { AxisName = "X", AxisIndex = 0, Select = true },
                    new AxisNameSelect { AxisName = "Z", AxisIndex = 2, Select = false },
                },
            };
            // No CNC here, so no channel parameters: with no channels configured ChannelIndex's
            // setter does not read a channel's type.
            int channels = Config.NumberOfChannels;
            Config.NumberOfChannels = 0;
            VELRETORCoordSelectForm form = new VELRETORCoordSelectForm((VELRETORFormBase)null, axes, new List<string> { "CH1", "CH2" });
            try
            {
                Assert.Equal(1, form.ChannelIndex);
                DataListView grid = (DataListView)Ui.Field(form, "dataListView");
                Assert.Equal(2, grid.Items.Count);

                // OK as the editors read it: after ShowDialog, one property per axis.
                DialogResult result = DialogResult.None;
                Ui.AnswerForm<VELRETORCoordSelectForm>(() => result = form.ShowDialog(), f => Ui.Call(f, "miOk_Command"));
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { "True", "False" },
                    Enumerable.Range(0, form.GetFormPropCount()).Select(form.GetFormProperties));
            }
            finally
            {
                form.Dispose();
                Config.NumberOfChannels = channels;
            }
        }
    }
}
