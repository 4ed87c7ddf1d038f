/*
 * Wraps a set of remote work-offset calls as static methods, each of which builds one fixed-layout
 * struct and passes it by reference to a transfer routine. Every wrapper creates its struct, calls
 * Init to set the method ID and the parameter headers, copies its arguments into the data fields
 * and then transfers. If the transfer fails, the wrapper returns a sentinel value. Otherwise it
 * copies result fields back into its ref parameters and returns Return_Data. The private static
 * IDs are read only by the Init methods, so each struct carries the ID of the wrapper that uses
 * it.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    class WorkOffsetsSerialize
    {
        /// <summary>
        /// Method IDs written into MethodID.MethodID by each struct's Init; one constant per
        /// wrapper and struct pair, in the same order as the methods below.
        /// </summary>
        private static uint M_GetWorkOffset_Offset = 71101;
        private static uint M_SetWorkOffset_Offset = 71102;
        private static uint M_GetWorkOffset_Rotate = 71103;
        private static uint M_SetWorkOffset_Rotate = 71104;
        private static uint M_GetWorkOffset_Comment = 71105;
        private static uint M_SetWorkOffset_Comment = 71106;
        private static uint M_GetWorkOffset_LoadErrors = 71107;
        private static uint M_SetWorkOffset_InitTable = 71108;
        private static uint M_GetWorkOffset_All = 71109;

        /// <summary>
        /// Reads one axis value of a work offset. Value goes out as input and is overwritten with
        /// the struct's Value_Data only when the transfer succeeds, so on failure the caller's
        /// original value is left unchanged.
        /// </summary>
        public static int GetWorkOffset_Offset(int offsetIndex, int AxIndex, ref double Value)
        {
            s_71101 _Data_s_71101;
            _Data_s_71101 = new s_71101();
            // Init must run before the fields are used: a freshly constructed struct is all zeros,
            // so without it the MethodID and the header directions and lengths would all be zero.
            _Data_s_71101.Init();
            _Data_s_71101.offsetIndex_Data = offsetIndex;
            _Data_s_71101.AxIndex_Data = AxIndex;
            _Data_s_71101.Value_Data = Value;
            // The struct is passed by ref so the transfer can write results into its fields; -1
            // here means the transfer itself failed, not a remote error code.
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71101))
                return -1;
            Value = _Data_s_71101.Value_Data;
            // Return_Data starts at -1 from Init, so a transfer that reports success but never
            // writes it still yields -1.
            return _Data_s_71101.Return_Data;
        }
        /// <summary>
        /// Writes one axis value of a work offset. Nothing is copied back; only Return_Data, or -1
        /// on a failed transfer, reaches the caller.
        /// </summary>
        public static int SetWorkOffset_Offset(int offsetIndex, int AxIndex, double Value)
        {
            s_71102 _Data_s_71102;
            _Data_s_71102 = new s_71102();
            _Data_s_71102.Init();
            _Data_s_71102.offsetIndex_Data = offsetIndex;
            _Data_s_71102.AxIndex_Data = AxIndex;
            _Data_s_71102.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71102))
                return -1;
            return _Data_s_71102.Return_Data;
        }
        /// <summary>
        /// Reads a rotation value addressed by offset, plane and channel index, following the same
        /// copy-in, transfer, copy-back steps as GetWorkOffset_Offset.
        /// </summary>
        public static int GetWorkOffset_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, ref double Value)
        {
            s_71103 _Data_s_71103;
            _Data_s_71103 = new s_71103();
            _Data_s_71103.Init();
            _Data_s_71103.offsetIndex_Data = offsetIndex;
            _Data_s_71103.PlaneIndex_Data = PlaneIndex;
            _Data_s_71103.ChIndex_Data = ChIndex;
            _Data_s_71103.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71103))
                return -1;
            Value = _Data_s_71103.Value_Data;
            return _Data_s_71103.Return_Data;
        }
        /// <summary>
        /// Writes a rotation value addressed by offset, plane and channel index. Apart from the
        /// result code, nothing is copied back.
        /// </summary>
        public static int SetWorkOffset_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, double Value)
        {
            s_71104 _Data_s_71104;
            _Data_s_71104 = new s_71104();
            _Data_s_71104.Init();
            _Data_s_71104.offsetIndex_Data = offsetIndex;
            _Data_s_71104.PlaneIndex_Data = PlaneIndex;
            _Data_s_71104.ChIndex_Data = ChIndex;
            _Data_s_71104.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71104))
                return -1;
            return _Data_s_71104.Return_Data;
        }
        /// <summary>
        /// Reads the comment text for an offset and channel. Value_Data is not set before the
        /// transfer, so the string the caller passes in is never sent.
        /// </summary>
        public static int GetWorkOffset_Comment(int offsetIndex, int ChIndex, ref string Value)
        {
            s_71105 _Data_s_71105;
            _Data_s_71105 = new s_71105();
            _Data_s_71105.Init();
            _Data_s_71105.offsetIndex_Data = offsetIndex;
            _Data_s_71105.ChIndex_Data = ChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71105))
                return -1;
            // The marshaled field holds at most 511 characters plus a terminator, so the returned
            // comment is never longer than that.
            Value = _Data_s_71105.Value_Data;
            return _Data_s_71105.Return_Data;
        }
        /// <summary>
        /// Writes the comment text. The MarshalAs attribute on Value only matters if this method is
        /// called through interop; here the string is simply copied into the struct field.
        /// </summary>
        public static int SetWorkOffset_Comment(int offsetIndex, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            s_71106 _Data_s_71106;
            _Data_s_71106 = new s_71106();
            _Data_s_71106.Init();
            _Data_s_71106.offsetIndex_Data = offsetIndex;
            _Data_s_71106.ChIndex_Data = ChIndex;
            // ByValTStr marshaling keeps at most 511 characters plus the terminator, so a longer
            // comment is cut short when the struct is marshaled.
            _Data_s_71106.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71106))
                return -1;
            return _Data_s_71106.Return_Data;
        }
        /// <summary>
        /// Fetches four error arrays. Unlike the other getters, this one returns 0 rather than -1
        /// when the transfer fails, and it leaves all four ref arrays untouched in that case.
        /// </summary>
        public static int GetWorkOffset_LoadErrors(ref ulong[] oReadErrAx, ref ulong[] oWriteErrAx, ref ulong[] oReadErrRC, ref ulong[] oWriteErrRC, int iArrayLen)
        {
            s_71107 _Data_s_71107;
            _Data_s_71107 = new s_71107();
            _Data_s_71107.Init();
            // iArrayLen is sent as a plain field, but each marshaled array is fixed at 106 entries
            // whatever value is passed here.
            _Data_s_71107.iArrayLen = iArrayLen;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71107))
                return 0;
            // These assignments replace the caller's array references with the struct's arrays
            // rather than copying into the caller's existing arrays.
            oReadErrAx = _Data_s_71107.oReadErrAx;
            oWriteErrAx = _Data_s_71107.oWriteErrAx;
            oReadErrRC = _Data_s_71107.oReadErrRC;
            oWriteErrRC = _Data_s_71107.oWriteErrRC;
            return _Data_s_71107.Return_Data;
        }
        /// <summary>
        /// Sends a data file name and a comment file name, returning an unsigned status. Both the
        /// initial Return_Data and the failed-transfer result are 0, so a 0 result alone does not
        /// tell the two cases apart.
        /// </summary>
        public static UInt32 SetWorkOffset_InitTable(string iDataFileName, string iCommentFileName)
        {
            s_71108 _Data_s_71108;
            _Data_s_71108 = new s_71108();
            _Data_s_71108.Init();
            // Conv_ClientToServer writes straight into the struct field; when it reports false,
            // the field is overwritten with the caller's name unchanged.
            if (!Config.Conv_ClientToServer(iDataFileName, ref _Data_s_71108.iDataFileName))
                _Data_s_71108.iDataFileName = iDataFileName;
            if (!Config.Conv_ClientToServer(iCommentFileName, ref _Data_s_71108.iCommentFileName))
                _Data_s_71108.iCommentFileName = iCommentFileName;
            // This call uses TransferStatusData, not TransferData, which is the only such use in
            // this class.
            if (!VELRETORInternal.Interface.TransferStatusData(ref _Data_s_71108))
                return 0;
            return _Data_s_71108.Return_Data;
        }

        // All
        public static int GetWorkOffset_All(int offsetIndex, int ChIndex, ref double[] oValue, ref double[] oRotateVal, ref string oComment)
        {
            // Reads the whole work offset for one offset and channel in a single transfer: 32
            // offset values, 3 rotation values and a comment.
            s_71109 _Data_s_71109;
            _Data_s_71109 = new s_71109();
            _Data_s_71109.Init();
            _Data_s_71109.offsetIndex_Data = offsetIndex;
            _Data_s_71109.ChIndex_Data = ChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref _Data_s_71109))
                return -1;
            // The caller's ref variables receive the struct's arrays and string only after a
            // successful transfer; on failure they keep whatever they held before and -1 is
            // returned.
            oValue = _Data_s_71109.OffsVal_Data;
            oRotateVal = _Data_s_71109.RotVal_Data;
            oComment = _Data_s_71109.Comment_Data;
            return _Data_s_71109.Return_Data;
        }

        /// <summary>
        /// Request layout for GetWorkOffset_Offset. Sequential layout keeps fields in declaration
        /// order, so each header sits directly before its data field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71101
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData AxIndex_Head;
            public Int32 AxIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            public Double Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            /// <summary>
            /// Sets four parameters: offsetIndex, AxIndex, Value and the Return pair. Each Length
            /// is a byte count, for example 4 for Int32 and 8 for Double.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetWorkOffset_Offset;
                MethodID.NumOfParams = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxIndex_Head.Length = sizeof(Int32);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = sizeof(Double);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                // -1 is the preset result that the wrapper returns if the field is never written.
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Request layout for SetWorkOffset_Offset; it has the same shape as s_71101 and differs
        /// only in the method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71102
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData AxIndex_Head;
            public Int32 AxIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            public Double Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetWorkOffset_Offset;
                MethodID.NumOfParams = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxIndex_Head.Length = sizeof(Int32);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = sizeof(Double);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Request layout for the rotation getter, with a PlaneIndex and a ChIndex pair added,
        /// which gives five headed parameters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71103
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData PlaneIndex_Head;
            public Int32 PlaneIndex_Data;
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            public Double Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetWorkOffset_Rotate;
                MethodID.NumOfParams = 5;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                PlaneIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                PlaneIndex_Head.Length = sizeof(Int32);
                ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChIndex_Head.Length = sizeof(Int32);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = sizeof(Double);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Request layout for the rotation setter; its fields and header settings match s_71103
        /// except for the method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71104
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData PlaneIndex_Head;
            public Int32 PlaneIndex_Data;
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            public Double Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetWorkOffset_Rotate;
                MethodID.NumOfParams = 5;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                PlaneIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                PlaneIndex_Head.Length = sizeof(Int32);
                ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChIndex_Head.Length = sizeof(Int32);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = sizeof(Double);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Request layout for the comment getter: two index pairs, an inline string buffer and the
        /// Return pair.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71105
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// SizeConst counts characters, and with CharSet.Unicode each one takes 2 bytes: 1024 /
            /// 2 = 512 characters, or 1024 bytes, which matches Value_Head.Length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024 / 2)]
            public String Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetWorkOffset_Comment;
                MethodID.NumOfParams = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChIndex_Head.Length = sizeof(Int32);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // This 1024 must stay in step with the SizeConst above. Changing one without the
                // other would make the header length disagree with the marshaled buffer size.
                Value_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Request layout for the comment setter; it has the same shape and sizes as s_71105 and
        /// differs only in the method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71106
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024 / 2)]
            public String Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetWorkOffset_Comment;
                MethodID.NumOfParams = 4;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChIndex_Head.Length = sizeof(Int32);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Request layout for the load-error query. It has no parameter headers, and Init leaves
        /// NumOfParams at its zero default.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71107
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// Each array is marshaled inline as 106 UInt64 values, which is 848 bytes. The four
            /// arrays together take 3392 bytes before iArrayLen.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106)]
            public UInt64[] oReadErrAx;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106)]
            public UInt64[] oWriteErrAx;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106)]
            public UInt64[] oReadErrRC;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106)]
            public UInt64[] oWriteErrRC;

            public Int32 iArrayLen;
            public Int32 Return_Data;

            /// <summary>
            /// Only the method ID and the result are set. Return_Data starts at 0 to match the
            /// wrapper's failure value.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetWorkOffset_LoadErrors;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request layout for the table-initialisation call: the method ID, two inline file-name
        /// buffers and an unsigned result.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71108
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// 512 / 2 = 256 UTF-16 characters, or 512 bytes, for each path. Longer converted names
            /// are cut to 255 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512 / 2)]
            public String iDataFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512 / 2)]
            public String iCommentFileName;
            public UInt32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetWorkOffset_InitTable;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request layout for the combined query. Each output array and the comment buffer is
        /// preceded by its own header, marked as output.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71109
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            public InterfaceConfig.sParData OffsVal_Head;
            /// <summary>
            /// The 32 Double values are marshaled inline, which is 256 bytes and matches
            /// OffsVal_Head.Length, sizeof(Double) * 32.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public Double[] OffsVal_Data;
            public InterfaceConfig.sParData RotVal_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public Double[] RotVal_Data;
            public InterfaceConfig.sParData Comment_Head;
            /// <summary>
            /// 64 Unicode characters at 2 bytes each gives the 128 bytes set in Comment_Head.Length
            /// below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public String Comment_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetWorkOffset_All;
                // Six headed parameters: offsetIndex, ChIndex, OffsVal, RotVal, Comment and the
                // Return pair.
                MethodID.NumOfParams = 6;
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(Int32);
                ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChIndex_Head.Length = sizeof(Int32);
                OffsVal_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // Each output header length must match the SizeConst of its field times the
                // element size; for example 3 rotation values × 8 bytes = 24.
                OffsVal_Head.Length = sizeof(Double) * 32;
                RotVal_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RotVal_Head.Length = sizeof(Double) * 3;
                Comment_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Comment_Head.Length = 64 * 2;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Here the result length is given as 4 bytes, which is the size of Return_Data.
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }
    }
}
