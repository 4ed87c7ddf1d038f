/*
 * Declares cdecl P/Invoke bindings to the PWRM_ entry points of NCTrtlib.dll. EnergyMeter calls
 * these when Config.HMIClientMode is false, and routes to EnergyMeterSerialize otherwise. Each ref
 * parameter lets the native side write its output straight into the caller's variable.
 */
using System.Runtime.InteropServices;

// SerO: NONAMESPACE: We need many abbreviations for readability. eg. Realtime, PWR, API...
// SerO: ASTYLE: braces default (enum definition was removed from a region)

namespace AlnoTo.Direct.Service
{
    internal class EnergyMeterDLL
    {
        #region Functions (DLL import)

        #region PWRM API

        /// <summary>
        /// SetLastError keeps the native error code so Marshal.GetLastWin32Error can read it after
        /// the call.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "PWRM_ControlWord", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern EnergyMeter.PWRRESULT ControlWord(EnergyMeter.PWRCTRLW iCtrl);

        /// <summary>
        /// oData is passed as a pointer to a PWRDATA laid out as a float then a uint.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "PWRM_GetSamples", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern EnergyMeter.PWRRESULT GetSamples(ref EnergyMeter.PWRDATA oData, ref uint oIndex);

        [DllImport("NCTrtlib.dll", EntryPoint = "PWRM_GetStatus", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern EnergyMeter.PWRRESULT GetStatus(ref uint oRdMut, ref uint oWrMut);

        /// <summary>
        /// iMode selects which time the native side writes into the 64-bit oTime.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "PWRM_GetTime", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern EnergyMeter.PWRRESULT GetTime(EnergyMeter.PWRTIME iMode, ref long oTime);

        [DllImport("NCTrtlib.dll", EntryPoint = "PWRM_Value", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern EnergyMeter.PWRRESULT Value(EnergyMeter.PWRVAL iType, ref float oVal);

        #endregion

        #region PWRM API - control data

        /// <summary>
        /// PWRCTRL goes by value as three bit masks; the call returns nothing, so callers get no
        /// result code.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "PWRM_ControlData", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void ControlData(EnergyMeter.PWRCTRL iCtrlData);

        #endregion

        #endregion
    }
}
