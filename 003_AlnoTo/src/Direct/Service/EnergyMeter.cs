using System;

namespace AlnoTo.Direct.Service
{
    //
    // S-D: LocalVariablesNamingConvention - local variables shall be name i[A-Z].*
    //                                       (e.g. iMyLocalVariable)
    //

    /*!
     *\class EnergyMeter
     *\brief Energy Meter interface
     */
    // SerO: NONAMESPACE: We need many abbreviations for readability. eg. Realtime, PWR, API...
    // SerO: ASTYLE: braces default (enum definition was removed from a region)
    public class EnergyMeter
    {
        #region Enumerations

        /// <summary>
        /// These are control commands sent as a single byte to the PWRM functions.
        /// </summary>
        public enum PWRCTRLW : byte
        {
            pwrCTRL_START = 0x01,
            pwrCTRL_STOP = 0x02,
            pwrCTRL_SetUserMeter = 0x0A,
            pwrCTRL_ResetAll = 0x0B,
        }

        /// <summary>
        /// Result codes are one byte. The serialized path returns default(PWRRESULT), which is 0
        /// and matches none of these members, when a transfer fails.
        /// </summary>
        public enum PWRRESULT : byte
        {
            pwrRes_OK = 0x01,
            pwrRes_RUN = 0x0A,
            pwrRes_STOP = 0x0B,
            pwrRes_ParErr = 0x0F,
            pwrRes_NoData = 0x10,
        }

        public enum PWRTIME : byte
        {
            pwrTIME_Now = 0x01,
            pwrTIME_User = 0x02,
            pwrTIME_Sample = 0x03,
        }

        /// <summary>
        /// Values 0 to 11 are instantaneous quantities. 100 and 101 select the meter counters.
        /// </summary>
        public enum PWRVAL : byte
        {
            pwrVAL_Uavr = 0,
            pwrVAL_Iavr = 1,
            pwrVAL_Peff = 2,
            pwrVAL_CosF = 3,
            pwrVAL_Seff = 4,
            pwrVAL_Sbase = 5,
            pwrVAL_U1 = 6,
            pwrVAL_U2 = 7,
            pwrVAL_U3 = 8,
            pwrVAL_I1 = 9,
            pwrVAL_I2 = 10,
            pwrVAL_I3 = 11,
            pwrVAL_EnerMeter = 100,
            pwrVAL_UserMeter = 101,
        }

        #endregion

        #region Structures

        /// <summary>
        /// This struct is passed by ref to the native library and copied into the serialized
        /// request, so field order and types define its layout.
        /// </summary>
        public struct PWRDATA
        {
            public float Power;          //!< доля потребляемой(генер.) активной мощности
            public uint Marker;           //!< маркер (YYIIIIII) - YY=[рабочая суб-область: шпиндель 
        }
        /// <summary>
        /// This is the selection mask passed by value to ControlData. Changing the field types
        /// changes the layout the native side receives.
        /// </summary>
        public struct PWRCTRL
        {
            public uint Axes;             //!< битовая маска осей контролируемых SPP (bit=num,0=no FB, 1=FB use)
            public ushort Spindles;        //!< битовая маска осей контролируемых SPP (bit=num,0=no FB, 1=FB use)
            public byte Channels;          //!< битовая маска каналов контролируемых SPP (bit=num,0=no FB, 1=FB use)
        }

        #endregion

        /*!
         *\fn ControlWord
         *\brief Sets control word for Energy Meter module
         *\param iCtrl defined control command
         *\return: PWRM_RESULT
         */
        public static PWRRESULT ControlWord(PWRCTRLW iCtrl)
        {
            // Config.HMIClientMode chooses between a serialized request to the service and a
            // direct native call. Every method below follows this same split.
            if (Config.HMIClientMode)
                return EnergyMeterSerialize.ControlWord(iCtrl);
            else
                return EnergyMeterDLL.ControlWord(iCtrl);
        }

        /*!
         *\fn GetSamples
         *\brief Gets power data array
         *\param oData (out) PWRM_DATA structure
         *\param oIndex (out) Power array index
         *\return: PWRM_RESULT
         */
        public static PWRRESULT GetSamples(ref PWRDATA oData, ref uint oIndex)
        {
            // In client mode oData and oIndex are sent along and overwritten only if the transfer
            // succeeds.
            if (Config.HMIClientMode)
                return EnergyMeterSerialize.GetSamples(ref oData, ref oIndex);
            else
                return EnergyMeterDLL.GetSamples(ref oData, ref oIndex);
        }

        /*!
         *\fn GetStatus
         *\brief Gets Energy Meter module status
         *\param oRdMut (out) Read mutex var-counter
         *\param oWrMut (out) Write mutex var-counter
         *\return: PWRM_RESULT
         */
        public static PWRRESULT GetStatus(ref uint oRdMut, ref uint oWrMut)
        {
            if (Config.HMIClientMode)
                return EnergyMeterSerialize.GetStatus(ref oRdMut, ref oWrMut);
            else
                return EnergyMeterDLL.GetStatus(ref oRdMut, ref oWrMut);
        }

        /*!
         *\fn GetTime
         *\brief Gets Energy Meter software time
         *\param iMode Type of time command
         *\param oTime (out) Time in microseconds
         *\return: PWRM_RESULT
         */
        public static PWRRESULT GetTime(PWRTIME iMode, ref long oTime)
        {
            // As the method comment says, oTime is in microseconds. iMode selects which time is
            // read.
            if (Config.HMIClientMode)
                return EnergyMeterSerialize.GetTime(iMode, ref oTime);
            else
                return EnergyMeterDLL.GetTime(iMode, ref oTime);
        }

        /*!
         *\fn Value
         *\brief Gets defined Energy Meter value
         *\param iType Type of value
         *\param oVal (out) Power value
         *\return: PWRM_RESULT
         */
        public static PWRRESULT Value(PWRVAL iType, ref float oVal)
        {
            // On a client-mode transfer failure oVal keeps its input value and the result is 0.
            if (Config.HMIClientMode)
                return EnergyMeterSerialize.Value(iType, ref oVal);
            else
                return EnergyMeterDLL.Value(iType, ref oVal);
        }
    }
}
