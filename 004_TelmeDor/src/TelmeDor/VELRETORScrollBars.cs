/*
 * Vertical and horizontal scroll bars that are not selectable and that handle window messages 0x21
 * and 0x7 themselves. Both messages get result 3 in WndProc and in DefWndProc, so neither reaches
 * the base scroll bar handling.
 */
using System;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// Summary description for VELRETORScrollBars.
	/// </summary>
	public class NCTVScrollBar: System.Windows.Forms.VScrollBar
	{
		public NCTVScrollBar()
		{
			// With Selectable off, the bar is left out of focus selection.
			SetStyle(ControlStyles.Selectable, false);
		}
		/// <summary>
		/// Also intercepting here covers the two messages when they reach default processing by a
		/// route other than WndProc.
		/// </summary>
		protected override void DefWndProc(ref System.Windows.Forms.Message m)
		{
			if(m.Msg==0x21){
				m.Result=(System.IntPtr) 3;
				return;
			}
			if(m.Msg==0x7){
				m.Result=(System.IntPtr) 3;
				return;
			}
			base.DefWndProc (ref m);
		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if(m.Msg==0x21){
				m.Result=(System.IntPtr) 3;
				return;
			}
			if(m.Msg==0x7){
				m.Result=(System.IntPtr) 3;
				return;
			}
		base.WndProc (ref m);
		}
	}
	public class NCTHScrollBar: System.Windows.Forms.HScrollBar
	{
		public NCTHScrollBar()
		{
		SetStyle(ControlStyles.Selectable, false);
		}
		protected override void DefWndProc(ref System.Windows.Forms.Message m)
		{
			if(m.Msg==0x21){
				m.Result=(System.IntPtr) 3;
				return;
			}
			if(m.Msg==0x7){
				m.Result=(System.IntPtr) 3;
				return;
			}
			base.DefWndProc (ref m);
		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if(m.Msg==0x21){
				m.Result=(System.IntPtr) 3;
				return;
			}
			if(m.Msg==0x7){
				m.Result=(System.IntPtr) 3;
				return;
			}
		base.WndProc (ref m);
		}
	}
}
