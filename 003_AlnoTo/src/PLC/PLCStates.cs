using System;
using System.Collections.Generic;

namespace AlnoTo.PLC
{
    using Direct = AlnoTo.Direct.PLC;

    /// <summary>
    /// Shared static state for PLC memory and for PLC requests to open a window.
    /// </summary>
    public class PLCStates
    {
        private static bool fClosePLCWinThrd = false;

        /// <summary>
        /// Flag - close PLC window when HMI is closing
        /// </summary>
        public static bool ClosePLCWinThrd
        { set { fClosePLCWinThrd = value; } }

        private static int[] PlcMemoryTable = null;
        /// <summary>
        /// List of PLC Memory forms
        /// </summary>
        public static List<IntPtr> PlcMemFormList = new List<IntPtr>();
        

        /// <summary>
        /// Init PLC state
        /// </summary>
        public static void Init()
        {
            // The table is allocated once, and later calls keep it. Init must run before
            // PlcMemoryRefresh.
            if (PlcMemoryTable == null)
            {
                PlcMemoryTable = new Int32[AlnoTo.Direct.Config.NumberPlcMemSize];
            }
        }

        /// <summary>
        /// Refresh PLC memory (readed but exported from C++ interface) every Form - HMI library calls this function in correct state, before forms in Application.Idle
        /// </summary>
        public static void PlcMemoryRefresh()
        {
            // Memory is read only while at least one PLC memory form is registered.
            if (PlcMemFormList.Count > 0)
            {
                Direct.Registers.GetIoPorts(ref PlcMemoryTable, PlcMemoryTable.Length);
            }
        }

        /// <summary>
        /// Local PlC memory
        /// </summary>
        public static int[] PlcMemory
        {
            get { return PlcMemoryTable; }
        }

        #region PLC OPEN WINDOW

        private static Object OpenWinLock = new Object();
        private static System.Threading.Thread OpenWinPLCThread = null;

        private static Direct.PLCStates.tPLCOpenWindow lastPLCOpenWin = new Direct.PLCStates.tPLCOpenWindow();       //last plc request to be serviced
        private static Direct.PLCStates.PLCOpenWindow_Callback_type PLCOpenWinDelegate = null;

        /// <summary>
        /// Assign callback to PLC CNC state module
        /// </summary>
        /// <param name="iFunction">Function pointer (unmanged code)</param>
        /// <returns>True - success, false - fail (already assigned)</returns>
        public static bool SetPLCOpenWindowCallback(Direct.PLCStates.PLCOpenWindow_Callback_type iFunction)
        {
            // The first callback wins, and later assignments return false.
            if (PLCOpenWinDelegate == null)
            {
                PLCOpenWinDelegate = iFunction;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Check PLC CNC Module request to open window and apply into HMI internal window handling
        /// </summary>
        /// <returns>True - open window thread started, false - not started</returns>
        public static bool PLCTestOpenWindow(Direct.PLCStates.tPLCOpenWindow iNewWinData)
        {
            try
            {
                if (PLCOpenWinDelegate == null) return false;
                bool isOpenThred = false;
                lock (OpenWinLock)
                {
                    // A thread starts only for a new request id, a non-negative window id, and no
                    // thread already running. Checking and saving under the lock keeps concurrent
                    // calls from starting two threads.
                    if ((iNewWinData.RequesdID != lastPLCOpenWin.RequesdID) && (iNewWinData.WindowId >= 0) && (OpenWinPLCThread == null))
                    {
                        OpenWinPLCThread = new System.Threading.Thread(PLCOpenWinMain);
                        OpenWinPLCThread.Name = "PLCOpenWindow";
                        lastPLCOpenWin = iNewWinData;
                        isOpenThred = true;
                    }
                }
                // The thread is started outside the lock, because PLCOpenWinMain takes the same
                // lock when it finishes.
                if (isOpenThred) OpenWinPLCThread.Start();
                return isOpenThred;
            }                
            catch { }
            return false;
        }

        private static void PLCOpenWinMain()
        {
            int
                iOTD_Ret = -1;
            try
            {
                // The channel is passed zero-based. A failure or exception leaves -1 to be
                // reported.
                iOTD_Ret = PLCOpenWinDelegate(lastPLCOpenWin.WindowId, lastPLCOpenWin.Ch - 1, lastPLCOpenWin.Param1, lastPLCOpenWin.Param2);
            }
            catch { }
            lock (OpenWinLock)
            {
                int
                    iRet = -1;
                // Retries every 50 ms until the PLC accepts the result or closing is flagged. The
                // lock is held the whole time, so new requests wait and then get false.
                do
                {
                    iRet = Direct.PLCStates.SetPLCOpenWindowResult(lastPLCOpenWin, iOTD_Ret);                   //report back to PLC interface
                    if (iRet != 0) System.Threading.Thread.Sleep(50);                                             //wait a littlebit
                }
                while ((iRet != 0) && (fClosePLCWinThrd == false));
                // Cleared under the lock so the next request can start a new thread.
                OpenWinPLCThread = null;
            }
        }

        #endregion PLC OPEN WINDOW

    }
}
