/*
 * Declares nested delegates and a command enum for the touch form, plus four data classes whose
 * constructors copy each argument into the matching public field. It also defines a TextBox
 * subclass that replays a key press through its own keyboard event methods. The data classes hold
 * no logic, so values are stored exactly as passed.
 */
using TelmeDor;

using System.Windows.Forms;
namespace CalraDor {
    public partial class StyleForm : TouchForm {
        /// <summary>
        /// Static, so a single value is shared by every StyleForm instance and starts as true.
        /// </summary>
        public static bool EnablePCLoadRegistry = true;
        // para edição do style dos botões
        public delegate void EventChangeColorDelegate(int style, int selIndex);
        public delegate void EventValueApplyDelegate(bool cancel);

        delegate void ProcExitedDelegate();

        enum eSecurCmd {
            /// <summary>
            /// The unnamed members number 0 to 7 in declaration order (ReadC is 0, ReadR is 7);
            /// NONE is set to int.MaxValue so the sentinel never collides with them.
            /// </summary>
            ReadC, WriteMast_R, WriteDist_R, WriteDKey_R, WriteMast_D, WriteDist_D, WriteDKey_D, ReadR, NONE = int.MaxValue
        }

    }

    public class ThreadDataW {
        public string name;
        public double dD;
	    public double P;
	    public string tPi;
	    public double d2D2;
	    public double d1;
	    public double h;
	    public double CoreD;
	    public ThreadDataW(string iName, double idD, double iP, string itPi, double id2D2, double id1, double ih, double iCoreD) {
	        name = iName;
	        dD = idD;
	        P = iP;
            tPi = itPi;
            d2D2 = id2D2;
            d1 = id1;
            h = ih;
            CoreD = iCoreD;
	    }
    }
    public class ThreadDataM {
        public string name;
        public double p;
        public double r;
        public double d2D2;
        public double d3;
        public double D1;
        public double t1;
        public double H1;
        public double CoreMD;
        public ThreadDataM(string iname, double ip, double ir, double id2D2, double id3, double iD1, double it1, double iH1, double iCoreMD) {
                name = iname;
                p = ip;
                r = ir;
                d2D2 = id2D2;
                d3 = id3;
                D1 = iD1;
                t1 = it1;
                H1 = iH1;
                CoreMD = iCoreMD;
        }
    }
    public class ThreadDataUNC {
        public string name;
        public double d3;
        public double CoreMD;
        public double TPI;
        public double p;
        /// <summary>
        /// Parameter order differs from field order: p comes last in the argument list, so callers
        /// must pass d3, CoreMD and TPI before it.
        /// </summary>
        public ThreadDataUNC(string iname, double id3, double iCoreMD, double iTPI, double ip) {
            name = iname;
            p = ip;
            d3 = id3;
            CoreMD = iCoreMD;
            TPI = iTPI;
        }
    }
    public class ThreadDataBSPP {
        public string name;
        public double dD;
        public double P;
        public string tPi;
        public double d2D2;
        public double d1;
        public double h;
        public double CoreD;
        public ThreadDataBSPP(string iName, double idD, double iP, string itPi, double id2D2, double id1, double ih, double iCoreD) {
            name = iName;
            dD = idD;
            P = iP;
            tPi = itPi;
            d2D2 = id2D2;
            d1 = id1;
            h = ih;
            CoreD = iCoreD;
        }
    }

    public class TouchEditBox : TextBox {
        public TouchEditBox() : base() { InitializeComponent(); }
        /// <summary>
        /// Adding to the container means disposing that container also disposes this box; a null
        /// container throws here.
        /// </summary>
        public TouchEditBox(System.ComponentModel.IContainer container) : base() {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Focus comes first so the box owns the input. KeyDown and KeyUp always carry Keys.C
        /// whatever e holds, so handlers reading KeyCode see C. Invalidate then forces a repaint.
        /// </summary>
        public void KeypressDelegate(KeyPressEventArgs e) {
            Focus();
            OnKeyDown(new KeyEventArgs(Keys.C));
            OnKeyPress (e);
            OnKeyUp (new KeyEventArgs(Keys.C));
            Invalidate();
        }

        protected override void Dispose(bool disposing) {
            // The components container is released only on explicit disposal, never from a
            // finalizer path.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
    }
}
