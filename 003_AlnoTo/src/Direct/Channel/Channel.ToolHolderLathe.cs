/*
 * Reads and writes lathe tool holder settings by building one message struct per call and passing
 * it by reference to VELRETORInternal.Interface.TransferData. Each struct starts with a method ID
 * and parameter count, followed by header/data pairs whose headers mark the data as input, output
 * or return value. A get method reads the output fields back into its ref parameters after the
 * transfer, while a set method only fills the inputs. Method IDs count up from 71800: the all-data
 * pair, the type pair, ten get/set pairs for single dimensions, then the import start/stop call.
 * Every struct's Init must run before its data fields are filled, because some Init methods reset
 * data fields.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Each public method returns -1 when TransferData reports failure; otherwise it returns the
    /// struct's return field, which Init presets to -1, so -1 also comes back unless the transfer
    /// writes another value there.
    /// </summary>
    internal class ToolHolderLatheSerialize
    {
        // private
        private static UInt32 M_Channel_ToolHolderLathe = 71800;
        /// <summary>
        /// These two IDs are written as literals but equal base+1 and base+2, so they follow the
        /// same numbering as the offset IDs.
        /// </summary>
        private static UInt32 M_GetToolHolderLathe_AllData = 71801;
        private static UInt32 M_SetToolHolderLathe_AllData = 71802;
        /// <summary>
        /// From here on, the IDs come in get/set pairs: a get sits at an odd offset and its set at
        /// the next even one.
        /// </summary>
        private static UInt32 M_GetToolHolderLathe_Type = M_Channel_ToolHolderLathe + 3;
        private static UInt32 M_SetToolHolderLathe_Type = M_Channel_ToolHolderLathe + 4;
        private static UInt32 M_GetToolHolderLathe_Height = M_Channel_ToolHolderLathe + 5;
        private static UInt32 M_SetToolHolderLathe_Height = M_Channel_ToolHolderLathe + 6;
        private static UInt32 M_GetToolHolderLathe_ShaftLength = M_Channel_ToolHolderLathe + 7;
        private static UInt32 M_SetToolHolderLathe_ShaftLength = M_Channel_ToolHolderLathe + 8;
        private static UInt32 M_GetToolHolderLathe_ShaftWidth = M_Channel_ToolHolderLathe + 9;
        private static UInt32 M_SetToolHolderLathe_ShaftWidth = M_Channel_ToolHolderLathe + 10;
        private static UInt32 M_GetToolHolderLathe_ArborLength = M_Channel_ToolHolderLathe + 11;
        private static UInt32 M_SetToolHolderLathe_ArborLength = M_Channel_ToolHolderLathe + 12;
        private static UInt32 M_GetToolHolderLathe_ArborWidth = M_Channel_ToolHolderLathe + 13;
        private static UInt32 M_SetToolHolderLathe_ArborWidth = M_Channel_ToolHolderLathe + 14;
        /// <summary>
        /// Part IDs follow get = 71805 + 2n and set = 71806 + 2n, where n is the part index set in
        /// s_71805_71824; for ArborChamferLength, n = 5 gives 71815 and 71816.
        /// </summary>
        private static UInt32 M_GetToolHolderLathe_ArborChamferLength = M_Channel_ToolHolderLathe + 15;
        private static UInt32 M_SetToolHolderLathe_ArborChamferLength = M_Channel_ToolHolderLathe + 16;
        private static UInt32 M_GetToolHolderLathe_ArborChamferWidth = M_Channel_ToolHolderLathe + 17;
        private static UInt32 M_SetToolHolderLathe_ArborChamferWidth = M_Channel_ToolHolderLathe + 18;
        /// <summary>
        /// The ArborAngle IDs, 71819 and 71820, match part index 7 in the formula above: 71805 + 14
        /// and 71806 + 14.
        /// </summary>
        private static UInt32 M_GetToolHolderLathe_ArborAngle = M_Channel_ToolHolderLathe + 19;
        private static UInt32 M_SetToolHolderLathe_ArborAngle = M_Channel_ToolHolderLathe + 20;
        private static UInt32 M_GetToolHolderLathe_ArborOverLength = M_Channel_ToolHolderLathe + 21;
        private static UInt32 M_SetToolHolderLathe_ArborOverLength = M_Channel_ToolHolderLathe + 22;
        private static UInt32 M_GetToolHolderLathe_ArborOverWidth = M_Channel_ToolHolderLathe + 23;
        private static UInt32 M_SetToolHolderLathe_ArborOverWidth = M_Channel_ToolHolderLathe + 24;

        /// <summary>
        /// A single ID with no get partner; it is used only by SetImport, and the flag it carries
        /// chooses start or stop.
        /// </summary>
        private static UInt32 M_SetToolHolderLathe_ImportStartStop = M_Channel_ToolHolderLathe + 25;

        /// <summary>
        /// Sequential layout keeps memory order equal to declaration order, so each header sits
        /// directly before its data; reordering or inserting fields changes the block handed to
        /// TransferData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71801_71802
        {

            /// <summary>
            /// Holds the method ID and the parameter count; Init sets the count, and InitGetType or
            /// InitSetType sets the ID.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// Channel and offset index select which tool holder record is addressed; both are
            /// always inputs, in the get call and the set call alike.
            /// </summary>
            public InterfaceConfig.sParData chIndex_Head; public Int32 chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head; public Int32 offsetIndex_Data;
            /// <summary>
            /// The header length for the type is 4, the same as the Int32 index fields.
            /// </summary>
            public InterfaceConfig.sParData HolderType_Head; public ToolHolderLathe.eToolHolder HolderType;
            public InterfaceConfig.sParData HolderHeight_Head; public Double HolderHeight;
            public InterfaceConfig.sParData HolderLength_Head; public Double HolderLength;
            public InterfaceConfig.sParData ShaftWidth_Head; public Double ShaftWidth;
            public InterfaceConfig.sParData ArborLength_Head; public Double ArborLength;
            public InterfaceConfig.sParData ArborWidth_Head; public Double ArborWidth;
            public InterfaceConfig.sParData ArborCornerLength_Head; public Double ArborCornerLength;
            public InterfaceConfig.sParData ArborCornerWidth_Head; public Double ArborCornerWidth;
            public InterfaceConfig.sParData ArborAngle_Head; public Double ArborAngle;
            public InterfaceConfig.sParData ArborOverLength_Head; public Double ArborOverLength;
            public InterfaceConfig.sParData ArborOverWidth_Head; public Double ArborOverWidth;
            /// <summary>
            /// The return header is marked d_ret and is counted among the 14 parameters.
            /// </summary>
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;

            /// <summary>
            /// Sets the header lengths and marks every value as output, which is the get layout;
            /// InitSetType calls this and then flips the value directions.
            /// </summary>
            public void Init()
            {
                // 14 = 2 index inputs + 11 holder values + 1 return.
                MethodID.NumOfParams = 14;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; chIndex_Head.Length = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; offsetIndex_Head.Length = 4;
                // The holder type takes 4 bytes and each Double dimension takes 8.
                HolderType_Head.Dir = InterfaceConfig.eDataDir.d_out; HolderType_Head.Length = 4;
                HolderHeight_Head.Dir = InterfaceConfig.eDataDir.d_out; HolderHeight_Head.Length = 8;
                HolderLength_Head.Dir = InterfaceConfig.eDataDir.d_out; HolderLength_Head.Length = 8;
                ShaftWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; ShaftWidth_Head.Length = 8;
                ArborLength_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborLength_Head.Length = 8;
                ArborWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborWidth_Head.Length = 8;
                ArborCornerLength_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborCornerLength_Head.Length = 8;
                ArborCornerWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborCornerWidth_Head.Length = 8;
                ArborAngle_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborAngle_Head.Length = 8;
                ArborOverLength_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborOverLength_Head.Length = 8;
                ArborOverWidth_Head.Dir = InterfaceConfig.eDataDir.d_out; ArborOverWidth_Head.Length = 8;
                // Return_Data starts at -1, so a transfer that does not write it still returns -1
                // to the caller.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1; Return_Data = -1;
            }

            /// <summary>
            /// Same layout as Init; only the method ID is added, so the 11 values stay outputs.
            /// </summary>
            public void InitGetType()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_AllData;
            }

            /// <summary>
            /// Init must come first, because it sets every value header back to d_out; the lines
            /// below then override those directions.
            /// </summary>
            public void InitSetType()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_AllData;
                // All 11 value headers become inputs, and only the return stays a d_ret field
                // coming back.
                HolderType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                HolderHeight_Head.Dir = InterfaceConfig.eDataDir.d_in;
                HolderLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ShaftWidth_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborWidth_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborCornerLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborCornerWidth_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborAngle_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborOverLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArborOverWidth_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
        }

        /// <summary>
        /// Sends channel and offset, then copies all 11 values into the ref parameters; when the
        /// transfer fails, the method returns early and the caller's variables keep their previous
        /// contents.
        /// </summary>
        public static Int32 GetAllData(Int32 chIndex, Int32 offsetIndex, ref ToolHolderLathe.eToolHolder oHolderType,
                ref Double oHolderHeight, ref Double oHolderLength, ref Double oShaftWidth, ref Double oArborLength,
                ref Double oArborWidth, ref Double oArborCornerLength, ref Double oArborCornerWidth, ref Double oArborAngle,
                ref Double oArborOverLength, ref Double oArborOverWidth)
        {
            // The new struct starts zeroed, so any field that Init does not set, such as the data
            // values, begins at 0.
            s_71801_71802 lStruct = new s_71801_71802();
            lStruct.InitGetType();

            // The indexes are set after InitGetType; this struct's Init does not touch data
            // fields, but keeping this order matches the type call, where it does.
            lStruct.chIndex_Data = chIndex;
            lStruct.offsetIndex_Data = offsetIndex;

            // The transfer fills the d_out fields in place through the ref argument; all reading
            // below relies on that.
            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                // -1 here means the transfer itself failed, which callers cannot tell apart from a
                // -1 written into the return field.
                return -1;
            }
            // The copies run only after a successful transfer, and each output field maps to the
            // ref parameter of the same meaning.
            oHolderType = lStruct.HolderType;
            oHolderHeight = lStruct.HolderHeight;
            oHolderLength = lStruct.HolderLength;
            oShaftWidth = lStruct.ShaftWidth;
            oArborLength = lStruct.ArborLength;
            oArborWidth = lStruct.ArborWidth ;
            oArborCornerLength = lStruct.ArborCornerLength;
            oArborCornerWidth = lStruct.ArborCornerWidth;
            oArborAngle = lStruct.ArborAngle ;
            oArborOverLength = lStruct.ArborOverLength;
            oArborOverWidth = lStruct.ArborOverWidth;

            // After a successful transfer, the returned value is whatever the return field then
            // holds.
            return lStruct.Return_Data;
        }

        /// <summary>
        /// Mirror of GetAllData: all 11 values travel as inputs in one transfer, and nothing is
        /// copied back except the return value.
        /// </summary>
        public static Int32 SetAllData(Int32 chIndex, Int32 offsetIndex, ToolHolderLathe.eToolHolder iHolderType,
                                                Double iHolderHeight, Double iHolderLength,
                                                Double iShaftWidth, Double iArborLength,
                                                Double iArborWidth, Double iArborCornerLength,
                                                Double iArborCornerWidth, Double iArborAngle,
                                                Double iArborOverLength, Double iArborOverWidth)
        {
            s_71801_71802 lStruct = new s_71801_71802();
            // InitSetType switches the value headers to d_in, and the method ID becomes the
            // all-data set ID, 71802.
            lStruct.InitSetType();

            lStruct.chIndex_Data = chIndex;
            lStruct.offsetIndex_Data = offsetIndex;
            // The field named HolderLength carries iHolderLength; the set ID and the field order
            // must match the get layout exactly.
            lStruct.HolderType = iHolderType;
            lStruct.HolderHeight = iHolderHeight;
            lStruct.HolderLength = iHolderLength;
            lStruct.ShaftWidth = iShaftWidth;
            lStruct.ArborLength = iArborLength;
            lStruct.ArborWidth = iArborWidth;
            lStruct.ArborCornerLength = iArborCornerLength;
            lStruct.ArborCornerWidth = iArborCornerWidth;
            lStruct.ArborAngle = iArborAngle;
            lStruct.ArborOverLength = iArborOverLength;
            lStruct.ArborOverWidth = iArborOverWidth;

            // On failure, nothing tells the caller which values, if any, were applied.
            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                return -1;
            }
            // After a successful transfer, the returned value is whatever the return field then
            // holds.
            return lStruct.Return_Data;
        }

        /// <summary>
        /// Message used for reading or writing only the holder type, with method IDs 71803 (get)
        /// and 71804 (set).
        /// </summary>
        private struct s_71803_71804
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head; public Int32 chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head; public Int32 offsetIndex_Data;
            /// <summary>
            /// The value header's direction decides whether the type is sent or received:
            /// InitSetType marks it d_in and InitGetType marks it d_out.
            /// </summary>
            public InterfaceConfig.sParData Value_Head; public ToolHolderLathe.eToolHolder Value_Data;
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
            /// <summary>
            /// Calls Init first and only then marks the value as output, since Init sets it to
            /// input.
            /// </summary>
            public void InitGetType( )
            {
                Init(); MethodID.MethodID =  M_GetToolHolderLathe_Type;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            /// <summary>
            /// Init already marks the value as input; the set below repeats that explicitly.
            /// </summary>
            public void InitSetType( )
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_Type;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            /// <summary>
            /// Unlike the other Init methods, this one also resets the data fields, so the caller's
            /// indexes and value must be assigned after any Init variant.
            /// </summary>
            private void Init( )
            {
                // 4 = channel, offset, type value and return.
                MethodID.NumOfParams = 4;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; chIndex_Head.Length = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; offsetIndex_Head.Length = 4;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in; Value_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1; Return_Data = -1;
                // Resets the data fields to zero and the type to None, so whatever the struct held
                // before is cleared.
                chIndex_Data = 0; offsetIndex_Data = 0; Value_Data = ToolHolderLathe.eToolHolder.None;
            }
        }

        /// <summary>
        /// Writes only the type for one channel/offset slot, using ID 71804.
        /// </summary>
        public static Int32 SetToolHolderLathe_Type(Int32 chIndex, Int32 offsetIndex, ToolHolderLathe.eToolHolder iValue)
        {
            s_71803_71804 lStruct = new s_71803_71804();
            // InitSetType runs before the assignments below; done the other way round, its Init
            // would reset them to 0 and None.
            lStruct.InitSetType();

            lStruct.chIndex_Data = chIndex;
            lStruct.offsetIndex_Data = offsetIndex;
            lStruct.Value_Data = iValue;

            // The type value is an input here, so nothing needs to be read back except the return
            // value.
            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                return -1;
            }
            return lStruct.Return_Data;

        }

        /// <summary>
        /// Shared message for the ten single-dimension calls; which dimension is meant is set
        /// twice, by the method ID and by partIndex_Data, and each Init variant sets both together.
        /// </summary>
        private struct s_71805_71824
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head; public Int32 chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head; public Int32 offsetIndex_Data;
            /// <summary>
            /// partIndex_Data is never set by callers; it is fixed by the Init variant chosen, from
            /// 0 (height) to 9 (arbor over width), or -1.
            /// </summary>
            public InterfaceConfig.sParData partIndex_Head; public Int32 partIndex_Data;
            public InterfaceConfig.sParData Value_Head; public Double Value_Data;
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;

            /// <summary>
            /// Chosen by SetToolHolderLathe_Part for any part item outside the ten listed; it sets
            /// the part index to -1 and marks the value as input.
            /// </summary>
            public void InitSetDefault()
            {
                Init(); partIndex_Data = -1; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Get counterpart of InitSetDefault: part index -1 and the value marked as output.
            /// </summary>
            public void InitGetDefault()
            {
                Init(); partIndex_Data = -1; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            /// <summary>
            /// Part index 0 uses IDs 71805 and 71806; the get variant marks the value as output so
            /// that TransferData can fill it.
            /// </summary>
            public void InitGetHeight()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_Height;
                partIndex_Data = 0; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetHeight()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_Height;
                partIndex_Data = 0; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Part index 1: 71805 + 2 = 71807 for the get, and 71808 for the set below.
            /// </summary>
            public void InitGetShaftLength()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ShaftLength;
                partIndex_Data = 1; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetShaftLength()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ShaftLength;
                partIndex_Data = 1; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetShaftWidth()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ShaftWidth;
                partIndex_Data = 2; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetShaftWidth()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ShaftWidth;
                partIndex_Data = 2; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborLength()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborLength;
                partIndex_Data = 3; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborLength()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborLength;
                partIndex_Data = 3; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborWidth()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborWidth;
                partIndex_Data = 4; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborWidth()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborWidth;
                partIndex_Data = 4; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborChamferLength()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborChamferLength;
                partIndex_Data = 5; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborChamferLength()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborChamferLength;
                partIndex_Data = 5; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborChamferWidth()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborChamferWidth;
                partIndex_Data = 6; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborChamferWidth()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborChamferWidth;
                partIndex_Data = 6; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Part index 7 yields 71819 and 71820, which are the ArborAngle constants.
            /// </summary>
            public void InitGetArborAngle()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborAngle;
                partIndex_Data = 7; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborAngle()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborAngle;
                partIndex_Data = 7; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborOverLength()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborOverLength;
                partIndex_Data = 8; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborOverLength()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborOverLength;
                partIndex_Data = 8; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            public void InitGetArborOverWidth()
            {
                Init(); MethodID.MethodID = M_GetToolHolderLathe_ArborOverWidth;
                partIndex_Data = 9; Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }

            public void InitSetArborOverWidth()
            {
                Init(); MethodID.MethodID = M_SetToolHolderLathe_ArborOverWidth;
                partIndex_Data = 9; Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }

            /// <summary>
            /// Sets the shared headers; each caller then overwrites the part index, and the
            /// direction where needed.
            /// </summary>
            private void Init()
            {
                // The count of 5 is channel, offset, part index, value and return.
                MethodID.NumOfParams = 5;
                // The three index-type fields are 4-byte inputs.
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; chIndex_Head.Length = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; offsetIndex_Head.Length = 4;
                partIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; partIndex_Head.Length = 4;
                // The value is a Double and so has length 8; the Init variants set its direction.
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in; Value_Head.Length = 8;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1; Return_Data = -1;
                // -1 is the part index the default variants keep; the named variants overwrite it.
                partIndex_Data = -1;
            }
        }

        /// <summary>
        /// Writes one dimension chosen by partIndex; the switch picks both the method ID and the
        /// part index before the common fields are filled.
        /// </summary>
        public static Int32 SetToolHolderLathe_Part(Int32 chIndex, Int32 offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, Double iValue)
        {
            s_71805_71824 lStruct = new s_71805_71824();
            // Every case must call an Init variant, since that sets the parameter headers; without
            // one the struct keeps only zeroed headers.
            switch( partIndex )
            {
                case ToolHolderLathe.eToolHolderPartItem.HolderHeight : lStruct.InitSetHeight(); break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftLength : lStruct.InitSetShaftLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftWidth : lStruct.InitSetShaftWidth(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborLength : lStruct.InitSetArborLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborWidth : lStruct.InitSetArborWidth(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferLength : lStruct.InitSetArborChamferLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth : lStruct.InitSetArborChamferWidth(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborAngle : lStruct.InitSetArborAngle(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverLength : lStruct.InitSetArborOverLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverWidth : lStruct.InitSetArborOverWidth(); break;
                // Part items not listed here get part index -1 and a value marked as input.
                default : lStruct.InitSetDefault(); break;
            }

            // This struct's Init does not reset these fields, but they are still assigned after
            // the switch, so they are not lost whichever variant runs.
            lStruct.chIndex_Data = chIndex;
            lStruct.offsetIndex_Data = offsetIndex;
            lStruct.Value_Data = iValue;

            // On success, the value has gone out as an input and only the return field is read.
            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                return -1;
            }
            return lStruct.Return_Data;
        }

        /// <summary>
        /// Reads only the holder type into oValue; a failed transfer leaves oValue unchanged and
        /// returns -1.
        /// </summary>
        public static Int32 GetToolHolderLathe_Type(Int32 chIndex, Int32 offsetIndex, ref ToolHolderLathe.eToolHolder oValue)
        {
            s_71803_71804 lStruct = new s_71803_71804();
            // Marks the value as d_out, so the transfer writes the type into Value_Data.
            lStruct.InitGetType();

            lStruct.chIndex_Data = chIndex;
            lStruct.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                return -1;
            }
            // Copied only after a successful transfer; a successful transfer that did not write
            // the field gives the None set by Init.
            oValue = lStruct.Value_Data;

            return lStruct.Return_Data;
        }

        /// <summary>
        /// Reads one dimension: the switch picks the get ID and part index, and the result comes
        /// back through Value_Data.
        /// </summary>
        public static Int32 GetToolHolderLathe_Part(Int32 chIndex, Int32 offsetIndex, ToolHolderLathe.eToolHolderPartItem partIndex, ref Double oValue)
        {
            s_71805_71824 lStruct = new s_71805_71824();
            // Same part-to-variant mapping as SetToolHolderLathe_Part, but with the get variants,
            // which mark the value as output.
            switch (partIndex)
            {
                case ToolHolderLathe.eToolHolderPartItem.HolderHeight: lStruct.InitGetHeight(); break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftLength: lStruct.InitGetShaftLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ShaftWidth: lStruct.InitGetShaftWidth(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborLength: lStruct.InitGetArborLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborWidth: lStruct.InitGetArborWidth(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferLength: lStruct.InitGetArborChamferLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborChamferWidth: lStruct.InitGetArborChamferWidth(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborAngle: lStruct.InitGetArborAngle(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverLength: lStruct.InitGetArborOverLength(); break;
                case ToolHolderLathe.eToolHolderPartItem.ArborOverWidth: lStruct.InitGetArborOverWidth(); break;
                // Part items not listed get part index -1 and an output value, as in the set
                // method.
                default: lStruct.InitGetDefault(); break;
            }

            // No input value is filled here; Value_Data stays 0 from the new struct until the
            // transfer writes it.
            lStruct.chIndex_Data = chIndex;
            lStruct.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                return -1;
            }
            // Assigned only on success, so a failed call leaves the caller's oValue as it was.
            oValue = lStruct.Value_Data;

            return lStruct.Return_Data;
        }

        ///////////////////////////////////////////////////////////////////////////
        // 외곽 툴홀더 Import 중단하기
        ///////////////////////////////////////////////////////////////////////////
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71825
        {
            /// <summary>
            /// Header for ID 71825 with 2 parameters: the stop flag and the return.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// MarshalAs U1 sends the bool as one byte, which matches the header length of 1 set in
            /// Init.
            /// </summary>
            public InterfaceConfig.sParData Stop_Head; [MarshalAs(UnmanagedType.U1)] public bool Stop_Data;
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;

            /// <summary>
            /// Sets the method ID and both headers in one place, because this message has no
            /// get/set variants.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetToolHolderLathe_ImportStartStop; MethodID.NumOfParams = 2;
                // The flag is the only input, and it is 1 byte wide.
                Stop_Head.Dir = InterfaceConfig.eDataDir.d_in; Stop_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1; Return_Data = -1;
            }
        }

        /// <summary>
        /// Sends a single start/stop flag for the import, with no channel or offset index.
        /// </summary>
        public static Int32 SetImport(bool iStop)
        {
            s_71825 lStruct = new s_71825();
            lStruct.Init();

            // The flag is passed through exactly as the caller gives it.
            lStruct.Stop_Data = iStop;

            // A failed transfer returns -1 without any further state change on this side.
            if (!VELRETORInternal.Interface.TransferData(ref lStruct))
            {
                return -1;
            }

            // After a successful transfer, the returned value is whatever the return field then
            // holds.
            return lStruct.Return_Data;
        }

    }
}
