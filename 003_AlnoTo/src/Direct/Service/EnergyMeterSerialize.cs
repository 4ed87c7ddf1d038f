using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// Class for powermeter
    /// </summary>
    //
    // S-D: LocalVariablesNamingConvention - local variables shall be name i[A-Z].*
    //                                       (e.g. iMyLocalVariable)
    //

    // SerO: NONAMESPACE: We need many abbreviations for readability. eg. NVRAM, DLL, HMI...
    // SerO: ASTYLE: braces default (enum definition was removed from a region)

    internal class EnergyMeterSerialize
    {
        #region Attributes

        //call HMI methods by description
        static UInt32
            M_PWRM_Control = 90601,
            M_PWRM_GetSamples = 90602,
            M_PWRM_GetStatus = 90603,
            M_PWRM_Time = 90604,
            M_PWRM_Value = 90605,
            M_PWRM_ControlData = 90606;

        #endregion

        #region Structs

        /// <summary>
        /// Each struct is the request for one PWRM call: the method header first, then the
        /// parameters, then the return slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90601                              //Control word
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// The control word travels as a single byte because PWRCTRLW's underlying type is
            /// byte.
            /// </summary>
            public EnergyMeter.PWRCTRLW iCtrl_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_PWRM_Control;
                MethodID.NumOfParams = 1;
                // default(PWRRESULT) is 0, which is not a defined result. It stays that way if the
                // service never writes it.
                Return_Data = default(EnergyMeter.PWRRESULT);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90602                              //Get samples
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// The full PWRDATA struct goes both ways, and its current contents are sent out as
            /// well.
            /// </summary>
            public EnergyMeter.PWRDATA oData_Data;
            public uint oIndex_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_PWRM_GetSamples;
                // NumOfParams counts two parameters for this call.
                MethodID.NumOfParams = 2;            //resp. 4
                Return_Data = default(EnergyMeter.PWRRESULT);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90603                              //Get status
        {
            public InterfaceConfig.sBuffData MethodID;
            public uint oRdMut_Data;
            public uint oWrMut_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_PWRM_GetStatus;
                MethodID.NumOfParams = 2;            //resp. 3
                Return_Data = default(EnergyMeter.PWRRESULT);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90604                              //Get time
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRTIME iMode_Data;
            /// <summary>
            /// oTime is a 64-bit field. The byte-sized fields around it leave alignment padding
            /// under sequential layout.
            /// </summary>
            public long oTime_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_PWRM_Time;
                MethodID.NumOfParams = 2;
                Return_Data = default(EnergyMeter.PWRRESULT);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90605                              //Value
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRVAL iType_Data;
            public float oVal_Data;
            public EnergyMeter.PWRRESULT Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_PWRM_Value;
                MethodID.NumOfParams = 2;
                Return_Data = default(EnergyMeter.PWRRESULT);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90606                              //Control data
        {
            public InterfaceConfig.sBuffData MethodID;
            public EnergyMeter.PWRCTRL iCtrlData_Data;
            /// <summary>
            /// The native function returns nothing. This byte only gives the reply a return slot.
            /// </summary>
            public byte Return_Data;                    //The type is void! This type is only for the parameter!

            public void Init()
            {
                MethodID.MethodID = M_PWRM_ControlData;
                MethodID.NumOfParams = 1;
                Return_Data = 0;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Power meter API function
        /// </summary>
        /// <param name="iCtrl">defined control command</param>
        /// <returns>PWRRESULT</returns>
        public static EnergyMeter.PWRRESULT ControlWord(EnergyMeter.PWRCTRLW iCtrl)
        {
            // The method ID is set in Init, and the command is set afterwards.
            s_90601 sStruct = new s_90601();
            sStruct.Init();
            sStruct.iCtrl_Data = iCtrl;

            // This uses TransferData, not TransferServiceData as in the NVRAM calls. A failure
            // returns 0, which is not a defined PWRRESULT.
            if (!VELRETORInternal.Interface.TransferData(ref sStruct))
                return default(EnergyMeter.PWRRESULT);

            return sStruct.Return_Data;
        }

        /// <summary>
        ///  Power meter API function
        /// </summary>
        /// <param name="oData">PWRM_DATA structure</param>
        /// <param name="oIndex">out Power array index</param>
        /// <returns>PWRM_RESULT</returns>
        public static EnergyMeter.PWRRESULT GetSamples(ref EnergyMeter.PWRDATA oData, ref uint oIndex)
        {
            s_90602 sStruct = new s_90602();
            sStruct.Init();
            // The current ref values are sent along and replaced only on a successful transfer.
            sStruct.oData_Data = oData;
            sStruct.oIndex_Data = oIndex;

            if (!VELRETORInternal.Interface.TransferData(ref sStruct))
                return default(EnergyMeter.PWRRESULT);

            oData = sStruct.oData_Data;
            oIndex = sStruct.oIndex_Data;
            return sStruct.Return_Data;
        }

        /// <summary>
        /// Power meter API function
        /// </summary>
        /// <param name="oRdMut">out Read mutex var-counter</param>
        /// <param name="oWrMut">out Write mutex var-counter</param>
        /// <returns>PWRM_RESULT</returns>
        public static EnergyMeter.PWRRESULT GetStatus(ref uint oRdMut, ref uint oWrMut)
        {
            s_90603 sStruct = new s_90603();
            sStruct.Init();
            // The caller's values are sent out and overwritten only on a successful transfer.
            sStruct.oRdMut_Data = oRdMut;
            sStruct.oWrMut_Data = oWrMut;

            if (!VELRETORInternal.Interface.TransferData(ref sStruct))
                return default(EnergyMeter.PWRRESULT);

            oRdMut = sStruct.oRdMut_Data;
            oWrMut = sStruct.oWrMut_Data;
            return sStruct.Return_Data;
        }

        /// <summary>
        /// Power meter API function
        /// </summary>
        /// <param name="iMode">Type of time command</param>
        /// <param name="oTime">out Time in microseconds</param>
        /// <returns>PWRM_RESULT</returns>
        public static EnergyMeter.PWRRESULT GetTime(EnergyMeter.PWRTIME iMode, ref long oTime)
        {
            s_90604 sStruct = new s_90604();
            sStruct.Init();
            sStruct.iMode_Data = iMode;
            // The time value is copied in so that, on failure, oTime keeps what the caller passed.
            sStruct.oTime_Data = oTime;

            if (!VELRETORInternal.Interface.TransferData(ref sStruct))
                return default(EnergyMeter.PWRRESULT);

            oTime = sStruct.oTime_Data;
            return sStruct.Return_Data;
        }

        /// <summary>
        /// Power meter API function
        /// </summary>
        /// <param name="iType">Type of value</param>
        /// <param name="oVal">out Power value</param>
        /// <returns>PWRM_RESULT</returns>
        public static EnergyMeter.PWRRESULT Value(EnergyMeter.PWRVAL iType, ref float oVal)
        {
            s_90605 sStruct = new s_90605();
            sStruct.Init();
            sStruct.iType_Data = iType;
            // oVal is sent out and replaced only if the transfer succeeds.
            sStruct.oVal_Data = oVal;

            if (!VELRETORInternal.Interface.TransferData(ref sStruct))
                return default(EnergyMeter.PWRRESULT);

            oVal = sStruct.oVal_Data;
            return sStruct.Return_Data;
        }

        /// <summary>
        /// Power meter API function
        /// </summary>
        /// <param name="iCtrlData">selector mask (bit field) of AXSPSel/MFBSel/CHSingsel</param>
        /// MAIN EnergyMeter.PWRCTRL structure for System Internal/External usage!
        public static void ControlData(EnergyMeter.PWRCTRL iCtrlData)
        {
            // S-D: Shadowing variables is not allowed.
            s_90606 sStruct = new s_90606();
            // Init sets the header and zeroes the dummy return byte before the mask is attached.
            sStruct.Init();
            sStruct.iCtrlData_Data = iCtrlData;

            // The transfer result is ignored because the call returns void, so a failure is not
            // reported to the caller.
            VELRETORInternal.Interface.TransferData(ref sStruct);
        }

        #endregion
    }
}
