/*
 * Shows one numbered message box on a caller-supplied thread and stores the pressed button as a
 * numeric code through Messages.SetNCMsgboxValue. The caller builds the object, registers the
 * thread with SetThread and runs DoWork on it, while WorkRun reports whether the box is up.
 * Setting WorkBreak to true writes code 0, aborts that thread and closes the box.
 */
using System.Resources;
using System.Threading;
using System.Windows.Forms;



using CalraDor;
using AlnoTo.Direct.Common;
using TelmeDor;

namespace MiriRel
{
    public class ShowMessageClass
    {
        private volatile bool fBreak; //флаг отмены работы
        private volatile bool fRun;   //флаг работы
        /// <summary>
        /// The one-based window number; the value slot passed to SetNCMsgboxValue is chInd - 1.
        /// </summary>
        private int chInd;
        // номер окна в последовательности показа окон
        private VELRETORMessageBoxButtons btnButtons;
        private Thread threadCall;
        public bool WorkBreak
        {
            set
            {
                fBreak = value;
                // The abort runs only when a thread was registered and DoWork has not yet cleared
                // it; otherwise only the flag is stored.
                if (fBreak && (threadCall != null))
                {
                    // Code 0 is the same result as closing without a button, and it is written
                    // before the abort.
                    Messages.SetNCMsgboxValue((short)(chInd - 1), 0, 0);
                    threadCall.Abort(); VELRETORMessageBox.Close(chInd);
                }
            }
        }

        public bool WorkRun
        {
            get
            {
                return fRun;
            }
        }
        private string strMessage = "";
        private string strCaption = "Caption";
        public ShowMessageClass(int ich, string message, string caption, VELRETORMessageBoxButtons buttons)
        {
            chInd = ich; strMessage = message; strCaption = caption; btnButtons = buttons;
        }
        public void SetThread(Thread thread)
        {
            threadCall = thread;
        }
        public void DoWork()
        {
            VELRETORDialogResult dlgResult;
            short unit_ind;
            try
            {
                fRun = true;
                unit_ind = (short)(chInd - 1);
                dlgResult = VELRETORMessageBox.Show(null, chInd, strMessage, strCaption, btnButtons);
                CMessages.ClearMsgboxInd(chInd);
                // OK gives 1, Yes 2, No 3 and anything else 0; for example, chInd 3 with Yes
                // writes 2 into slot 2.
                switch (dlgResult)
                {
                    case VELRETORDialogResult.OK: //нажата кнопка OK
                        Messages.SetNCMsgboxValue(unit_ind, 0, 1);
                        break;
                    case VELRETORDialogResult.Yes: //нажата кнопка Yes
                        Messages.SetNCMsgboxValue(unit_ind, 0, 2);
                        break;
                    case VELRETORDialogResult.No:  //нажата кнопка No
                        Messages.SetNCMsgboxValue(unit_ind, 0, 3);
                        break;
                    default:
                        Messages.SetNCMsgboxValue(unit_ind, 0, 0); //если закрыли окно сообщения не по кнопке
                        break;
                }
                strCaption = null;
                strMessage = null;
            }
            catch //выход из цикла по Abort 
            {
                // ThreadAbortException is rethrown when this catch ends, so the reset is repeated
                // here.
                fRun = false;
                threadCall = null;
                CMessages.ClearMsgboxInd(chInd);
            }
            // Dropping the thread reference keeps a later WorkBreak from aborting a finished
            // thread.
            fRun = false;
            threadCall = null;
        }
    }
}
