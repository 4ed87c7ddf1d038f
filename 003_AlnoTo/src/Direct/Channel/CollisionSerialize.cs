/*
 * Performs the collision calls for HMI client mode by packing each call into a sequential struct
 * and handing it to VELRETORInternal.Interface, instead of calling the native library. Each public
 * method creates its s_7160x struct and calls Init, which writes the method ID and a
 * direction/length header before each field. The method then fills in the inputs, transfers the
 * struct by ref, and reads the outputs and Return_Data back from that same struct. A failed
 * transfer returns -1. Element and collision calls use TransferCollisionData; the two timer calls
 * use TransferStatusData.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    internal class CollisionSerialize
    {
        /// <summary>
        /// Caps the multi-element calls. It sizes the fixed arrays in s_71605 and s_71606 and the
        /// unmanaged buffer and range checks in Collision.GetVectMulti.
        /// </summary>
        public const int NumbOfMultiVectors = 7;

        /// <summary>
        /// Each M_ field holds the method ID that the matching struct's Init writes into its
        /// MethodID header. It is how the receiving side tells the calls apart.
        /// </summary>
        static uint M_GetColl_Points = 71601;
        public static int GetPoints(int ichIndex, ref Collision.sCollBuffManElem pOutElem)    //int GetColl_Points(int chIndex, st_CollBufManElem* pOutElem);
        {
            s_71601 s = new s_71601();
            // Init must run before the inputs are set, because it writes the headers and the
            // default Return_Data that the transfer carries.
            s.Init();
            s.chIdx_Data = ichIndex;
            // The coordinate arrays are created with their declared 16 entries before the struct
            // is transferred.
            s.OutElem.FutureCoords = new float[16];
            s.OutElem.Coords = new float[16];
            if (!VELRETORInternal.Interface.TransferCollisionData<s_71601>(ref s))
                return -1;

            // The whole element, including its arrays, is handed back to the caller only after a
            // successful transfer.
            pOutElem = s.OutElem;
            return s.Return_Data;
        }

        static uint M_SetColl_Collision = 71602;
        public static int SetCollision(int ichIndex, bool iLastElemCollision, int iPointID) // int SetColl_Collision(int chIndex, bool iLastElemCollision, int iPointID);
        {
            s_71602 s = new s_71602();
            s.Init();
            s.chIdx_Data = ichIndex;
            s.LastElemCollision = iLastElemCollision;
            s.PointID = iPointID;
            if (!VELRETORInternal.Interface.TransferCollisionData<s_71602>(ref s))
                return -1;

            return s.Return_Data;
        }

        static uint M_GetColl_Timers = 71603;
        /// <summary>
        /// Only the channel index is sent. The six timer values are output fields of the struct and
        /// are copied into the ref arguments after the transfer.
        /// </summary>
        public static int GetTimers(int ichIndex, ref int oLastTimeBtw2Read, ref int oMinTimeBtw2Read, ref int oMaxTimeBtw2Read, 
                                        ref int oLastTimeBtwReadSet, ref int oMinTimeBtwReadSet, ref int oMaxTimeBtwReadSet)   //int GetColl_Timers(int chIndex, uint32_t* oLastTimeBtw2Read, uint32_t* oMinTimeBtw2Read, uint32_t* oMaxTimeBtw2Read, uint32_t* oLastTimeBtwReadSet, uint32_t* oMinTimeBtwReadSet, uint32_t* oMaxTimeBtwReadSet);
        {
            s_71603 s = new s_71603();
            s.Init();
            s.chIdx_Data = ichIndex;
            // The timer calls go through TransferStatusData, not TransferCollisionData.
            if (!VELRETORInternal.Interface.TransferStatusData<s_71603>(ref s))
                return -1;

            oLastTimeBtw2Read = s.LastTimeBtw2Read;
            oMinTimeBtw2Read = s.MinTimeBtw2Read;
            oMaxTimeBtw2Read = s.MaxTimeBtw2Read;

            oLastTimeBtwReadSet = s.LastTimeBtwReadSet;
            oMinTimeBtwReadSet = s.MinTimeBtwReadSet;
            oMaxTimeBtwReadSet = s.MaxTimeBtwReadSet;
            return s.Return_Data;
        }

        static uint M_SetColl_ResetTimers = 71604;
        public static int ResetTimers(int ichIndex)   //int SetColl_ResetTimers(int chIndex);
        {
            s_71604 s = new s_71604();
            s.Init();
            s.chIdx_Data = ichIndex;
            if (!VELRETORInternal.Interface.TransferStatusData<s_71604>(ref s))
                return -1;

            return s.Return_Data;
        }

        static uint M_GetColl_VectorMulti = 71605;
        public static int GetVectMulti(int chIndex, ref Collision.sCollBuffManElem[] pOutElem) //int GetColl_VectMulti(int chIndex, st_CollBufManElem* pOutElem, int iNumbOfReqItems)
        {
            s_71605 s = new s_71605();
            s.Init();
            s.chIdx_Data = chIndex;
            // Sends the caller's array length as the requested element count. Nothing checks it
            // against the 7-slot OutElem field.
            s.NumbOfElements = pOutElem.Length;
            if (!VELRETORInternal.Interface.TransferCollisionData<s_71605>(ref s))
                return -1;

            // Same rule as the native path: a result of 1..7 copies that many elements. For
            // example, 4 fills pOutElem[0..3]. pOutElem must hold at least that many, or
            // Array.Copy throws.
            if (0 < s.Return_Data && s.Return_Data <= NumbOfMultiVectors)
            {
                Array.Copy(s.OutElem, pOutElem, s.Return_Data);
            }
            else
                if (s.Return_Data == 0)
                {
                    // A result of 0 still copies element 0. Any other result copies nothing.
                    Array.Copy(s.OutElem, pOutElem, 1);
                }
            return s.Return_Data;
        }

        static uint M_SetColl_VectorMulti = 71606;
        public static int SetVectMulti(int chIndex, Collision.sSetCollisionElem[] iCollResult, int iNumbOfValidItems)    //int SetColl_VectMulti(int chIndex, st_SetCollisionElem* iCollResult, int iNumbOfReqItems);
        {
            s_71606 s = new s_71606();
            s.Init();
            s.chIdx_Data = chIndex;
            // Sends the smaller of the array length and the caller's count. For example, a 7-entry
            // array with 3 valid items sends 3, and a 2-entry array with a claimed 5 sends 2.
            s.NumbOfElements = System.Math.Min(iCollResult.Length, iNumbOfValidItems);
            // Assigns the caller's array reference, not a copy. The fixed 7-entry layout is
            // applied only when the struct is marshaled.
            s.CollisionResult = iCollResult;
            if (!VELRETORInternal.Interface.TransferCollisionData<s_71606>(ref s))
                return -1;

            return s.Return_Data;
        }

//------------------------------------------------------Local structures-----------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71601
        {
            /// <summary>
            /// The field order is the wire order. Each value is preceded by its sParData header,
            /// and MethodID comes first.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public int chIdx_Data;

            public InterfaceConfig.sParData OutElem_Head;            
            public Collision.sCollBuffManElem OutElem; //sCollBuffManElem

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = CollisionSerialize.M_GetColl_Points;
                // NumOfParams counts the argument headers and leaves out the return header. Here
                // that is chIdx and OutElem, so the value is 2.
                MethodID.NumOfParams = 2;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                OutElem_Head.Dir = InterfaceConfig.eDataDir.d_out;
                OutElem_Head.Length = 260;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                // Return_Data starts at -10, which is what the caller gets unless the transfer
                // overwrites it.
                Return_Data = -10;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71602
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public int chIdx_Data;

            public InterfaceConfig.sParData LastElemCollision_Head;
            /// <summary>
            /// One-byte bool, matching the length of 1 that Init writes into its header.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool LastElemCollision;

            public InterfaceConfig.sParData PointID_Head;
            public int PointID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = CollisionSerialize.M_SetColl_Collision;
                // Three argument headers (chIdx, LastElemCollision and PointID) plus the return
                // header.
                MethodID.NumOfParams = 3;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                LastElemCollision_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The length of 1 matches the U1 marshaling of the bool field.
                LastElemCollision_Head.Length = 1;

                PointID_Head.Dir = InterfaceConfig.eDataDir.d_in;
                PointID_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -10;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71603
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public int chIdx_Data;

            public InterfaceConfig.sParData LastTimeBtw2Read_Head;
            public int LastTimeBtw2Read;

            public InterfaceConfig.sParData MinTimeBtw2Read_Head;
            public int MinTimeBtw2Read;

            public InterfaceConfig.sParData MaxTimeBtw2Read_Head;
            public int MaxTimeBtw2Read;

            public InterfaceConfig.sParData LastTimeBtwReadSet_Head;
            public int LastTimeBtwReadSet;

            public InterfaceConfig.sParData MinTimeBtwReadSet_Head;
            public int MinTimeBtwReadSet;

            public InterfaceConfig.sParData MaxTimeBtwReadSet_Head;
            public int MaxTimeBtwReadSet;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = CollisionSerialize.M_GetColl_Timers;
                // NumOfParams is 7: the channel index plus six timer outputs, each 4 bytes and
                // marked d_out.
                MethodID.NumOfParams = 7;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                LastTimeBtw2Read_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LastTimeBtw2Read_Head.Length = 4;

                MinTimeBtw2Read_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MinTimeBtw2Read_Head.Length = 4;

                MaxTimeBtw2Read_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MaxTimeBtw2Read_Head.Length = 4;

                LastTimeBtwReadSet_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LastTimeBtwReadSet_Head.Length = 4;

                MinTimeBtwReadSet_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MinTimeBtwReadSet_Head.Length = 4;

                MaxTimeBtwReadSet_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MaxTimeBtwReadSet_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // Unlike the other collision structs, the return default here is -1 and the return
                // header length is 4.
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71604
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public int chIdx_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = CollisionSerialize.M_SetColl_ResetTimers;
                MethodID.NumOfParams = 1;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                // A default of -1 here gives the same value as a failed transfer.
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71605 // (int chIndex, st_CollBufManElem* pOutElem, int iNumbOfReqItems)
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public int chIdx_Data;

            public InterfaceConfig.sParData NumbOfElements_Head;
            public int NumbOfElements;

            public InterfaceConfig.sParData  OutElem_Head;
            /// <summary>
            /// A fixed 7-element inline array. The field is left null by Init and is only filled by
            /// the transfer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=NumbOfMultiVectors)]
            public Collision.sCollBuffManElem[] OutElem; //sCollBuffManElem[NUMBER_OF_MULTI_VECTORS];

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = CollisionSerialize.M_GetColl_VectorMulti;
                MethodID.NumOfParams = 3;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                NumbOfElements_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfElements_Head.Length = 4;

                OutElem_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The header length is the single-element length from s_71601 multiplied by the 7
                // slots.
                OutElem_Head.Length = 260 * NumbOfMultiVectors;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -10;
            }
        }

        /// <summary>
        /// Declared without a StructLayout attribute, which for a C# struct still means sequential
        /// layout. It has no string fields, so the missing CharSet has no effect.
        /// </summary>
        struct s_71606 //(int chIndex, st_SetCollisionElem* iCollResult, int iNumbOfReqItems)
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public int chIdx_Data;

            public InterfaceConfig.sParData NumbOfElements_Head;
            public int NumbOfElements;

            public InterfaceConfig.sParData CollisionResult_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = NumbOfMultiVectors)]
            public Collision.sSetCollisionElem[] CollisionResult; //sSetCollisionElem[NUMBER_OF_MULTI_VECTORS];

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = CollisionSerialize.M_SetColl_VectorMulti;
                // Three argument headers: chIdx, NumbOfElements and the CollisionResult array,
                // which is marked d_in.
                MethodID.NumOfParams = 3;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                NumbOfElements_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfElements_Head.Length = 4;

                CollisionResult_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 8 bytes per element (4-byte RequestID, 1-byte isCollision padded to 4) times 7
                // elements gives 56 bytes.
                CollisionResult_Head.Length = 8 * NumbOfMultiVectors;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = -10;
            }
        }

    }
}
