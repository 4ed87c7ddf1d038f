/*
 * Extends a WinForms menu item with a display mode, an image, layout values and several callbacks
 * that other code raises explicitly. Fire runs the standard Click handlers first and then the
 * Command subscribers. EscapePressedFire, FireUp and FireDown each call only their own subscriber
 * list and do nothing when it is empty. The class itself never calls any of these Fire methods, so
 * the owner decides when a command, an escape or an up or down move happens. The mode starts as
 * Command, and Type just reads and writes that field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VelretorMenuItem : System.Windows.Forms.MenuItem
    {
        /// <summary>
        /// The extra names are aliases with the same underlying values, so tItemMode.Button ==
        /// tItemMode.Command is true, and a switch cannot use two aliases of one value as separate
        /// case labels.
        /// </summary>
        public enum tItemMode
        {
            Normal,	            // menu item con sottomenu e/o list di immagini
            Check,		        // menu item stile check box
            Radio,		        // menu item stile radio button
            Command,		        // menu item che esegue un comando	(DEFAULT)
            // Names other forms give the same modes.
            normal = Normal, SubMenu = Normal, submenu = Normal, HEADER = Normal, noActive = Normal,
            CHECKED = Check, CheckBox = Check, checkable = Check, saveActive = Check,
            radioButton = Radio, RadioButton = Radio, RadioItem = Radio, saveCheck = Radio, CHECKSET = Radio,
            Standard = Command, saveMenuItem = Command, LABEL = Command, _exit = Command, Button = Command,
            UserCommand = Command, IndexSwitch = Command, CommandFirstUse = Command
        };

        public tItemMode Type
        {
            set
            {
                Mode = value;
            }
            get
            {
                return Mode;
            }
        }

        public bool RightAlign;                 //se true il testo viene messo a sinistra, spostando l'immagine a destra
        public int ButtonOffset;

        public Image MenuImage
        {
            get
            { return menuImage; }
            set
            { menuImage = value; }
        }

        public bool ImageVerticalMiddle
        {
            get
            { return bImageVMiddle; }
            set
            { bImageVMiddle = value; }
        }

        /// <summary>
        /// Starts at -1, and nothing in this class assigns it.
        /// </summary>
        public int ItemIndex = -1;                            // indice dell'item di menu, assegnato dal manager
        tItemMode Mode = tItemMode.Command;	        // Tipo di menu item
        public delegate void tCommand();
        Image menuImage;                                        // immagine associata
        bool bImageVMiddle = true;
        tCommand _e;
        tCommand fEscapePressed;
        public VelretorMenuItem()
        {
            MenuImage = null;
            Type = tItemMode.Command;
        }

        /// <summary>
        /// Handlers go into the private _e delegate, which lets Fire call them directly after the
        /// Click handlers.
        /// </summary>
        public event tCommand Command
        {
            add { _e += value; }
            remove { _e -= value; }
        }
        public void Fire()
        {
            // Click handlers run first, so an exception thrown in one of them stops the Command
            // subscribers from running.
            this.OnClick(new EventArgs());
            // The delegate is null when nothing is subscribed, and this check skips the call in
            // that case.
            if (_e != null)
                _e();
        }
        //  ESC Pressed
        public void EscapePressedFire()
        {
            if (fEscapePressed != null)
                fEscapePressed();
        }
        public event tCommand EscapePressed
        {
            add { fEscapePressed += value; }
            remove { fEscapePressed -= value; }
        }

        //  Event Up e Down
        public delegate void EventUpDelegate(object sender, EventArgs e);
        public delegate void EventDownDelegate(object sender, EventArgs e);
        EventUpDelegate _eUp = null;
        EventDownDelegate _eDown = null;
        public event EventUpDelegate EventUp
        {
            add
            { this._eUp += value; }
            remove
            { this._eUp -= value; }
        }
        public void FireUp()
        {
            // Subscribers receive this item as sender and a new, empty EventArgs.
            if (_eUp != null)
                _eUp(this, new EventArgs());
        }
        public event EventDownDelegate EventDown
        {
            add
            { this._eDown += value; }
            remove
            { this._eDown -= value; }
        }
        public void FireDown()
        {
            if (_eDown != null)
                _eDown(this, new EventArgs());
        }
    }
}
