/*
 * Gives callers one entry point for a channel's collision-buffer calls. Each static method checks
 * Config.HMIClientMode on every call: when it is set, the call goes to CollisionSerialize;
 * otherwise it goes to the NCTrtch.dll entry points declared in CollisionDLL. Both paths take the
 * same channel index and return the same int result, so callers don't see which path ran. Only
 * GetVectMulti does work of its own on the native path, copying elements through an unmanaged
 * buffer. The nested structs fix the byte layouts both sides exchange, and sCollBuffStatus packs
 * its flags into one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class Collision
    {
        /// <summary>
        /// Fills pOutElem for channel ichIndex. The flag is read on each call and not cached, so
        /// changing Config.HMIClientMode takes effect at the next call.
        /// </summary>
        public static int GetPoints(int ichIndex, ref sCollBuffManElem pOutElem)
        {
            if (Config.HMIClientMode)
                return CollisionSerialize.GetPoints(ichIndex, ref pOutElem);

            return CollisionDLL.GetPoints(ichIndex, ref pOutElem);
        }

        /// <summary>
        /// Reports to the channel whether the last element collides, together with the point ID.
        /// The int result comes straight from whichever path ran.
        /// </summary>
        public static int SetCollision(int ichIndex, bool iLastElemCollision, int iPointID)
        {
            if (Config.HMIClientMode)
                return CollisionSerialize.SetCollision(ichIndex, iLastElemCollision, iPointID);

            return CollisionDLL.SetCollision(ichIndex, iLastElemCollision, iPointID);
        }

        /// <summary>
        /// All six timer values come back through the ref arguments. On the serialized path they
        /// stay unchanged if the transfer fails, because that path returns -1 before assigning
        /// them.
        /// </summary>
        public static int GetTimers(int chIndex, ref int oLastTimeBtw2Read, ref int oMinTimeBtw2Read, ref int oMaxTimeBtw2Read,
                                        ref int oLastTimeBtwReadSet, ref int oMinTimeBtwReadSet, ref int oMaxTimeBtwReadSet)
        {
            if (Config.HMIClientMode)
                return CollisionSerialize.GetTimers(chIndex, ref oLastTimeBtw2Read, ref oMinTimeBtw2Read, ref oMaxTimeBtw2Read,
                                                    ref oLastTimeBtwReadSet, ref oMinTimeBtwReadSet, ref oMaxTimeBtwReadSet);

            return CollisionDLL.GetTimers(chIndex, ref oLastTimeBtw2Read, ref oMinTimeBtw2Read, ref oMaxTimeBtw2Read,
                                          ref oLastTimeBtwReadSet, ref oMinTimeBtwReadSet, ref oMaxTimeBtwReadSet);
        }

        public static int ResetTimers(int chIndex)
        {
            if (Config.HMIClientMode)
                return CollisionSerialize.ResetTimers(chIndex);

            return CollisionDLL.ResetTimers(chIndex);
        }

        /// <summary>
        /// pOutElem must already be allocated by the caller, since neither path creates the array.
        /// It needs at least as many slots as the returned count, and at least one slot when the
        /// count is 0.
        /// </summary>
        public static int GetVectMulti(int chIndex, ref sCollBuffManElem[] pOutElem)
        {
            if (Config.HMIClientMode)
                return CollisionSerialize.GetVectMulti(chIndex, ref pOutElem);

            // Marshal.SizeOf gives the unmanaged size, including the inline arrays. This is the
            // stride used to step through the buffer below.
            int elemSize = Marshal.SizeOf(typeof(sCollBuffManElem));
            // The buffer is sized for the full NumbOfMultiVectors (7) elements, whatever the
            // length of pOutElem, and the same 7 is passed as the requested item count.
            IntPtr buffer = Marshal.AllocHGlobal(elemSize * CollisionSerialize.NumbOfMultiVectors);
            int count = CollisionDLL.GetVectMulti(chIndex, buffer, CollisionSerialize.NumbOfMultiVectors);

            // A count of 1..7 copies that many elements. For example, count 3 reads offsets 0,
            // elemSize and 2*elemSize into pOutElem[0..2] and leaves the rest untouched. A
            // negative count or one above 7 copies nothing and is returned as it is.
            if (0 < count && count <= CollisionSerialize.NumbOfMultiVectors)
            {
                for (int k = 0; k < count; k++)
                    pOutElem[k] = (sCollBuffManElem)Marshal.PtrToStructure(buffer + k * elemSize, typeof(sCollBuffManElem));
            }
            else
                if (count == 0)
                {
                    // A count of 0 still copies the first element out of the buffer, which matches
                    // the serialized path's handling of 0.
                    pOutElem[0] = (sCollBuffManElem)Marshal.PtrToStructure(buffer, typeof(sCollBuffManElem));
                }

            // PtrToStructure has already made managed copies, so the unmanaged buffer can be
            // released before returning.
            Marshal.FreeHGlobal(buffer);
            return count;
        }

        /// <summary>
        /// iNumbOfValidItems tells how many leading entries of iCollResult hold results. The
        /// serialized path also caps it at the array length.
        /// </summary>
        public static int SetVectMulti(int chIndex, sSetCollisionElem[] iCollResult, int iNumbOfValidItems)
        {
            if (Config.HMIClientMode)
                return CollisionSerialize.SetVectMulti(chIndex, iCollResult, iNumbOfValidItems);

            return CollisionDLL.SetVectMulti(chIndex, iCollResult, iNumbOfValidItems);
        }

        #region KOM API structures
        ///**
        // * @brief A bit-field structure reported in CBS.
        // */
        public struct sCollBuffStatus
        {
            /// <summary>
            /// Bit 0 is Cmd, bit 1 is CollReq and bit 7 is CuttingEnable. Each setter changes only
            /// its own bit. For example, Val 0x81 reads Cmd and CuttingEnable as true and CollReq
            /// as false, and setting CollReq then gives 0x83.
            /// </summary>
            byte Val;
            public bool Cmd
            { 
                get { return (Val & 0x01) != 0; }
                set 
                {
                    if (value)
                        Val = (byte)(Val | 0x01); else
                        Val = (byte)(Val & ~0x01);
                }
            }
            public bool CollReq
            {
                get { return (Val & 0x02) != 0; }
                set 
                {
                    if (value)
                        Val = (byte)(Val | 0x02); else
                        Val = (byte)(Val & ~0x02);
                }
            }
            public bool CuttingEnable
            {
                get { return (Val & 0x80) != 0; }
                set 
                {
                    if (value)
                        Val = (byte)(Val | 0x80); else
                        Val = (byte)(Val & ~0x80);
                }
            }
        };

        ///**
        // * @brief Command type of the CBC element on the manufacturing side, not critical.
        // */
        public enum eCollBuffCmdType : byte
        {
            ToolChange = 1,
            StockChange = 2,
        };

        ///**
        // * @brief CBC element structure on the KOM side.
        // */
        public struct sCollBufCmdElem
        {
            public int RequestID;
            public sCollBuffStatus Status;
            /// <summary>
            /// The reserved fields are private and only hold their places in the layout. With
            /// explicit U1/U2 sizes, Type follows at a fixed offset after RequestID and Status.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte Reserved0;
            [MarshalAs(UnmanagedType.U2)]
            private ushort Reserved1;

            /// <summary>
            /// Marshaled as a single byte, matching the enum's byte base type.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public eCollBuffCmdType Type;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Data;

            /// <summary>
            /// Converts by reinterpreting bytes, not field by field. The source is marshaled into
            /// unmanaged memory of its own size, and a KOM element is read back from the start of
            /// those same bytes. RequestID and Status sit at the start of both layouts and carry
            /// over; Type and Data take whatever bytes follow in the source.
            /// </summary>
            public static implicit operator sCollBufCmdElem(sCollBuffManElem iItem)
            {
                IntPtr arr = Marshal.AllocHGlobal(Marshal.SizeOf(iItem));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr(iItem, arr, false);
                sCollBufCmdElem ret = (sCollBufCmdElem)Marshal.PtrToStructure(arr, typeof(AlnoTo.Direct.Channel.Collision.sCollBufCmdElem));
                // The result is already a managed copy, so the temporary block can be freed before
                // returning.
                Marshal.FreeHGlobal(arr);
                return ret;
            }
        };
	#endregion

	#region Manufacturing API structures
		
        ///**
        // * @brief CBS element structure.
        // */
        public struct sCollBuffManElem
        {
            public int RequestID;
            public sCollBuffStatus Status;

            /// <summary>
            /// ByValArray embeds each array inline with a fixed 16 entries, so the element has one
            /// fixed unmanaged size that both paths rely on.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
            public float[] FutureCoords;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
            public float[] Coords;
            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
            public sbyte[] PhysAxIdx;
        };
		
        ///**
        // * @brief Structure sent to the KOM after the movement has been (dis)approved.
        // */
        public struct sSetCollisionElem
        {
            public int RequestID;
            /// <summary>
            /// U1 marshals the bool as one byte instead of the default four-byte Win32 BOOL.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool isCollision;
        };
        #endregion
    }

    //---------------------------------------------------local classes------------------------
    class CollisionDLL
    {
        //int GetColl_Points(int chIndex, st_CollBufManElem* pOutElem)
        [DllImport("NCTrtch.dll", EntryPoint = "GetColl_Points", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPoints(int chIndex, ref Collision.sCollBuffManElem pOutElem);

        // int SetColl_Collision(int chIndex, bool iLastElemCollision, int iPointID)
        [DllImport("NCTrtch.dll", EntryPoint = "SetColl_Collision", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCollision(int chIndex, bool iLastElemCollision, int iPointID);

        //int GetColl_Timers(int chIndex, uint32_t* oLastTimeBtw2Read, uint32_t* oMinTimeBtw2Read, uint32_t* oMaxTimeBtw2Read, uint32_t* oLastTimeBtwReadSet, uint32_t* oMinTimeBtwReadSet, uint32_t* oMaxTimeBtwReadSet)
        [DllImport("NCTrtch.dll", EntryPoint = "GetColl_Timers", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTimers(int chIndex, ref int oLastTimeBtw2Read, ref int oMinTimeBtw2Read, ref int oMaxTimeBtw2Read, 
                                                ref int oLastTimeBtwReadSet, ref int oMinTimeBtwReadSet, ref int oMaxTimeBtwReadSet);

        //int SetColl_ResetTimers(int chIndex)
        [DllImport("NCTrtch.dll", EntryPoint = "SetColl_ResetTimers", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ResetTimers(int chIndex);

        //int GetColl_VectMulti(int chIndex, st_CollBufManElem* pOutElem, int iNumbOfReqItems)
        [DllImport("NCTrtch.dll", EntryPoint = "GetColl_VectMulti", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetVectMulti(int chIndex, IntPtr pOutElem, int iNumbOfReqItems);

        //int SetColl_VectMulti(int chIndex, st_SetCollisionElem* iCollResult, int iNumbOfReqItems)
        [DllImport("NCTrtch.dll", EntryPoint = "SetColl_VectMulti", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetVectMulti(int chIndex, [MarshalAs(UnmanagedType.LPArray, SizeConst = CollisionSerialize.NumbOfMultiVectors)]Collision.sSetCollisionElem[] iCollResult, int iNumbOfReqItems);
    }
}
