/*
 * Offers the same logic-analyzer calls as the direct DLL imports, but sends each one as a
 * fixed-layout message through VELRETORInternal.Interface.TransferServiceData. Each call has a
 * numeric method ID from 90201 to 90218 and a private sequential struct named after that ID. A
 * public method creates its struct, calls Init to fill in the ID, the parameter count and each
 * header's direction and byte length, copies its arguments into the data fields, transfers the
 * struct by reference and then reads the results back out of it. Every call builds its own struct,
 * so no state carries over from one call to the next. When the transfer reports failure, getters
 * return a fixed fallback value instead of the struct's contents, and setters ignore the result.
 */
using System;
using System.Runtime.InteropServices;
namespace AlnoTo.Direct.Service
{
    internal class LogicAnalyzerSerialize
    {
        /// <summary>
        /// The IDs run consecutively from 90201, and each one is written into MethodID by the Init
        /// of the struct with the same number. Changing a value here changes which service the
        /// matching public method reaches.
        /// </summary>
        private static uint M_GetAnalData = 90201;
        private static uint M_SetAnalSource = 90202;
        private static uint M_ResetAnalParameters = 90203;
        private static uint M_StartAnal = 90204;
        private static uint M_StopAnal = 90205;
        private static uint M_GetAnalTrig = 90206;
        private static uint M_GetAnalReady = 90207;
        private static uint M_GetAnalTrigTime = 90208;
        private static uint M_GetAnalStopTime = 90209;
        private static uint M_GetSizeOfAnalPuff = 90210;
        private static uint M_GetAnalStart = 90211;
        private static uint M_GetAnalTime = 90212;
        private static uint M_GetAnalCycle = 90213;
        private static uint M_GetAnalUsed = 90214;
        private static uint M_SetAnalTime = 90215;
        private static uint M_GetAnalUsedAll = 90216;
        private static uint M_GetAnalMultiData = 90217;
        private static uint M_GetAnalTimeAndPos = 90218;
        /// <summary>
        /// Sequential layout keeps the fields in declaration order, so the message is the MethodID
        /// block followed by a header and value pair for each parameter and then for the return.
        /// The field order in every struct below is therefore the order on the wire.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90201
        {
            /// <summary>
            /// NumOfParams counts the sParData headers, including the return header, so index and
            /// Return give 2 here. Each header Length equals the byte size of the field that
            /// follows it: 4 for an Int32 and 1 for a one-byte bool.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetAnalData;
                MethodID.NumOfParams = 2;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// Six input headers plus the return header make the 7 in NumOfParams. The two bool inputs
        /// are marshalled as U1, so their headers declare 1 byte while the four Int32 inputs
        /// declare 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90202
        {
            public void Init()
            {
                MethodID.MethodID = M_SetAnalSource;
                MethodID.NumOfParams = 7;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                id_Head.Dir = InterfaceConfig.eDataDir.d_in;
                id_Head.Length = 4;
                p1_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p1_Head.Length = 4;
                p2_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p2_Head.Length = 4;
                trig_Head.Dir = InterfaceConfig.eDataDir.d_in;
                trig_Head.Length = 1;
                isTrue_Head.Dir = InterfaceConfig.eDataDir.d_in;
                isTrue_Head.Length = 1;
                // A void return still takes up a one-byte Return_Data slot with a one-byte header,
                // which keeps the message in the same header-then-value shape as calls that do
                // return something.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData id_Head;
            public Int32 id_Data;
            public InterfaceConfig.sParData p1_Head;
            public Int32 p1_Data;
            public InterfaceConfig.sParData p2_Head;
            public Int32 p2_Data;
            public InterfaceConfig.sParData trig_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool trig_Data;
            public InterfaceConfig.sParData isTrue_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool isTrue_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
        }

        /// <summary>
        /// This message has no arguments: only MethodID and a one-byte void return slot, hence
        /// NumOfParams 1. s_90204 and s_90205 have the identical shape and differ only in the ID
        /// they carry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90203
        {
            public void Init()
            {
                MethodID.MethodID = M_ResetAnalParameters;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
        }

        /// <summary>
        /// Same shape as s_90203, carrying the StartAnal ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90204
        {
            public void Init()
            {
                MethodID.MethodID = M_StartAnal;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
        }

        /// <summary>
        /// Same shape as s_90203, carrying the StopAnal ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90205
        {
            public void Init()
            {
                MethodID.MethodID = M_StopAnal;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
        }

        /// <summary>
        /// Bool result: the one-byte return header matches the U1 Return_Data, which starts as
        /// false before the transfer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90206
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalTrig;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
        }

        /// <summary>
        /// Same bool-result shape as s_90206, for the ready flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90207
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalReady;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
        }

        /// <summary>
        /// Int32 result with a 4-byte return header and Return_Data starting at 0. The structs for
        /// 90209, 90210, 90212 and 90213 use exactly this shape.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90208
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalTrigTime;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// Same Int32-result shape as s_90208, for the stop time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90209
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalStopTime;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// Same Int32-result shape as s_90208, for the analyzer buffer size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90210
        {
            public void Init()
            {
                MethodID.MethodID = M_GetSizeOfAnalPuff;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// Same bool-result shape as s_90206, for the started flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90211
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalStart;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
        }

        /// <summary>
        /// Same Int32-result shape as s_90208, for the analyzer time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90212
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalTime;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// Same Int32-result shape as s_90208, for the cycle value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90213
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalCycle;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// One Int32 index goes in and a one-byte bool comes back, giving the two headers counted
        /// in NumOfParams.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90214
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalUsed;
                MethodID.NumOfParams = 2;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
        }

        /// <summary>
        /// One bool input with a void return, so there are two headers in total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90215
        {
            public void Init()
            {
                MethodID.MethodID = M_SetAnalTime;
                MethodID.NumOfParams = 2;
                // This header declares one byte, matching plc_Data, which is marshalled as a
                // single byte (U1).
                plc_Head.Dir = InterfaceConfig.eDataDir.d_in;
                plc_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData plc_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool plc_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
        }

        /// <summary>
        /// Used is output-only, so nothing is written into it before the transfer. Return_Data
        /// starts at -1, the same value GetAnalUsedAll returns when the transfer fails.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90216
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalUsedAll;
                MethodID.NumOfParams = 2;
                Used_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Used_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Used_Head;
            public UInt32 Used;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90217
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalMultiData;
                // NumOfParams is set to 5 here, as the struct carries four parameter blocks
                // plus the return.
                MethodID.NumOfParams = 5;
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;
                // NumbOfData is the only in/out field: the caller's count is sent in it, and
                // whatever the service leaves there is read back afterwards.
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_inout;
                NumbOfData_Head.Length = 4;
                TrigTime_Head.Dir = InterfaceConfig.eDataDir.d_out;
                TrigTime_Head.Length = 4;
                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // 250 * 4 = 1000 bytes, the byte size of the 250-element Int32 array declared by
                // SizeConst on Data. The two numbers have to change together, or the header will
                // misdescribe the block that follows it.
                Data_Head.Length = 250 * 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;
            public InterfaceConfig.sParData NumbOfData_Head;
            public Int32 NumbOfData;
            public InterfaceConfig.sParData TrigTime_Head;
            public Int32 TrigTime;
            public InterfaceConfig.sParData Data_Head;
            /// <summary>
            /// ByValArray embeds the 250 values inline in the struct instead of as a pointer, so
            /// the whole message marshals as one contiguous block.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public Int32[] Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90218
        {
            public void Init()
            {
                MethodID.MethodID = M_GetAnalTimeAndPos;
                // NumOfParams is 6 here, five outputs plus the return, and every header gets a
                // direction and length in Init.
                MethodID.NumOfParams = 6;
                Time_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Time_Head.Length = 4;
                TrigTime_Head.Dir = InterfaceConfig.eDataDir.d_out;
                TrigTime_Head.Length = 4;
                TRigd_Head.Dir = InterfaceConfig.eDataDir.d_out;
                TRigd_Head.Length = 1;
                Ready_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Ready_Head.Length = 1;
                AnalStarted_Head.Dir = InterfaceConfig.eDataDir.d_out;
                AnalStarted_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
            
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Time_Head;
            public Int32 Time;
            public InterfaceConfig.sParData TrigTime_Head;
            public Int32 TrigTime;
            /// <summary>
            /// The TRigd, Ready and AnalStarted headers are set by Init as one-byte outputs.
            /// </summary>
            public InterfaceConfig.sParData TRigd_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool TRigd;
            public InterfaceConfig.sParData Ready_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Ready;
            public InterfaceConfig.sParData AnalStarted_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool AnalStarted;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
        }

        /// <summary>
        /// Sends the index and returns the Int32 read back. A failed transfer yields 0, which is
        /// the same value a successful read of 0 would give.
        /// </summary>
        public static Int32 GetAnalData(Int32 index)
        {
            s_90201 p = new s_90201();
            p.Init();
            p.index_Data = index;
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return 0;
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// All six arguments are copied into their data fields after Init, so the headers already
        /// describe them. The transfer result is discarded, so a failed send is not reported to the
        /// caller.
        /// </summary>
        public static void SetAnalSource(Int32 index, Int32 id, Int32 p1, Int32 p2, Boolean trig, Boolean isTrue)
        {
            s_90202 p = new s_90202();
            p.Init();
            p.index_Data = index;
            p.id_Data = id;
            p.p1_Data = p1;
            p.p2_Data = p2;
            p.trig_Data = trig;
            p.isTrue_Data = isTrue;
            VELRETORInternal.Interface.TransferServiceData(ref p);
        }
        
        /// <summary>
        /// Sends only the method ID. As with the other void calls, the transfer result is not
        /// checked.
        /// </summary>
        public static void ResetAnalParameters()
        {
            s_90203 p = new s_90203();
            p.Init();
            VELRETORInternal.Interface.TransferServiceData(ref p);
        }
        
        public static void StartAnal()
        {
            s_90204 p = new s_90204();
            p.Init();
            VELRETORInternal.Interface.TransferServiceData(ref p);
        }
        
        public static void StopAnal()
        {
            s_90205 p = new s_90205();
            p.Init();
            VELRETORInternal.Interface.TransferServiceData(ref p);
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        public static Boolean GetAnalTrig()
        {
            // On a failed transfer this returns false directly. Otherwise it returns the byte the
            // service wrote into Return_Data.
            s_90206 p = new s_90206();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return false;
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// Returns false when the transfer fails, so a failure looks the same as "not ready".
        /// </summary>
        public static Boolean GetAnalReady()
        {
            s_90207 p = new s_90207();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return false;
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// Returns 0 when the transfer fails; otherwise it returns the trigger time read back from
        /// the struct.
        /// </summary>
        public static Int32 GetAnalTrigTime()
        {
            s_90208 p = new s_90208();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return 0;
            
            return p.Return_Data;
        }
        
        public static Int32 GetAnalStopTime()
        {
            s_90209 p = new s_90209();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return 0;
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// Returns the buffer size reported by the service, or 0 if the transfer fails.
        /// </summary>
        public static Int32 GetSizeOfAnalPuff()
        {
            s_90210 p = new s_90210();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return 0;
            
            return p.Return_Data;
        }
        
        [return:MarshalAs(UnmanagedType.U1)]
        public static Boolean GetAnalStart()
        {
            s_90211 p = new s_90211();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return false;
            
            return p.Return_Data;
        }
        
        public static Int32 GetAnalTime()
        {
            s_90212 p = new s_90212();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return 0;
            
            return p.Return_Data;
        }
        
        public static Int32 GetAnalCycle()
        {
            s_90213 p = new s_90213();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return 0;
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// The index is copied into the request before the transfer. A failed transfer returns
        /// false, the same as an unused entry.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public static Boolean GetAnalUsed(Int32 index)
        {
            s_90214 p = new s_90214();
            p.Init();
            p.index_Data = index;
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return false;
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// The bool is sent as a single byte. The transfer result is ignored.
        /// </summary>
        public static void SetAnalTime(Boolean plc)
        {
            s_90215 p = new s_90215();
            p.Init();
            p.plc_Data = plc;
            VELRETORInternal.Interface.TransferServiceData(ref p);
        }
        
        /// <summary>
        /// On failure this returns -1 and leaves oUsed as the caller passed it. On success, oUsed
        /// receives the Used field and the service's Int32 result is passed through unchanged.
        /// </summary>
        public static Int32 GetAnalUsedAll(ref UInt32 oUsed)
        {
            s_90216 p = new s_90216();
            p.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return -1;
            
            oUsed = p.Used;
            return p.Return_Data;
        }
        
        public static Int32 GetAnalMultiData(Int32 iStartIndex, ref Int32 ioNumbOfData, ref Int32[] oData, ref Int32 oTrigTime)
        {
            s_90217 p = new s_90217();
            p.Init();
            p.StartIndex = iStartIndex;
            // The caller's count goes out in NumbOfData and is later replaced by the value read
            // back, which is why ioNumbOfData is passed by ref.
            p.NumbOfData = ioNumbOfData;
            // Returning -1 here happens before any output is touched, so ioNumbOfData, oTrigTime
            // and oData all keep the caller's values.
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return -1;
            
            ioNumbOfData = p.NumbOfData;
            oTrigTime = p.TrigTime;
            // Only as many values are copied as both arrays hold. With a 100-element oData,
            // elements 0 to 99 are filled. With a 300-element oData, elements 0 to 249 are filled
            // and 250 to 299 keep their previous contents. oData must be non-null, because its
            // Length is read here.
            for(int i = 0; (i < oData.Length) && (i < p.Data.Length); ++i) 
                oData[i] = p.Data[i];
            
            return p.Return_Data;
        }
        
        /// <summary>
        /// Reads five status values with a single transfer instead of five separate calls.
        /// </summary>
        public static Int32 GetAnalTimeAndPos(ref Int32 oTime, ref Int32 oTrigTime, ref Boolean oTrigd, ref Boolean oReady, ref Boolean oAnalStarted)
        {
            s_90218 p = new s_90218();
            p.Init();
            // On failure this returns -1 and leaves all five references exactly as the caller
            // passed them.
            if (!VELRETORInternal.Interface.TransferServiceData(ref p))
                return -1;
            
            // The outputs are copied only after a successful transfer, in the same order as their
            // fields in s_90218. The three flags arrive as one-byte bools.
            oTime = p.Time;
            oTrigTime = p.TrigTime;
            oTrigd = p.TRigd;
            oReady = p.Ready;
            oAnalStarted = p.AnalStarted;
            return p.Return_Data;
        }
    }
}
