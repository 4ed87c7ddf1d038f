using System;

using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;


namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Front for the tool table. Every call reads Config.HMIClientMode at call time and goes either
    /// to the serialized copy (remote client) or to the native library, so both back ends must
    /// offer the same members with the same meaning of n and of the return values.
    /// </summary>
    public class ToolTable
    {
        /// <summary>
        /// Row layout shared with the native library. Sequential layout means field order, types
        /// and fixed array sizes must match the native struct exactly, or every field after a
        /// mismatch is read at the wrong offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sRowTransfer
        {
            /// <summary>
            /// Tool id as stored in the row. It can differ from the row index n that all accessors
            /// take.
            /// </summary>
            public int Id;
            /// <summary>
            /// Bit pattern with assorted tool information, passed through unchanged.
            /// </summary>
            public int Info; 
            public int Width;

            /// <summary>
            /// One byte here, while getToolRow_LifeState and setToolRow_LifeState use int. Only
            /// values that fit in a byte survive a round trip through this struct.
            /// </summary>
            public byte LifeState;
            public uint LifeCount;
            public uint LifeMax;
            public uint LifeNotice;

            public int H_index;
            public int D_index;
            public int G_index;
            public int W_index;

            /// <summary>
            /// Revolutions per minute.
            /// </summary>
            public int SpindleSpeed;
            /// <summary>
            /// Millimetres per minute. getToolRow_FeedRate also reports whether the value is set;
            /// this field carries only the number.
            /// </summary>
            public double FeedRate;
            /// <summary>
            /// Bit field whose meaning the panel does not know; it is passed through unchanged.
            /// </summary>
            public int UserBit;

            /// <summary>
            /// Fixed at 19 entries to match the native row. An array of a different length does not
            /// match SizeConst and will not marshal to the native layout. getNumbUsedUserData gives
            /// how many of these are in use.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
            public double[] UserDouble;

            /// <summary>
            /// Filled by the marshaller from the native row; 33 bytes must stay to keep the offsets
            /// of the later fields.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            private byte[] ValueValid;

            /// <summary>
            /// Inline UTF-16 buffer of 65 chars including the terminator, so at most 64 characters
            /// arrive and longer names are cut.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string NickName;

            /// <summary>
            /// These two follow the string buffer, so their offsets depend on the sizes above.
            /// </summary>
            public int CartridgeId;
            public int PotId;
        };



        /// <returns> Samlet antal værktøjs poster </returns>
        public static int getToolTableLength()
        {
            // Total number of rows. Valid row indexes n are expected to be below this value.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolTableLength();
            else

                return ToolTableDLL.getToolTableLength();
        }

        /// <returns> Antal brugte real felter, benyttes i qca </returns>
        public static int getNumbUsedUserData()
        {
            // Number of UserDouble slots in use, up to the 19 the row holds.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getNumbUsedUserData();
            else
                return ToolTableDLL.getNumbUsedUserData();
        }




        /// <param ="n">Række indeks</param>
        /// <returns> Id </returns>
        public static int getToolRow_Id(int n)
        {
            // n is a row index, not a tool id.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Id(n);
            else
                return ToolTableDLL.getToolRow_Id(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Navn </returns>
        public static void getToolRow_NickName(int n, ref string data)
        {
            // On either path the string arrives through the ref parameter, not as a return value.
            if (Config.HMIClientMode)
            {
                ToolTableSerialize.getToolRow_NickName(n, ref data);
            }
            else 
            {
                // The native side hands back a pointer to a wide string. Starting at Zero lets the
                // check below tell "no name" from a real pointer.
                IntPtr ptr = IntPtr.Zero;
                // The native call may leave ptr untouched.
                ToolTableDLL.getToolRow_NickName(n, ref ptr);
                // If no pointer came back, data keeps whatever value the caller passed in, so
                // callers should preset it, for example to an empty string.
                if (ptr != IntPtr.Zero)
                {
                    // Convert to the string 
                    data = Marshal.PtrToStringUni(ptr);
                }
            }
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Antal brugte, evt. counter ned </returns>
        public static uint getToolRow_LifeCount(int n)
        {
            // Uses the same row index n as the other accessors.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_LifeCount(n);
            else
                return ToolTableDLL.getToolRow_LifeCount(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Makimal antal </returns>
        public static uint getToolRow_LifeMax(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_LifeMax(n);
            else
                return ToolTableDLL.getToolRow_LifeMax(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Varsel grænse </returns>
        public static uint getToolRow_LifeNotice(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_LifeNotice(n);
            else

                return ToolTableDLL.getToolRow_LifeNotice(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Levetiden 0=aktiv,1=Notice,2=Overskredet,3=udgået </returns>
        public static int getToolRow_LifeState(int n)
        {
            // Per the comment above: 0 active, 1 notice, 2 exceeded, 3 expired.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_LifeState(n);
            else
                return ToolTableDLL.getToolRow_LifeState(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Bitmønstret med diverse værktøjs information </returns>
        public static int getToolRow_Info(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Info(n);
            else
                return ToolTableDLL.getToolRow_Info(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Værktøjets bredte i drejning </returns>
        public static int getToolRow_Width(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Width(n);
            else
                return ToolTableDLL.getToolRow_Width(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> H-index </returns>
        public static int getToolRow_Hindex(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Hindex(n);
            else
                return ToolTableDLL.getToolRow_Hindex(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> D-index </returns>
        public static int getToolRow_Dindex(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Dindex(n);
            else
                return ToolTableDLL.getToolRow_Dindex(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> G-index </returns>
        public static int getToolRow_Gindex(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Gindex(n);
            else
                return ToolTableDLL.getToolRow_Gindex(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> W-index </returns>
        public static int getToolRow_Windex(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_Windex(n);
            else
                return ToolTableDLL.getToolRow_Windex(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Spindle Hastigheden i omdrejninger pr. minut </returns>
        public static int getToolRow_SpindleSpeed(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_SpindleSpeed(n);
            else
                return ToolTableDLL.getToolRow_SpindleSpeed(n);
        }


        /// <param ="n">Række indeks</param>
        /// <returns> Feed Hastigheden i mm pr. minut, false hvis det ikke er veerdien er sat  </returns>
        public static bool getToolRow_FeedRate(int n, ref double oFeed)
        {
            // oFeed is only meaningful when true is returned. On false the caller's value may be
            // left as it was.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_FeedRate(n, ref oFeed);
            else
                return ToolTableDLL.getToolRow_FeedRate(n, ref oFeed);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> Brugerdata som effektiv er en bitplade som HMI ikke kender indholdet af </returns>
        public static int getToolRow_UserBit(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_UserBit(n);
            else
                return ToolTableDLL.getToolRow_UserBit(n);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="iIndex">index</param>
        /// <returns> Brugerdata som effektiv er et array af real tal som programmellet kan definnere funktionalitet til.
        /// Værdierne ligger i ToolEnhancedData.xml filen som RN, N står for index (Index starter som n=0 fra gui programmel). Unit section skal forbeholdes dataen </returns>
        public static int getToolRow_UserDouble(int n, int iIndex, ref double oData)
        {
            // iIndex is zero-based over the UserDouble slots. oData receives the value, and the
            // int result is passed on from the back end.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_UserDouble(n, iIndex, ref oData);
            else
                return ToolTableDLL.getToolRow_UserDouble(n, iIndex, ref oData);
        }

        /// <summary>
        /// Same dispatch rule as the other row getters.
        /// </summary>
        public static int getToolRow_CartridgeId(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_CartridgeId(n);
            else
                return ToolTableDLL.getToolRow_CartridgeId(n);
        }

        /// <summary>
        /// Same dispatch rule as the other row getters.
        /// </summary>
        public static int getToolRow_PotId(int n)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_PotId(n);
            else
                return ToolTableDLL.getToolRow_PotId(n);
        }

        /// <param ="n">Række indeks</param>
        /// <returns> alle data i rækken </returns>
        public static int getToolRow_AllData(int n, ref sRowTransfer oData)
        {
            // Reads a whole row in one call instead of one field per call. oData must have the
            // sRowTransfer layout above.
            if (Config.HMIClientMode)
                return ToolTableSerialize.getToolRow_AllData(n, ref oData);
            else
                return ToolTableDLL.getToolRow_AllData(n, ref oData);
        }





        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Id(int n, int data, bool UseMutex)
        {
            // Setters change the in-memory table only, not the stored file. UseMutex is passed
            // through to the back end and the int result is returned unchanged.
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Id(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_Id(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_NickName(int n, string data, bool UseMutex)
        {
            // The name is sent as a UTF-16 string. The row holds at most 64 characters.
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_NickName(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_NickName(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_LifeCount(int n, uint data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_LifeCount(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_LifeCount(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_LifeMax(int n, uint data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_LifeMax(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_LifeMax(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_LifeNotice(int n, uint data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_LifeNotice(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_LifeNotice(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_LifeState(int n, int data, bool UseMutex)
        {
            // The struct stores this state as one byte, so use only values that fit.
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_LifeState(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_LifeState(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Info(int n, int data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Info(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_Info(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Width(int n, int data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Width(n, data, UseMutex);
            else
                return ToolTableDLL.setToolRow_Width(n, data, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Hindex(int n, int iHindex, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Hindex(n, iHindex, UseMutex);
            else
                return ToolTableDLL.setToolRow_Hindex(n, iHindex, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Dindex(int n, int iDindex, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Dindex(n, iDindex, UseMutex);
            else
                return ToolTableDLL.setToolRow_Dindex(n, iDindex, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Gindex(int n, int iGindex, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Gindex(n, iGindex, UseMutex);
            else
                return ToolTableDLL.setToolRow_Gindex(n, iGindex, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_Windex(int n, int iWindex, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_Windex(n, iWindex, UseMutex);
            else
                return ToolTableDLL.setToolRow_Windex(n, iWindex, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_SpindleSpeed(int n, int iSpeed, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_SpindleSpeed(n, iSpeed, UseMutex);
            else
                return ToolTableDLL.setToolRow_SpindleSpeed(n, iSpeed, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_FeedRate(int n, double iFeed, bool UseMutex)
        {
            // Millimetres per minute.
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_FeedRate(n, iFeed, UseMutex);
            else
                return ToolTableDLL.setToolRow_FeedRate(n, iFeed, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_UserBit(int n, int iData, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_UserBit(n, iData, UseMutex);
            else
                return ToolTableDLL.setToolRow_UserBit(n, iData, UseMutex);
        }

        /// <param ="n">Række indeks</param>
        /// <param ="data">værdien ændres i ram, men ikke på disken</param>
        public static int setToolRow_UserDouble(int n, int iIndex, double iData, bool UseMutex)
        {
            // iIndex is zero-based, as in getToolRow_UserDouble.
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_UserDouble(n, iIndex, iData, UseMutex);
            else
                return ToolTableDLL.setToolRow_UserDouble(n, iIndex, iData, UseMutex);
        }

        /// <summary>
        /// Clears the whole row n. It goes through the same UseMutex and result rules as the
        /// single-field setters.
        /// </summary>
        public static int setToolRow_ClearAllData(int n, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return ToolTableSerialize.setToolRow_ClearAllData(n, UseMutex);
            else
                return ToolTableDLL.setToolRow_ClearAllData(n, UseMutex);

        }
    }
}
