/*
 * Builds the designer layout, then forwards the signal control's TriggerValueChanged through this
 * control's own event.
 */
using System.Windows.Forms;

namespace ServiceApps
{
	public partial class AnalisatorLine : UserControl
	{
		public AnalisatorLine()
		{
			InitializeComponent();
			digitalSignalCtrl1.TriggerValueChanged += new DigitalSignalCtrl.delTriggerValueChanged(digitalSignalCtrl1_TriggerValueChanged);
		}
	}
}
