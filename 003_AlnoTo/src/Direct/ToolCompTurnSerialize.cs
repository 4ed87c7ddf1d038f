/*
 * Exposes get and set calls for turning tool offsets (length per axis, radius, Q value, comment),
 * a load-error query and two whole-record reads, each by building a fixed-layout request struct
 * and handing it to VELRETORInternal.Interface.TransferData. Every call follows the same order:
 * create the call's private struct, run its Init to write the method identifier, parameter count
 * and each parameter header's direction and byte length, then copy the arguments into the data
 * fields. After the transfer the method copies any results back into its ref parameters and
 * returns Return_Data. A failed transfer returns -1 at once, or 0 for the load-error query, and
 * leaves the ref arguments unchanged. The only shared state is the set of static method
 * identifiers that each Init reads.
 */
using System;
using System.Runtime.InteropServices;
using AlnoTo;

namespace AlnoTo.Direct
{
    /// <summary>
    /// Serialization of turning toolcompensation data
    /// </summary>
    internal class ToolCompTurnSerialize
    {
        /// <summary>
        /// Identifier for the per-axis length read. s_71301.Init writes it into MethodID, so each
        /// struct must reference its own identifier field or the request is sent under another
        /// call's identifier.
        /// </summary>
        private static uint M_GetToolOffsetTurn_Len = 71301;
        /// <summary>Function Id: GetToolOffsetTurn_Len</summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">duplo index of the offset</param>
        /// <param name="AxIndex">zero base axis number; range of val: [0;[NCSDef_API.MAX_AXES - 1]]</param>
        /// <param name="Value">Referenz to value to receive</param>
        /// <param name="iWear">TRUE but FALSE for geometries</param>
        /// <param name="iSecondTbl">access second tool table</param>
        /// <returns>Value has been transfered</returns>
        public static int GetToolOffsetTurn_Len(int chIndex, int offsetIndex, int AxIndex, ref double Value, bool iWear, bool iSecondTbl)
        {
            // Init runs before the arguments are copied because it resets iWear_Data and
            // iSecondTbl_Data to false and Return_Data to -1. Running it afterwards would discard
            // the caller's flags.
            s_71301 local_Var = new s_71301();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.AxIndex_Data = AxIndex;
            // The current Value is also sent in, so the caller's variable serves as input and,
            // after a successful transfer, as output.
            local_Var.Value_Data = Value;
            local_Var.iWear_Data = iWear;
            local_Var.iSecondTbl_Data = iSecondTbl;
            // On a failed transfer the method returns -1 immediately and Value keeps whatever the
            // caller passed in.
            if(!VELRETORInternal.Interface.TransferData<s_71301>(ref local_Var))
                return -1;
            // Reached only after a successful transfer. Value takes what is in Value_Data at that
            // point, and Return_Data, preset to -1 by Init, is returned as -1 unless the transfer
            // wrote it.
            Value = local_Var.Value_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Sequential layout makes the field order the byte order of the request: MethodID comes
        /// first, then each parameter as a sParData header followed by its data, with the return
        /// slot last. Fields must therefore not be reordered or inserted without updating Init.
        /// Header Length values mirror marshalled sizes: Int32 is 4 bytes, Double 8, and a Boolean
        /// field marshals as a 4-byte value by default.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71301 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData AxIndex_Head;
          public Int32 AxIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          public Double Value_Data;
          public InterfaceConfig.sParData iWear_Head;
          public Boolean iWear_Data;
          public InterfaceConfig.sParData iSecondTbl_Head;
          public Boolean iSecondTbl_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_GetToolOffsetTurn_Len;
   // Seven headers follow MethodID: six arguments plus the return slot. Adding or removing a
   // parameter must change this count together with the fields.
   MethodID.NumOfParams = 7;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   AxIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   Value_Head.Length = 8;
   iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
   // The length is 4 because a Boolean struct field is marshalled as a 4-byte integer, not as 1
   // byte.
   iWear_Head.Length = 4;
   iWear_Data = false;
   iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iSecondTbl_Head.Length = 4;
   iSecondTbl_Data = false;
   // The return slot carries direction d_ret instead of d_in, which marks it as the call's result
   // rather than an argument.
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Function sets tool offset value
        /// </summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">Duplo index of the offset</param>
        /// <param name="AxIndex">Zero base axis number; range of val: [0;[NCSDef_API.MAX_AXES - 1]]</param>
        /// <param name="Value">value to transmit</param>
        /// <param name="iWear">True=Wear(URS), False=Geometries(NLS)</param>
        /// <param name="iSecondTbl">Second tool table, true=TM32 else Tool table</param>
        /// <returns>
        /// result of the operation
        /// </returns>
        private static uint M_SetToolOffsetTurn_Len = 71302;
        /// <summary>
        /// Uses the same build-and-transfer sequence as the getter, but nothing is copied back. The
        /// caller sees only Return_Data, or -1 when the transfer fails.
        /// </summary>
        public static int SetToolOffsetTurn_Len(int chIndex, int offsetIndex, int AxIndex, double Value, bool iWear, bool iSecondTbl)
        {
            s_71302 local_Var = new s_71302();
            // Init must come before the field assignments, since it overwrites both flag fields
            // with false.
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.AxIndex_Data = AxIndex;
            local_Var.Value_Data = Value;
            local_Var.iWear_Data = iWear;
            local_Var.iSecondTbl_Data = iSecondTbl;
            if(!VELRETORInternal.Interface.TransferData<s_71302>(ref local_Var))
                return -1;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Matches s_71301 field for field. Only the identifier written by Init differs, and that
        /// identifier is what distinguishes the set call from the get call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71302 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData AxIndex_Head;
          public Int32 AxIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          public Double Value_Data;
          public InterfaceConfig.sParData iWear_Head;
          public Boolean iWear_Data;
          public InterfaceConfig.sParData iSecondTbl_Head;
          public Boolean iSecondTbl_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_SetToolOffsetTurn_Len;
   // The count is also seven here: chIndex, offsetIndex, AxIndex, Value, iWear, iSecondTbl and the
   // return slot.
   MethodID.NumOfParams = 7;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   AxIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   Value_Head.Length = 8;
   iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iWear_Head.Length = 4;
   iWear_Data = false;
   iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iSecondTbl_Head.Length = 4;
   iSecondTbl_Data = false;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Identifier for the radius read. Unlike the length calls, this call has no axis index and
        /// no second-table flag.
        /// </summary>
        private static uint M_GetToolOffsetTurn_Rad = 71303;
        /// <summary>Function Id: GetToolOffsetTurn_Rad</summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">duplo index of the offset</param>
        /// <param name="Value">Referenz to value to receive</param>
        /// <param name="iWear">true = wear, false = geometries</param>
        /// <returns>value has been transfered</returns>
        public static int GetToolOffsetTurn_Rad(int chIndex, int offsetIndex, ref double Value, bool iWear)
        {
            // The radius read takes four parameters instead of six and otherwise follows the same
            // order: Init, argument copy, transfer, copy-back.
            s_71303 local_Var = new s_71303();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.Value_Data = Value;
            local_Var.iWear_Data = iWear;
            if(!VELRETORInternal.Interface.TransferData<s_71303>(ref local_Var))
                return -1;
            // Value changes only here, after a successful transfer.
            Value = local_Var.Value_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Five header-and-data pairs follow MethodID: chIndex, offsetIndex, Value, iWear and the
        /// return slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71303 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          public Double Value_Data;
          public InterfaceConfig.sParData iWear_Head;
          public Boolean iWear_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_GetToolOffsetTurn_Rad;
   // 5 is four arguments plus the return slot. For example, dropping iWear would require 4 here
   // and the removal of its header and data fields.
   MethodID.NumOfParams = 5;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   Value_Head.Length = 8;
   iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iWear_Head.Length = 4;
   iWear_Data = false;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Function sets tool offset radius value
        /// </summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">Duplo index of the offset</param> 
        /// <param name="Value">value to transmit</param>
        /// <param name="iWear">true = wear, false = geometries</param>
        /// <returns>
        /// result of the operation
        /// </returns>
        private static uint M_SetToolOffsetTurn_Rad = 71304;
        /// <summary>
        /// Sends chIndex, offsetIndex, Value and iWear, then returns Return_Data, or -1 if the
        /// transfer fails.
        /// </summary>
        public static int SetToolOffsetTurn_Rad(int chIndex, int offsetIndex, double Value, bool iWear)
        {
            s_71304 local_Var = new s_71304();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.Value_Data = Value;
            local_Var.iWear_Data = iWear;
            if(!VELRETORInternal.Interface.TransferData<s_71304>(ref local_Var))
                return -1;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Has the same shape as s_71303; the two differ only in the identifier Init writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71304 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          public Double Value_Data;
          public InterfaceConfig.sParData iWear_Head;
          public Boolean iWear_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_SetToolOffsetTurn_Rad;
   MethodID.NumOfParams = 5;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   Value_Head.Length = 8;
   iWear_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iWear_Head.Length = 4;
   iWear_Data = false;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Identifier for the Q value read, whose data field is an Int32 rather than a Double.
        /// </summary>
        private static uint M_GetToolOffsetTurn_QValue = 71305;
        /// <summary>Function Id: GetToolOffsetTurn_QValue</summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">duplo index of the offset</param>
        /// <param name="Value">Referenz to value to receive</param>
        /// <returns>value has been transfered</returns>
        public static int GetToolOffsetTurn_QValue(int chIndex, int offsetIndex, ref int Value)
        {
            // The ref int is sent in and read back after the transfer. A failed transfer leaves it
            // untouched and returns -1.
            s_71305 local_Var = new s_71305();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.Value_Data = Value;
            if(!VELRETORInternal.Interface.TransferData<s_71305>(ref local_Var))
                return -1;
            Value = local_Var.Value_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Value_Data is an Int32 here, so its header Length is 4 rather than the 8 used for Double
        /// values elsewhere in the file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71305 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          public Int32 Value_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_GetToolOffsetTurn_QValue;
   // Four slots: chIndex, offsetIndex, Value and the return value.
   MethodID.NumOfParams = 4;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   // Matches the 4-byte Int32 data field.
   Value_Head.Length = 4;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Function sets tool offset Q value
        /// </summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">Duplo index of the offset</param>
        /// <param name="Value">Value to transmit</param>
        /// <returns>
        /// result of the operation
        /// </returns>
        private static uint M_SetToolOffsetTurn_QValue = 71306;
        /// <summary>
        /// Sends the Q value as a Double into an 8-byte data field and returns Return_Data, or -1
        /// when the transfer fails.
        /// </summary>
        public static int SetToolOffsetTurn_QValue(int chIndex, int offsetIndex, double Value)
        {
            s_71306 local_Var = new s_71306();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.Value_Data = Value;
            if(!VELRETORInternal.Interface.TransferData<s_71306>(ref local_Var))
                return -1;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Uses the same field order as s_71305, but Value_Data is declared as a Double.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71306 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          public Double Value_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_SetToolOffsetTurn_QValue;
   MethodID.NumOfParams = 4;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   // 8 bytes for the Double Value_Data.
   Value_Head.Length = 8;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Identifier for reading an offset comment string.
        /// </summary>
        private static uint M_GetToolOffsetTurn_Comment = 71307;
        /// <summary>Function Id: GetToolOffsetTurn_Comment</summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">duplo index of the offset</param>
        /// <param name="Value">Referenz to value to receive</param>
        /// <returns>value has been transfered</returns>
        public static int GetToolOffsetTurn_Comment(int chIndex, int offsetIndex, ref string Value, bool iSecondTbl)
        {
            // Only chIndex, offsetIndex and iSecondTbl are copied in; the caller's Value is not
            // sent. Value is replaced by Value_Data only after a successful transfer.
            s_71307 local_Var = new s_71307();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.iSecondTbl_Data = iSecondTbl;
            if(!VELRETORInternal.Interface.TransferData<s_71307>(ref local_Var))
                return -1;
            Value = local_Var.Value_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Value_Data is marshalled inline as a fixed 512-character buffer. With CharSet.Unicode
        /// each character takes 2 bytes, which gives the 1024 that Init sets as its header Length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71307 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
          public String Value_Data;
          public InterfaceConfig.sParData iSecondTbl_Head;
          public Boolean iSecondTbl_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_GetToolOffsetTurn_Comment;
   // Five slots: chIndex, offsetIndex, Value, iSecondTbl and the return slot.
   MethodID.NumOfParams = 5;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   // 1024 is 512 characters times 2 bytes per UTF-16 character, matching SizeConst on Value_Data.
   // Changing one requires changing the other.
   Value_Head.Length = 1024;
   iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iSecondTbl_Head.Length = 4;
   iSecondTbl_Data = false;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Function sets tool offset Comment
        /// </summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">Duplo index of the offset</param>
        /// <param name="Value">Value to transmit</param>
        /// <returns>
        /// result of the operation
        /// </returns>
        private static uint M_SetToolOffsetTurn_Comment = 71308;
        /// <summary>
        /// Copies the string into the inline 512-character field. As a ByValTStr buffer it holds at
        /// most 511 characters plus the terminating null, so longer text is truncated when the
        /// struct is marshalled.
        /// </summary>
        public static int SetToolOffsetTurn_Comment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value, bool iSecondTbl)
        {
            s_71308 local_Var = new s_71308();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            local_Var.Value_Data = Value;
            local_Var.iSecondTbl_Data = iSecondTbl;
            if(!VELRETORInternal.Interface.TransferData<s_71308>(ref local_Var))
                return -1;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Same layout as s_71307, including the 512-character inline string; only the identifier
        /// differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71308 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData Value_Head;
          [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
          public String Value_Data;
          public InterfaceConfig.sParData iSecondTbl_Head;
          public Boolean iSecondTbl_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_SetToolOffsetTurn_Comment;
   MethodID.NumOfParams = 5;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
   // Same 512 × 2 = 1024 byte size as in the getter.
   Value_Head.Length = 1024;
   iSecondTbl_Head.Dir = InterfaceConfig.eDataDir.d_in;
   iSecondTbl_Head.Length = 4;
   iSecondTbl_Data = false;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Identifier for the load-error query.
        /// </summary>
        private static uint M_GetToolOffset_LoadErrors = 71309;
        /// <summary>
        /// Function to return the load errors of the tool offset table
        /// </summary>
        /// <param name="iOffsetType">Access tool table (0) or second table of TM32 (1)</param>
        /// <param name="oReadError">Array of bytes with the load error messages received from reading the file table </param>
        /// <param name="oWriteError">Array of bytes with the load erorr messages received from writing the file table</param>
        /// <param name="iArrayLen">Numer of errors (items in the arrays)</param>
        /// <returns>result of the operation</returns>
        public static int GetToolOffset_LoadErrors(int iOffsetType, ref byte[] oReadError, ref byte[] oWriteError, int iArrayLen)
        {
            // Unlike the other calls, a failed transfer returns 0, which is also the value Init
            // presets in Return_Data. The ref arrays are then left as the caller passed them.
            s_71309 local_Var = new s_71309();
            local_Var.Init();
            local_Var.iOffsetType_Data = iOffsetType;
            // Only the table selector and iArrayLen go out; the two arrays are not filled in
            // beforehand.
            local_Var.iArrayLen_Data = iArrayLen;
            if(!VELRETORInternal.Interface.TransferData<s_71309>(ref local_Var))
                return 0;
            // After a successful transfer, both caller arrays are replaced by the struct's array
            // fields rather than filled element by element.
            oReadError = local_Var.oReadError_Data;
            oWriteError = local_Var.oWriteError_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// This struct has no sParData headers. Its fields follow MethodID directly in this order:
        /// offset type, read errors, write errors, length, return. Each error array is marshalled
        /// inline as exactly 1000 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71309
        {
            public InterfaceConfig.sBuffData MethodID;
            public int iOffsetType_Data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public byte[] oReadError_Data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public byte[] oWriteError_Data;
            public int iArrayLen_Data;
            public int Return_Data;
            /// <summary>
            /// Init writes only the identifier and a return preset of 0.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetToolOffset_LoadErrors;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Identifier for reading a whole record of the first table.
        /// </summary>
        private static uint M_GetAllTurnDataFirst = 71310;
        /// <summary>
        /// Get complete data set of the active tool
        /// </summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">Duplo index of the offset</param>
        /// <param name="dvalXgeo">Geometry x offset</param>
        /// <param name="dvalXwr">Wear x offset</param>
        /// <param name="dvalYgeo">Geometry y offset</param>
        /// <param name="dvalYwr">Wear y offset</param>
        /// <param name="dvalZgeo">Geometry z offset</param>
        /// <param name="dvalZwr">Wear z offset</param>
        /// <param name="dvalRgeo">Geometry tool radius</param>
        /// <param name="dvalRwr">Wear tool radius</param>
        /// <param name="ivalQ">Q Value</param>
        /// <returns>True if no error</returns>
        public static int GetAllTurnDataFirst(int chIndex, int offsetIndex, ref double dvalXgeo, ref double dvalXwr, ref double dvalYgeo, ref double dvalYwr, ref double dvalZgeo, ref double dvalZwr, ref double dvalRgeo, ref double dvalRwr, ref byte ivalQ)
        {
            // Only chIndex and offsetIndex are sent. All nine results come back through
            // out-direction headers and are written to the ref parameters only after a successful
            // transfer.
            s_71310 local_Var = new s_71310();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            if(!VELRETORInternal.Interface.TransferData<s_71310>(ref local_Var))
                return -1;
            // The assignment order here differs from the field order in the struct, but each ref
            // parameter is taken from its matching field, for example dvalXwr from valXwr_Data.
            dvalXgeo = local_Var.valXgeo_Data;
            dvalYgeo = local_Var.valYgeo_Data;
            dvalZgeo = local_Var.valZgeo_Data;
            dvalRgeo = local_Var.valRgeo_Data;
            dvalXwr = local_Var.valXwr_Data;
            dvalYwr = local_Var.valYwr_Data;
            dvalZwr = local_Var.valZwr_Data;
            dvalRwr = local_Var.valRwr_Data;
            // Q arrives as a single byte, matching its 1-byte header.
            ivalQ = local_Var.valQ_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Field order is chIndex, offsetIndex, then X, Y, Z and R each as a geometry/wear pair,
        /// then Q and the return slot. This order is the wire order, so it is independent of the
        /// public method's parameter order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71310 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData valXgeo_Head;
          public Double valXgeo_Data;
          public InterfaceConfig.sParData valXwr_Head;
          public Double valXwr_Data;
          public InterfaceConfig.sParData valYgeo_Head;
          public Double valYgeo_Data;
          public InterfaceConfig.sParData valYwr_Head;
          public Double valYwr_Data;
          public InterfaceConfig.sParData valZgeo_Head;
          public Double valZgeo_Data;
          public InterfaceConfig.sParData valZwr_Head;
          public Double valZwr_Data;
          public InterfaceConfig.sParData valRgeo_Head;
          public Double valRgeo_Data;
          public InterfaceConfig.sParData valRwr_Head;
          public Double valRwr_Data;
          public InterfaceConfig.sParData valQ_Head;
          public byte valQ_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_GetAllTurnDataFirst;
   // 12 is 2 inputs, 8 Double outputs, 1 byte for Q and 1 return slot.
   MethodID.NumOfParams = 12;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   // d_out marks these slots as results only, in contrast to the d_in headers used by the
   // single-value calls.
   valXgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valXgeo_Head.Length = 8;
   valXwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valXwr_Head.Length = 8;
   valYgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valYgeo_Head.Length = 8;
   valYwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valYwr_Head.Length = 8;
   valZgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valZgeo_Head.Length = 8;
   valZwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valZwr_Head.Length = 8;
   valRgeo_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valRgeo_Head.Length = 8;
   valRwr_Head.Dir = InterfaceConfig.eDataDir.d_out;
   valRwr_Head.Length = 8;
   valQ_Head.Dir = InterfaceConfig.eDataDir.d_out;
   // One byte for the byte-typed Q.
   valQ_Head.Length = 1;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
        /// <summary>
        /// Identifier for the whole-record read of the second table.
        /// </summary>
        private static uint M_GetAllTurnDataSec = 71311;
        /// <summary>
        /// Get complete data set of the second tool table
        /// </summary>
        /// <param name="chIndex">nc channel of initialization</param>
        /// <param name="offsetIndex">Duplo index of the offset</param>
        /// <param name="dvalXgeo">Geometry x offset</param>
        /// <param name="dvalYgeo">Geometry y offset</param>
        /// <param name="dvalZgeo">Geometry z offset</param>
        /// <returns>True if no error</returns>
        public static int GetAllTurnDataSec(int chIndex, int offsetIndex, ref double dvalXgeo, ref double dvalYgeo, ref double dvalZgeo)
        {
            // Sends chIndex and offsetIndex and reads three Double values back into the X, Y and Z
            // geometry parameters. On failure they stay unchanged and -1 is returned.
            s_71311 local_Var = new s_71311();
            local_Var.Init();
            local_Var.chIndex_Data = chIndex;
            local_Var.offsetIndex_Data = offsetIndex;
            if(!VELRETORInternal.Interface.TransferData<s_71311>(ref local_Var))
                return -1;
            dvalXgeo = local_Var.ValueX_Data;
            dvalYgeo = local_Var.ValueY_Data;
            dvalZgeo = local_Var.ValueZ_Data;
            return local_Var.Return_Data;
        }

        /// <summary>
        /// Three out slots, ValueX, ValueY and ValueZ, follow the two inputs. This struct has no
        /// wear, radius or Q fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
         private struct s_71311 {
          public InterfaceConfig.sBuffData MethodID;
          public InterfaceConfig.sParData chIndex_Head;
          public Int32 chIndex_Data;
          public InterfaceConfig.sParData offsetIndex_Head;
          public Int32 offsetIndex_Data;
          public InterfaceConfig.sParData ValueX_Head;
          public Double ValueX_Data;
          public InterfaceConfig.sParData ValueY_Head;
          public Double ValueY_Data;
          public InterfaceConfig.sParData ValueZ_Head;
          public Double ValueZ_Data;
          public InterfaceConfig.sParData Return_Head;
          public Int32 Return_Data;
          public void Init()
          {
   MethodID.MethodID = M_GetAllTurnDataSec;
   // 6 is 2 inputs, 3 outputs and 1 return slot.
   MethodID.NumOfParams = 6;
   chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   chIndex_Head.Length = 4;
   offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
   offsetIndex_Head.Length = 4;
   ValueX_Head.Dir = InterfaceConfig.eDataDir.d_out;
   ValueX_Head.Length = 8;
   ValueY_Head.Dir = InterfaceConfig.eDataDir.d_out;
   ValueY_Head.Length = 8;
   ValueZ_Head.Dir = InterfaceConfig.eDataDir.d_out;
   ValueZ_Head.Length = 8;
   Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
   Return_Head.Length = 1;
   Return_Data = -1;
          }
         }
    }
}
