using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Parameters
{
    #region Params structures and enum

    /// <summary>
    /// Facade over the parameter store. Every call below picks its target from Config.HMIClientMode
    /// at the moment of the call. When it is set, the call goes to ParamsSerialize, the remote
    /// channel; when it is not, it goes to ParamsDLL, the local native library. Return codes from
    /// either path are passed back unchanged, so callers must read them the same way whichever mode
    /// is active.
    /// </summary>
    public class Params
    {
        #region Structure and Enum

        /// <summary>
        /// Declared as sbyte so that it crosses to the native library as a single signed byte.
        /// Widening the underlying type would change the argument layout of SetInt64 and SetDouble.
        /// </summary>
        public enum ePrmCaller : sbyte
        {
            PLC = 0x4,
            HMI = 0x8
        }

        /// <summary>
        /// Declared as sbyte to match the one-byte argument the native getters expect. Keep the
        /// underlying type when adding members.
        /// </summary>
        public enum ePrmSrc : sbyte
        {
            User = 0x1,
            Machine = 0x2
        }

        /// <summary>
        /// Members carry no explicit values, so each one's number is its position, starting at
        /// zero. The native side receives these numbers inside symbolNew, so insert new members
        /// only at the end.
        /// </summary>
        public enum parDim : int
        {
            None,				/*!< Enumerator value with meaning of "not used". (Otherwise Dimensionless)  */
            Pos,  				/*!< Enumerator value with meaning of "positions dimension". */
            Speed,  				/*!< Enumerator value with meaning of "speeds dimension, M/min". */
            SpeedS,  				/*!< Enumerator value with meaning of "speeds dimension, M/sec". */
            Angle,  				/*!< Enumerator value with meaning of "Angle dimension". */
            Ramp,  				/*!< Enumerator value with meaning of "ramp dimension". */
            Acc,  				/*!< Enumerator value with meaning of "acceleration dimension". */
            SAcc,  				/*!< Enumerator value with meaning of "S acceleration dimension". */
            Time,  				/*!< Enumerator value with meaning of "time dimension, ms". */
            Gain,  				/*!< Enumerator value with meaning of "gain dimension". */
            G95,  				/*!< Enumerator value with meaning of "gain dimension in G95 regime). */
            Rate,  				/*!< Enumerator value with meaning of "Rate (Hz) dimension". */
            Volt,  				/*!< Enumerator value with meaning of "Voltage dimension". */
            Impulse,				/*!< Enumerator value with meaning of "Impulse dimension". */
            Surf,				/*!< Enumerator value with meaning of "Surface article dimension". */
            Rev,				/*!< Enumerator value with meaning of "Rev/min dimension". */
            Jerk,				/*!< Enumerator value with meaning of "Jerk dimension". */
            TimeMic,				/*!< Enumerator value with meaning of "Time dimension, microseconds". */
        };

        /** Parameter effect enumerator */
        public enum parEffect : int
        {
            /// <summary>
            /// Numbered implicitly from zero (Restart is 0, ReadOnly is 5) and filled from the
            /// native record as symbolNew.effect. Reordering members would shift those meanings.
            /// </summary>
            Restart,				/*!< Enumerator value with meaning of "active after restart". */
            MCHOff,				/*!< Enumerator value with meaning of "active after reset". */
            Immediately,			/*!< Enumerator value with meaning of "active immediately"*/
            NotUsed,				/*!< Enumerator value with meaning of "not used". */
            NCRetractWaitReq,                   /*!< Enumerator value with meaning of "Tool retract request waiting". */
            ReadOnly
        };

        /// <summary>
        /// The numbering is implicit and positional, starting at zero, and travels in
        /// symbolNew.family. Reordering members would change which scope a native value maps to.
        /// </summary>
        public enum parFamily : int
        {
            Channel,				// - used by the parameter that belongs to the channel scope;
            Axis,					// - used by the parameter that belongs to the axis scope;
            Spindle,				// - used by the parameter that belongs to the axis scope;
            MchGr,                              // - used by the parameter that belongs to the MchGr scope;
            Common                              // - used by the parameter that belongs to the common scope;
        }

        /** Parameter visualization type */
        public enum parType : int
        {
            /// <summary>
            /// Members are numbered by position from zero and arrive in symbolNew.dialogType. New
            /// members belong only at the end.
            /// </summary>
            Table,				/*!< Enumerator value with meaning of "Table selector value"*/
            TextBox,				/*!< Enumerator value with meaning of "Text box type"*/
            Check,				/*!< Enumerator value with meaning of "Check box type"*/
            Radio				/*!< Enumerator value with meaning of "Radio button type"*/
        };

        /*! Parameter information */
        /** Parameter information structure
			this structure contain info about parameter passed from/to PLC (numeric int)
		*/
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct symbolNew
        {
            /// <summary>
            /// Fields are laid out sequentially and must match the native record in order and
            /// width. Adding, removing or reordering a field corrupts every field after it when
            /// PrmGetHead fills the struct.
            /// </summary>
            public uint Number;						/*!< Parameter Number, Unicode Symbol Meaning. */
            public uint Addr;						/*!< Parameter Address*/
            public parFamily family;				/*!< family parameter belongs to */
            public parType dialogType;		                /*!< Parameter dialog type */
            public uint Help;						/*!< Parameter Help context etc*/
            /// <summary>
            /// Both the long and the double limit pairs are always present in the record. Which
            /// pair applies depends on dataType.
            /// </summary>
            public long IntMinVal;					/*!< Parameter min value ,in case it's integer type */
            public long IntMaxVal;					/*!< Parameter max value ,in case it's integer type */
            public double DblMinVal;			                /*!< Parameter min value ,in case it's double type */
            public double DblMaxVal;			                /*!< Parameter max value ,in case it's double type */
            public sbyte Security;					/*!< Parameter Security access */
            public parEffect effect;		                        /*!< Parameter change effect type */
            public parDim dimension;				/*!< Parameter dimension */
            /// <summary>
            /// TypeCode is an int-based enum, so it marshals as four bytes. The native side must
            /// use the same numbering as System.TypeCode.
            /// </summary>
            public TypeCode dataType;				/*!< Parameter data type */
            public uint ArrayMax;					/*!< Parameter Array*/
            /// <summary>
            /// Stored inline as a fixed block of 128 ANSI bytes because of CharSet.Ansi. One byte
            /// goes to the terminator, so a longer native name is truncated to 127 characters on
            /// the managed side.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string Name;							/*!< Parameter string identifier */
        }

        #endregion Structure and Enum

        #region ParamsDLL

        /**
********************************************************************
@fn		GetPrmd
@brief	This API is used by PLC program to read an axis parameter of double type.
@param	int	Index		- Index of parameter to be read
@param	ref	double Value	- Read value
@return	byte 		PLC_PRM_OK		itArbitraryNumb - parameter reading succeed.
			PLC_PRM_INT_BUFFER_OVERRRUN	             - reading/writing index is invalid
			PLC_PRM_BAD_TYPE		     - parameter is not of expected type.
			PLC_PRM_NOT_EXIST		     - parameter does not exist
@remarks

********************************************************************
*/
        public static byte GetPrmd(int Index, ref double Value)
        {
            // Checked on every call rather than cached, so the mode can be switched at run time
            // and the next call follows it.
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.GetPrmd(Index, ref Value);
            }
            else
            {
                // Returns the native status byte as is. The value is only meaningful when that
                // status reports success.
                return ParamsDLL.GetPrmd(Index, ref Value);
            }
        }
        /**
********************************************************************
@fn		SetPrmd
@brief	This API is used by PLC program to write an axis parameter of double type.
@param	int	Index		- Index of parameter to be read
@param	double Value	- Value to be written
@return	byte 		PLC_PRM_OK		itArbitraryNumb - parameter writing succeed.
			PLC_PRM_INT_BUFFER_OVERRRUN	             - reading/writing index is invalid
			PLC_PRM_BAD_TYPE		     - parameter is not of expected type.
			PLC_PRM_NOT_EXIST		     - parameter does not exist
@remarks

********************************************************************
*/
        public static byte SetPrmd(int Index, double Value)
        {
            // Routed the same way as GetPrmd. The remote path and the native path must accept the
            // same index range.
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.SetPrmd(Index, Value);
            }
            else
            {
                return ParamsDLL.SetPrmd(Index, Value);
            }
        }
        /**
********************************************************************
@fn		GetPrmi64
@brief	This API is used by PLC program to read an 64 bit int axis parameter.
@param	int	Index		- Index of parameter to be read
@param	long Value	- Read value
@return	byte 		PLC_PRM_OK		itArbitraryNumb - parameter reading succeed.
			PLC_PRM_BAD_TYPE		     - parameter is not of expected type.
			PLC_PRM_NOT_EXIST		     - parameter does not exist
@remarks

********************************************************************
*/
        public static byte GetPrmi64(int Index, ref long Value)
        {
            if (Config.HMIClientMode)
            {
                // On a failed read the out value is whatever the remote path left there. Check the
                // return code before using it.
                return ParamsSerialize.GetPrmi64(Index, ref Value);
            }
            else
            {
                return ParamsDLL.GetPrmi64(Index, ref Value);
            }
        }
        /**
********************************************************************
@fn		SetPrmi64
@brief	This API is used by PLC program to write an Int64 parameter.
@param	int	Index		- Index of parameter to be read
@param	long Value	- Value to be written
@return	byte 		PLC_PRM_OK		itArbitraryNumb - parameter writing succeed.
			PLC_PRM_INT_BUFFER_OVERRRUN	             - reading/writing index is invalid
			PLC_PRM_BAD_TYPE		     - parameter is not of expected type.
			PLC_PRM_NOT_EXIST		     - parameter does not exist
@remarks

********************************************************************
*/
        public static byte SetPrmi64(int Index, long Value)
        {
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.SetPrmi64(Index, Value);
            }
            else
            {
                return ParamsDLL.SetPrmi64(Index, Value);
            }
        }
        /**
********************************************************************
@fn		GetPrmb
@brief	This API is used by PLC program to get Bool arrayable parameters, flags, etc.
@param	int Index		- index of parameter of type bool to be read.
@param	ref byte Value		- read value.
@return	byte 		PLC_PRM_OK		itArbitraryNumb - parameter writing succeed.
			PLC_PRM_NOT_EXIST_ARRAY	     - such parameter exists but not as arrayable.
			PLC_PRM_BAD_TYPE		     - parameter is not of expected type.
			PLC_PRM_NOT_EXIST		     - parameter does not exist
@remarks

********************************************************************
*/
        public static byte GetPrmb(int Index, ref byte Value, int ArrayIndex)
        {
            // ArrayIndex selects the element of an arrayable flag parameter. The return code
            // distinguishes a non-arrayable parameter from a missing one.
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.GetPrmb(Index, ref Value, ArrayIndex);
            }
            else
            {
                return ParamsDLL.GetPrmb(Index, ref Value, ArrayIndex);
            }
        }
        /**
********************************************************************
@fn		SetPrmb
@brief	This API is used by PLC program to set Bool arrayable parameters, flags, etc
@param	int Index		- index of parameter of type bool to be read
@param	byte Value		- value to be written
@return	byte 		PLC_PRM_OK		itArbitraryNumb - parameter writing succeed.
			PLC_PRM_NOT_EXIST_ARRAY	     - such parameter exists but not as arrayable.
			PLC_PRM_BAD_TYPE		     - parameter is not of expected type.
			PLC_PRM_NOT_EXIST		     - parameter does not exist
@remarks

********************************************************************
*/
        public static byte SetPrmb(int Index, byte Value, int ArrayIndex)
        {
            // The value goes across as a raw byte rather than a bool, so a caller can pass values
            // other than 0 or 1 unchanged.
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.SetPrmb(Index, Value, ArrayIndex);
            }
            else
            {
                return ParamsDLL.SetPrmb(Index, Value, ArrayIndex);
            }
        }
        /**
********************************************************************
@fn		lSym
@param	ref uint number
@param	ref uint idx
@param	int nb
@return	byte
@remarks
********************************************************************
*/
        public static byte lSym(ref uint number, ref uint idx, int nb)
        {
            if (Config.HMIClientMode)
            {
                // Both references are passed through and may be updated by either path. Callers
                // should read them only after checking the result.
                return ParamsSerialize.lSym(ref number, ref idx, nb);
            }
            else
            {
                return ParamsDLL.lSym(ref number, ref idx, nb);
            }
        }
        /**
********************************************************************
@fn		SetPlcFlag
@return	void
@remarks
********************************************************************
*/
        public static void SetPlcFlag()
        {
            if (Config.HMIClientMode)
            {
                // Takes no arguments and returns nothing, so neither path can report a failure
                // here.
                ParamsSerialize.SetPlcFlag();
            }
            else
            {
                ParamsDLL.SetPlcFlag();
            }
        }

        /*! Parameters. New functions. See API_Param.h for definitions */
        /**
********************************************************************
@fn		GetHead
@brief	This routine return parameter ATTRIBUTES for given parameter.
@param	uint iNumber	- Parameter Number.
@param	symbolNew *oData	- Return parameter attributes.
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
			ITK_ERR_INVALID_SYM_NUMB		<Parameter Number, Unicode Symbol Meaning>		- Buffer is null.
@remarks
********************************************************************
*/
        public static int GetHead(uint iNumber, ref Params.symbolNew oData, ref IntPtr oParName)
        {
            // oParName comes back as an unmanaged pointer and is not converted here. The caller
            // must turn it into a string, and must not free it unless the native side hands over
            // ownership.
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.GetHead(iNumber, ref oData, ref oParName);
            }
            else
            {
                return ParamsDLL.GetHead(iNumber, ref oData, ref oParName);
            }
        }
        /**
********************************************************************
@fn		GetGroup
@brief	This routine return number of parameters in group.
@param	uint iNumber	- Parameter Number.
@param	int *iNumberOfParametersInGroup	- Return number of parameters in group.
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
			ITK_ERR_INVALID_SYM_NUMB		<Parameter Number, Unicode Symbol Meaning>		- invalid parameter number.
@remarks
********************************************************************
*/
        public static int GetGroup(uint iNumber, ref int oNumbOfParsInGroup, ref int oHelpTOCIdx, ref IntPtr oGrName, ref int oSaved)
        {
            // oGrName is a raw pointer, as with GetHead. The three int outputs are only defined
            // when the result is ITK_OK.
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.GetGroup(iNumber, ref oNumbOfParsInGroup, ref oHelpTOCIdx, ref oGrName, ref oSaved);
            }
            else
            {
                return ParamsDLL.GetGroup(iNumber, ref oNumbOfParsInGroup, ref oHelpTOCIdx, ref oGrName, ref oSaved);
            }
        }
        /**
********************************************************************
@fn		GetInt64
@brief	This routine return 64-bit int parameter for given number and index.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning.
@param	uint iIndex	- Index.
@param   ePrmSrc iSource         - Machine/Userate, HMI client mode doesn't use it.
@param	ref long oData	- Returned parameter.
@param	ref TypeCode oType    - Parameter Type
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
			ITK_ERR_INVALID_SYM_NUMB		<Parameter Number, Unicode Symbol Meaning>		- Parameter number is invalid.
			ITK_ERR_INVALID_INDEX		- Parameter index is invalid.
			ITK_ERR_INTERNAL_STATE_ERROR		- parameter is not an arbitrary number.
@remarks
********************************************************************
*/
        public static int GetInt64(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmSrc iSource,
            ref long oData,
            ref TypeCode oType)
        {
            if (Config.HMIClientMode)
            {
                // According to the remarks, iSource is ignored in client mode, so Machine and User
                // reads may return the same value there.
                return ParamsSerialize.GetInt64(iPrmNum, iIndex, iSource, ref oData, ref oType);
            }
            else
            {
                return ParamsDLL.GetInt64(iPrmNum, iIndex, iSource, ref oData, ref oType);
            }

        }
        /**
********************************************************************
@fn		GetDouble
@brief	This routine return double parameter for given number and index.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning.
@param	uint iIndex	- Index.
@param   ePrmSrc iSource         - Machine/User rate, HMI client mode doesn't use it.
@param	ref double oData	- Returned parameter.
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
			ITK_ERR_INVALID_SYM_NUMB		<Parameter Number, Unicode Symbol Meaning>		- Parameter number is invalid.
			ITK_ERR_INVALID_INDEX		- Parameter index is invalid.
			ITK_ERR_INTERNAL_STATE_ERROR		- parameter is not an arbitrary number.
@remarks
********************************************************************
*/
        public static int GetDouble(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmSrc iSource,
            ref double oData)
        {
            if (Config.HMIClientMode)
            {
                // Goes to the native library only when not in client mode. On failure oData keeps
                // the value the caller passed in.
                return ParamsSerialize.GetDouble(iPrmNum, iIndex, iSource, ref oData);
            }
            else
            {
                return ParamsDLL.GetDouble(iPrmNum, iIndex, iSource, ref oData);
            }
        }
        /**
********************************************************************
@fn		GetString
@brief	This routine return string parameter for given number and index.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning.
@param	uint iIndex	- Index.
@param   ePrmSrc iSource         - Machine/User rate, HMI client mode doesn't use it.
@param	ref char *oData	- Return data buffer, space must be allocated in advance. Use NC function GetHead
				for defined parameter structure to obtain string type max length.
                                Buffer isz must be passed with last element == 0 (assicz terminated) !!!
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
			ITK_ERR_INVALID_SYM_NUMB		<Parameter Number, Unicode Symbol Meaning>		- parameter number is invalid.
			ITK_ERR_INVALID_SYM_TYPE		<Parameter Number, Unicode Symbol Meaning>		- lenght of returned string
			ITK_ERR_INVALID_INDEX		- parameter index is invalid.
			ITK_ERR_INTERNAL_STATE_ERROR		- parameter is not a string.
@remarks
********************************************************************
*/
        public static int GetString(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmSrc iSource,
            ref string oData)
        {
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.GetString(iPrmNum, iIndex, iSource, ref oData);
            }
            else
            {
                // Size in bytes, not characters. The native side gets no length, so the buffer
                // holds a full string parameter (Config.NumberOfCharsInStrPar UTF-16 characters)
                // plus a two-byte terminator.
                int cnt = (Config.NumberOfCharsInStrPar + 1) * 2;

                // Unmanaged buffer owned by this method. It is released below on the normal return
                // path whatever the native result is.
                IntPtr pString = System.Runtime.InteropServices.Marshal.AllocHGlobal(cnt);

                int ret = -1;

                // The native function writes into pString and receives no length; it writes at
                // most one string parameter and its terminator, which the buffer above holds.
                ret = ParamsDLL.GetString(iPrmNum, iIndex, iSource, pString);

                // Non-negative results count as success. On a negative result oData is left as the
                // caller passed it.
                if (ret >= 0)
                {
                    // Reads UTF-16 up to the first two-byte zero, so the native side must
                    // terminate the string inside the buffer.
                    oData = System.Runtime.InteropServices.Marshal.PtrToStringUni(pString);
                }
                // Freed after the copy, since PtrToStringUni has already copied the text into a
                // managed string.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pString);
                return ret;
            }

        }
        /**
********************************************************************
@fn		SetInt64
@brief	This routine save 64-bit int parameter to Unicode.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning
									to write in.
@param	uint iIndex	- Index.
@param   TypeCode iType          - parameter type
@param   ePrmCaller iCaller      - PLC or HMI
@param	long iData	- Data to write.
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        public static int SetInt64(
            uint iPrmNum,
            uint iIndex,
            TypeCode iType,
            Params.ePrmCaller iCaller,
            long iData
            )
        {
            if (Config.HMIClientMode)
            {
                // The public signature takes iType before iCaller, but both targets take (number,
                // index, caller, data, type). Keep this reordering if either signature changes.
                return ParamsSerialize.SetInt64(iPrmNum, iIndex, iCaller, iData, iType);
            }
            else
            {
                // Same argument order as the native export PrmSetInt64, which is the order its
                // import declares.
                return ParamsDLL.SetInt64(iPrmNum, iIndex, iCaller, iData, iType);
            }
        }
        /**
********************************************************************
@fn		SetDouble
@brief	This routine save double parameter to Unicode.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning
									to write in.
@param	uint iIndex	- Index.
@param  ePrmCaller iCaller       - PLC or HMI
@param	double iData	- Data to write.
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        public static int SetDouble(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmCaller iCaller,
            double iData)
        {
            if (Config.HMIClientMode)
            {
                // iCaller tells the target whether the write comes from the PLC or the HMI, as bit
                // values 0x4 or 0x8.
                return ParamsSerialize.SetDouble(iPrmNum, iIndex, iCaller, iData);
            }
            else
            {
                return ParamsDLL.SetDouble(iPrmNum, iIndex, iCaller, iData);
            }
        }
        /**
********************************************************************
@fn		SetString
@brief	This routine set string parameter for given number and index. Use
		this routine to write parameter with type eSTRING, and parameter
		type DOS.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning.
@param	uint iIndex	- Index.
@param	char *iData	- Data to write.
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        public static int SetString(
            uint iPrmNum,
            uint iIndex,
            string iData)
        {
            if (Config.HMIClientMode)
            {
                // A null iData is passed on to the remote path as is. The native path marshals it
                // as LPWStr.
                return ParamsSerialize.SetString(iPrmNum, iIndex, iData);
            }
            else
            {
                return ParamsDLL.SetString(iPrmNum, iIndex, iData);
            }
        }
        /**
********************************************************************
@fn		SaveAll
@brief	This routine save to disk all parameters from RAM in DOS and Numeric
			format (if needed)
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        public static int SaveAll()
        {
            if (Config.HMIClientMode)
            {
                return ParamsSerialize.SaveAll();
            }
            else
            {

                // Persists the values currently held in RAM. Writes made through the setters above
                // reach disk only after this call.
                return ParamsDLL.SaveAll();
            }
        }
        /**
********************************************************************
@fn		SetImport
@brief	This routine monitors the transmission of numerical parameter if they are to be "filled" from disk file.
@param	BOOL iStart	- TRUE starts import; FALSE ends import
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        public static int SetImport(bool iStart)
        {
            if (Config.HMIClientMode)
            {
                // Calls are expected in pairs: true starts an import and false ends it. Leaving
                // out the closing false leaves the import state open on the target.
                return ParamsSerialize.SetImport(iStart);
            }
            else
            {
                return ParamsDLL.SetImport(iStart);
            }
        }



        #endregion ParamsDLL
    }
    #endregion Params structures and enum
}
