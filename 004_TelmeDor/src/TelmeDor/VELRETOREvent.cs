/*
 * Holds static, application-wide notifications. Each event keeps its subscribers in a private
 * static delegate through explicit add and remove accessors. A matching Fire method calls that
 * delegate only when at least one handler is attached. Handlers run synchronously on the thread
 * that calls Fire, in the order they subscribed. Because the delegates are static, every
 * subscriber stays referenced until it removes itself. WelcomeProcIndex gives fixed integer
 * positions to code that indexes the same slots.
 */
using System;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Slots 0 to 7, with MaxIndex one past the highest index (Tool = 7), which equals the number
    /// of slots.
    /// </summary>
    public class WelcomeProcIndex
    {
        public static int MaxIndex = 8;
        public static int Window = 0;
        public static int Offset = 1;
        public static int Param = 2;
        public static int Macro = 3;
        public static int Plc = 4;
        public static int PlcVar = 5;
        public static int Logs = 6;
        public static int Tool = 7;
    }
    public class VELRETOREventClass
    {
        //File Change
        public delegate void EventFileModifiedDelegate(string filename, bool existedFront);
        /// <summary>
        /// Delegate shapes for the events below. Each Fire method passes its arguments straight
        /// through.
        /// </summary>
        public delegate void EventFolderModifiedDelegate(string foldername, bool existedFront);
        public delegate void EventBlockModifiedDelegate(int ch, int index, int line);
        public delegate void EventShowHideTextboxDelegate(Control control, bool show, bool number);
        public delegate void EventMouseWheelDelegate(MouseEventArgs e, int Clicks, int Delta);
        public delegate void EventDragDropDelegate(string[] filenames, int dropevent);
        public delegate void EventBaseTouchGestureEnabledDelegate(bool enabled);

        //File settings.
        private static EventHandler _eFileStop;
        /// <summary>
        /// Last value written to FileChangedStop. Only a change to it raises EventFileChangedStop.
        /// There is no getter, so other code cannot read it back.
        /// </summary>
        private static bool bFileChangedStop;
        static public event EventHandler EventFileChangedStop
        {
            add{_eFileStop += value;}
            remove{_eFileStop -= value;}
        }
        /// <summary>
        /// Sends a null sender. The new state travels in e: a fresh EventArgs when switched on,
        /// null when switched off. Handlers must therefore test e for null rather than use it.
        /// Writing the same value twice raises nothing the second time.
        /// </summary>
        static public bool FileChangedStop
        {
            set
            {
                if(bFileChangedStop != value)
                {
                    bFileChangedStop = value;
                    System.EventArgs e = null;
                    if(bFileChangedStop)
                    {
                        e = new System.EventArgs();
                    }
                    if(_eFileStop != null)
                    {
                        _eFileStop(null, e);
                    }
                }
            }
        }
        //Message Callback.
        public delegate void EventSetMsgFromCSharpDelegate(int index, int MsgG, int MsgN, int chInd, string MsgPs);
        /// <summary>
        /// Subscribers of EventSetMsgFromCSharp. The two Fire overloads differ only in whether the
        /// caller supplies chInd.
        /// </summary>
        static EventSetMsgFromCSharpDelegate _eSetMsg;
        static public event EventSetMsgFromCSharpDelegate EventSetMsgFromCSharp
        {
            add { _eSetMsg += value; }
            remove { _eSetMsg -= value; }
        }
        static public void EventSetMsgFromCSharpFire(int index, int MsgG, int MsgN, string MsgPs)
        {
            if (_eSetMsg != null)
            {
                _eSetMsg(index, MsgG, MsgN, 0, MsgPs);//Unknown chInd is zero.
            }
        }
        static public void EventSetMsgFromCSharpFire(int index, int MsgG, int MsgN, int chInd, string MsgPs)
        {
            if (_eSetMsg != null)
            {
                _eSetMsg(index, MsgG, MsgN, chInd, MsgPs);
            }
        }

        //Data write callback.
        public delegate void EventWelcomeDataWriteDelegate(int Progressbar, int percent, string process);
        /// <summary>
        /// Progress notification. Bar number, percent and process text are forwarded unchanged,
        /// with no range check on percent.
        /// </summary>
        static EventWelcomeDataWriteDelegate _eWelDataWrite;
        static public event EventWelcomeDataWriteDelegate EventWelcomeDataWrite
        {
            add { _eWelDataWrite += value; }
            remove { _eWelDataWrite -= value; }
        }
        static public void EventWelcomeDataWriteFire(int Progressbar, int percent, string process)
        {
            if (_eWelDataWrite != null)
            {
                _eWelDataWrite(Progressbar, percent, process);
            }
        }
        

        //File modified callback.
        static EventFileModifiedDelegate _eFileModified;
        static public event EventFileModifiedDelegate EventFileModified
        {
            add { _eFileModified += value; }
            remove { _eFileModified -= value; }
        }
        /// <summary>
        /// existedFront is passed through as given, and this class gives it no meaning.
        /// </summary>
        static public void EventFileModifiedFire(string filename, bool existedFront)
        {
            if (_eFileModified != null)
            {
                _eFileModified(filename, existedFront);
            }
        }
        //Folder modified callback.
        static EventFolderModifiedDelegate _eFolderModified;
        static public event EventFolderModifiedDelegate EventFolderModified
        {
            add { _eFolderModified += value; }
            remove { _eFolderModified -= value; }
        }
        static public void EventFolderModifiedFire(string foldername, bool existedFront)
        {
            if (_eFolderModified != null)
            {
                _eFolderModified(foldername, existedFront);
            }
        }

        //Block modified callback.
        static EventBlockModifiedDelegate _eBlockModified;
        static public event EventBlockModifiedDelegate EventBlockModified
        {
            add { _eBlockModified += value; }
            remove { _eBlockModified -= value; }
        }
        static public void EventBlockModifiedFire(int ch, int index, int line)
        {
            if (_eBlockModified != null)
            {
                _eBlockModified(ch, index, line);
            }
        }

        //Control show hide callback.
        static EventShowHideTextboxDelegate _eShowHideTextbox;
        static public event EventShowHideTextboxDelegate EventShowHideTextbox
        {
            add { _eShowHideTextbox += value; }
            remove { _eShowHideTextbox -= value; }
        }
        static public void EventShowHideTextboxFire(Control control, bool show, bool number)
        {
            if (_eShowHideTextbox != null)
            {
                _eShowHideTextbox(control, show, number);
            }
        }

        //Channel auto win change callback.
        static EventHandler _eChauto;
        static public event EventHandler EventChAutoWinChange
        {
            add { _eChauto += value; }
            remove { _eChauto -= value; }
        }
        /// <summary>
        /// The bool is boxed and sent as the sender, so handlers read the new state with
        /// (bool)sender. e is always a new empty EventArgs.
        /// </summary>
        static public void EventChAutoWinChangeFire(bool value)
        {
            if (_eChauto != null)
            {
                _eChauto((object)value, new System.EventArgs());
            }
        }

        //Channel modified callback.
        static EventHandler _eChstep;
        static public event EventHandler EventChStepChange
        {
            add { _eChstep += value; }
            remove { _eChstep -= value; }
        }
        /// <summary>
        /// Unlike the bool-carrying events, this one forwards the caller's own sender.
        /// </summary>
        static public void EventChStepChangeFire(object sender)
        {
            if (_eChstep != null)
            {
                _eChstep(sender, new System.EventArgs());
            }
        }
        static EventHandler _eChmodes;
        static public event EventHandler EventChModesForSBLChange
        {
            add { _eChmodes += value; }
            remove { _eChmodes -= value; }
        }
        /// <summary>
        /// Follows the same convention as EventChAutoWinChangeFire: the value arrives as a boxed
        /// bool in sender.
        /// </summary>
        static public void EventChModesForSBLChangeFire(bool value)
        {
            if (_eChmodes != null)
            {
                _eChmodes((object)(value), new System.EventArgs());
            }
        }
        //Program Exit.
        static EventHandler _ePrExit;
        static public event EventHandler EventProgExit
        {
            add { _ePrExit += value; }
            remove { _ePrExit -= value; }
        }
        /// <summary>
        /// Forwards the caller's sender and EventArgs unchanged, even when they are null.
        /// </summary>
        static public void EventProgExitFire(object sender, System.EventArgs e)
        {
            if (_ePrExit != null)
            {
                _ePrExit(sender, e);
            }
        }

        //Mouse Wheel Event.
        static EventMouseWheelDelegate _eMWheel;
        static public event EventMouseWheelDelegate EventMouseWheel
        {
            add { _eMWheel += value; }
            remove { _eMWheel -= value; }
        }
        /// <summary>
        /// Clicks and Delta are passed separately from e, so handlers may receive values that
        /// differ from e.Clicks and e.Delta.
        /// </summary>
        static public void EventMouseWheelFire(MouseEventArgs e, int Clicks, int Delta)
        {
            if (_eMWheel != null)
            {
                _eMWheel(e, Clicks, Delta);
            }
        }

        //Drag and Drop Event.
        static EventDragDropDelegate _eDrag;
        static public event EventDragDropDelegate EventDragDrop
        {
            add { _eDrag += value; }
            remove { _eDrag -= value; }
        }
        /// <summary>
        /// The array is passed by reference, so handlers see the caller's own array rather than a
        /// copy.
        /// </summary>
        static public void EventDragDropFire(string[] filenames, int dropevent)
        {
            if (_eDrag != null)
            {
                _eDrag(filenames, dropevent);
            }
        }

        //Base touch gesture enabled.
        static EventBaseTouchGestureEnabledDelegate _eBTouchEn;
        static public event EventBaseTouchGestureEnabledDelegate EventBaseTouchGestureEnabled
        {
            add { _eBTouchEn += value; }
            remove { _eBTouchEn -= value; }
        }
        /// <summary>
        /// Being internal, it can be raised only from this assembly, although any code can
        /// subscribe.
        /// </summary>
        static internal void EventBaseTouchGestureEnabledFire(bool set)
        {
            if (_eBTouchEn != null)
            {
                _eBTouchEn(set);
            }
        }

        //Tool change caallback.
        static EventHandler _eTNoseHand;
        static public event EventHandler EventToolNoseHandModified
        {
            add { _eTNoseHand += value; }
            remove { _eTNoseHand -= value; }
        }
        /// <summary>
        /// Raised with a null sender and a new empty EventArgs. The user-window and sidebar
        /// notifications below follow the same pattern.
        /// </summary>
        static public void EventToolNoseHandModifiedFire()
        {
            if (_eTNoseHand != null)
            {
                _eTNoseHand(null, new System.EventArgs());
            }
        }

        //User Window visible callback.
        static EventHandler _eUserWinVis;
        static public event EventHandler EventUserWinVisibleModified
        {
            add { _eUserWinVis += value; }
            remove { _eUserWinVis -= value; }
        }
        static public void EventUserWinVisibleModifiedFire()
        {
            if (_eUserWinVis != null)
            {
                _eUserWinVis(null, new System.EventArgs());
            }
        }
        //Sidebar State visible callback.
        static EventHandler _eSideState;
        static public event EventHandler EventSidebarStateModified
        {
            add { _eSideState += value; }
            remove { _eSideState -= value; }
        }
        /// <summary>
        /// Carries no detail about the new sidebar state, only the fact that it changed.
        /// </summary>
        static public void EventSidebarStateModifiedFire()
        {
            if (_eSideState != null)
            {
                _eSideState(null, new System.EventArgs());
            }
        }
    }

}
