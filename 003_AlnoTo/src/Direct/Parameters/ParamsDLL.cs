using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Parameters
{
    #region Params structures and enum

    class ParamsDLL
    {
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte GetPrmd(int Index, ref double Value);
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte SetPrmd(int Index, double Value);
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte GetPrmi64(int Index, ref long Value);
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte SetPrmi64(int Index, long Value);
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte GetPrmb(int Index, ref byte Value, int ArrayIndex);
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte SetPrmb(int Index, byte Value, int ArrayIndex);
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
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern byte lSym(ref uint number, ref uint idx, int nb);
        /**
********************************************************************
@fn		SetPlcFlag
@return	void
@remarks
********************************************************************
*/
        [DllImport("NCTrtlib.dll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern void SetPlcFlag();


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
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmGetHead", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int GetHead(uint iNumber, ref Params.symbolNew oData, ref IntPtr oParName);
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
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmGetGroup", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int GetGroup(uint iNumber, ref int oNumbOfParsInGroup, ref int oHelpTOCIdx, ref IntPtr oGrName, ref int oSaved);
        /**
********************************************************************
@fn		GetInt64
@brief	This routine return 64-bit int parameter for given number and index.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning.
@param	uint iIndex	- Index.
@param   ePrmSrc iSource         - Machine/User rate, HMI client mode doesn't use it.
@param	ref long oData	- Returned parameter.
@param	ref TypeCode oType    - Parameter Type
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
			ITK_ERR_INVALID_SYM_NUMB		<Parameter Number, Unicode Symbol Meaning>		- Parameter number is invalid.
			ITK_ERR_INVALID_INDEX		- Parameter index is invalid.
			ITK_ERR_INTERNAL_STATE_ERROR		- parameter is not an arbitrary number.
@remarks
********************************************************************
*/
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmGetInt64", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int GetInt64(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmSrc iSource,
            ref long oData,
            ref TypeCode oType);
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
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmGetDouble", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int GetDouble(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmSrc iSource,
            ref double oData);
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
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmGetString", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int GetString(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmSrc iSource,
            IntPtr oData);
        /**
********************************************************************
@fn		SetInt64
@brief	This routine save 64-bit int parameter to Unicode.
@param	uint iPrmNum	- Parameter Number, Unicode Symbol Meaning
									to write in.
@param	uint iIndex	- Index.
@param   ePrmCaller iCaller      - PLC or HMI
@param	long iData	- Data to write.
@param   TypeCode iType          - parameter type
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmSetInt64", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int SetInt64(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmCaller iCaller,
            long iData,
            TypeCode iType
            );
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
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmSetDouble", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int SetDouble(
            uint iPrmNum,
            uint iIndex,
            Params.ePrmCaller iCaller,
            double iData);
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
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmSetString", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int SetString(
            uint iPrmNum,
            uint iIndex,
            [MarshalAs(UnmanagedType.LPWStr)]string iData);
        /**
********************************************************************
@fn		SaveAll
@brief	This routine save to disk all parameters from RAM in DOS and Numeric
			format (if needed)
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmSaveAll", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int SaveAll();
        /**
********************************************************************
@fn		SetImport
@brief	This routine monitors the transmission of numerical parameter if they are to be "filled" from disk file.
@param	BOOL iStart	- TRUE starts import; FALSE ends import
@return	int ITK_OK		<Parameter Number, Unicode Symbol Meaning>		- Execution succeeded.
@remarks
********************************************************************
*/
        [DllImport("NCTrtlib.dll", EntryPoint = "PrmSetImport", CallingConvention = CallingConvention.Cdecl,
            SetLastError = true)]
        public static extern int SetImport(bool iStart);



        #endregion ParamsDLL
    }
    #endregion Params structures and enum
}
