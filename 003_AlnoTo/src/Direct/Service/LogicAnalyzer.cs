using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    /* A NOTE ON USE OF THIS INTERFACE
     * Using the logic analyzer is quite tricky as we can't transfer array objects via NCTalk. There are
     * several functions of serialize (see LogicAnalyzerSerialize.cs) that allows us to receive or send 
     * array-like objects. They were made for LogicAnalyzer API but they are imported here too.
     * The special functions handling arrays are e.g. GetMultipleData, SetDataForParameters as well as
     * functions for clearing marked logic analyzer data
    */

    /*!
     *\class LogicAnalyzer
     *\brief Logic analyzer interface
     * NOTE: the logic analyzer bank API doesn't provide InitAAnalyzer() because
     * of negligible actual use.
     * InitAAnalyzer() is preformed by the service during the analyzer bank creation.
     */
    // SerO: NONAMESPACE: We need many abbreviations for readability. eg. Realtime, PWR, API...
    // SerO: ASTYLE: braces default (enum definition was removed from a region)
    public class LogicAnalyzer
    {
        #region LA API (BANK + A-ANALYZER)

        /*!
         *\fn GetAnalData()
         *\brief Returns the value of data stored at index (single data)
         *\param index from which index should be returned data (the function performs also locks, that's why
         * it must be kept)
         *\return int the value of data at index
         *\sa GetMultipleData()
         */
        public static int GetAnalData(int index)
        {
            // Every analyzer call below branches on Config.HMIClientMode in the same way: service
            // request or direct native call.
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalData(index);
            else
                return LogicAnalyzerDLL.GetAnalData(index);
        }

        /*!
         *\fn SetAnalSource ()
         *\brief Set One Analyzer Input for Bank
         *\param[in] index 0 - 7; the index of analyzer input
         *\param[in] id the id af variable
         *\param[in] p1 1) n axis or n UCU or first number for some items or n channels in table
         *\param[in] p2 2) n-2 item or n-3 DSP or second number for some items or n cycles in table
         *\param[in] trig true if Analyzer input represent a trigger
         *\param[in] isTrue true if trigger reacts if predicate is true otherwise react if false
         *\return void 
         */
        public static void SetAnalSource(int index, int id, int p1, int p2, bool trig, bool isTrue)
        {
            // As the method comment says, index 0 to 7 selects the analyzer input. The value is
            // passed through without a range check here.
            if (Config.HMIClientMode)
                LogicAnalyzerSerialize.SetAnalSource(index, id, p1, p2, trig, isTrue);
            else
                LogicAnalyzerDLL.SetAnalSource(index, id, p1, p2, trig, isTrue);
        }

        /*!
         *\fn ResetAnalParameters()
         *\brief Reset All inputs
         *\return void
         */
        public static void ResetAnalParameters()
        {
            if (Config.HMIClientMode)
                LogicAnalyzerSerialize.ResetAnalParameters();
            else
                LogicAnalyzerDLL.ResetAnalParameters();
        }

        /*!
         *\fn StartAnal()
         *\brief Starts Logic Analyzer
         *\return void
         */
        public static void StartAnal()
        {
            if (Config.HMIClientMode)
                LogicAnalyzerSerialize.StartAnal();
            else
                LogicAnalyzerDLL.StartAnal();
        }

        /*!
         *\fn StopAnal()
         *\brief Stops Logic Analyzer
         *\return void
         */
        public static void StopAnal()
        {
            if (Config.HMIClientMode)
                LogicAnalyzerSerialize.StopAnal();
            else
                LogicAnalyzerDLL.StopAnal();
        }

        /*!
         *\fn GetAnalTrig()
         *\brief Gets trigger state
         *\return bool true if Logic Analyzer is triggered
         */
        public static bool GetAnalTrig()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalTrig();
            else
                return LogicAnalyzerDLL.GetAnalTrig();
        }

        /*!
         *\fn GetAnalReady()
         *\brief Gets ready state
         *\return bool true if Logic Analyzer is ready
         */
        public static bool GetAnalReady()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalReady();
            else
                return LogicAnalyzerDLL.GetAnalReady();
        }

        /*!
         *\fn GetAnalTrigTime()
         *\brief Gets trigger time
         *\return time for trigger counter running
         */
        public static int GetAnalTrigTime()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalTrigTime();
            else
                return LogicAnalyzerDLL.GetAnalTrigTime();
        }

        /*!
         *\fn GetAnalStopTime()
         *\brief Gets time of analyzer readiness
         *\return time for ready time
         */
        public static int GetAnalStopTime()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalStopTime();
            else
                return LogicAnalyzerDLL.GetAnalStopTime();
        }

        /*!
         *\fn GetSizeOfAnalPuff()
         *\brief Gets size of data buffer
         *\return number of samples
         */
        public static int GetSizeOfAnalPuff()
        {
            // The buffer size in samples is the natural bound for the data-read calls.
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetSizeOfAnalPuff();
            else
                return LogicAnalyzerDLL.GetSizeOfAnalPuff();
        }

        /*!
         *\fn GetAnalStart()
         *\brief Gets recording state
         *\return bool true if recording is enabled
         */
        public static bool GetAnalStart()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalStart();
            else
                return LogicAnalyzerDLL.GetAnalStart();
        }

        /*!
         *\fn GetAnalTime()
         *\brief Gets data recording period
         *\return period in us
         */
        public static int GetAnalTime()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalTime();
            else
                return LogicAnalyzerDLL.GetAnalTime();
        }

        /*!
         *\fn GetAnalCycle()
         *\brief Gets current data write position
         *\return index position
         */
        public static int GetAnalCycle()
        {
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalCycle();
            else
                return LogicAnalyzerDLL.GetAnalCycle();
        }

        /*!
         *\fn GetAnalUsed()
         *\brief Gets usage state
         *\param[in] index 0-7 the index of analyzer input
         *\return bool true if analyzer input is used
         */
        public static bool GetAnalUsed(int index)
        {
            // Index 0 to 7 per the method comment. It is not range-checked here.
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalUsed(index);
            else
                return LogicAnalyzerDLL.GetAnalUsed(index);
        }

        /*!
         *\fn SetAnalTime()
         *\brief Sets data recordings period
         *\param[in] plc if true then period will be setted to plc period
         *\return void
         */
        public static void SetAnalTime(bool plc)
        {
            // true selects the PLC period. The method comment gives no meaning for false.
            if (Config.HMIClientMode)
                LogicAnalyzerSerialize.SetAnalTime(plc);
            else
                LogicAnalyzerDLL.SetAnalTime(plc);
        }

        /*!
         *\fn GetAnalUsedAll()
         *\brief Returns an array of used entries for each Analyzer Input
         *\param[out] oUsed A bitwise array (of integers) of info about available entries for each Analyzer Input
         *\return 0 or -1 - in case of error
        */
        public static int GetAnalUsedAll(ref uint oUsed)
        {
            // oUsed is a bit field with one bit per analyzer input.
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalUsedAll(ref oUsed);
            else
                return LogicAnalyzerDLL.GetAnalUsedAll(ref oUsed);
        }

        /*!
         *\fn GetAnalData()
         *\overload
         *\brief Returns a vector of data - The main function for reading logic analyzer data
         *\param[in]      iStartIndex - NIY - this param differs from inherited function (iStartIndex set in HMI only)
         *\param[in, out] ioNumbOfData- Number of requested data - the real number is returned back
         *\param[in, out] oData       - vector with data reveived from DSP
         *\param[in, out] oTrigTime   - universal analyzer time when trigger occurred
         *\return = 0 = carry on || -1 = error
         */
        public static int GetAnalData(int iStartIndex, ref int ioNumbOfData, ref int[] oData, ref int oTrigTime)
        {
            //use the overload here - this overload serves to read data buffer from service-side
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalMultiData(iStartIndex, ref ioNumbOfData, ref oData, ref oTrigTime);
            else
            {
                // The native path cannot take a managed int[], so the data goes through an
                // unmanaged buffer.
                int ret = 0;
                // Each element is a 4-byte int, so a 256-element oData gives a 1024-byte buffer.
                int p_size = sizeof(int);
                // The size comes from oData.Length, so oData must be allocated before the call. A
                // null array throws here.
                IntPtr msg_ptr = Marshal.AllocHGlobal(oData.Length * p_size);

                // The native side writes up to ioNumbOfData values into msg_ptr and updates
                // ioNumbOfData with the count actually returned.
                ret = LogicAnalyzerDLL.GetAnalMultiData(iStartIndex, ref ioNumbOfData, msg_ptr, ref oTrigTime);

                // All oData.Length slots are copied back, including any past ioNumbOfData that the
                // native side did not write.
                for (int i = 0; i < oData.Length; i++)
                    oData[i] = Marshal.ReadInt32(msg_ptr + i * p_size);

                // The unmanaged buffer must be freed on every path, because the garbage collector
                // does not release it.
                Marshal.FreeHGlobal(msg_ptr);
                return ret;
            }
        }

        /*!
         * \fn GetAnalTimeAndPos()
         * \brief Reads analyzer time, data write position and (most important) Trig and Analyzer Settings flags
         * \param[out] oTime        Analyz time
         * \param[out] oTrigTime    Time when trigger/start occurred
         * \param[out] oTrigd       Is trigger satisfied (analyser has start DSP analyzer)
         * \param[out] oReady       Analyzer is ready
         * \param[out] oAnalStarted Is analyzer measuring
         * \return:                 Return = -1 = Error | 0 = no error
         */
        public static int GetAnalTimeAndPos(ref int oTime, ref int oTrigTime, ref bool oTrigd, ref bool oReady, ref bool oAnalStarted)
        {
            // This one call returns the time, trigger time and three state flags, instead of
            // polling them one by one.
            if (Config.HMIClientMode)
                return LogicAnalyzerSerialize.GetAnalTimeAndPos(ref oTime, ref oTrigTime, ref oTrigd, ref oReady, ref oAnalStarted);
            else
                return LogicAnalyzerDLL.GetAnalTimeAndPos(ref oTime, ref oTrigTime, ref oTrigd, ref oReady, ref oAnalStarted);
        }

        #endregion
    }
}
