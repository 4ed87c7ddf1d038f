/*
 * Reads rotary-axis compensation results for a channel: a summary report, single rows of its table
 * by index, and an export to a named file. Each public method in RotaryComp checks
 * Config.HMIClientMode on every call and forwards either to RotaryCompSerialize or to
 * RotaryCompDLL. RotaryCompSerialize fills a request struct, sends it through
 * VELRETORInternal.Interface.TransferData and copies fields back from the reply. RotaryCompDLL
 * calls NCTrtch.dll in-process. Both paths use the same struct layouts, so tRotComp_Riport and
 * tRotComp_Riport_Table must stay in step with the native side.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class RotaryComp
    {
        /// <summary>
        /// Sequential layout keeps the marshaled bytes in the native report's order. The struct is
        /// returned by GetRotComp_Riport and is also embedded whole in s_71903, so adding, removing
        /// or reordering fields changes both the DLL contract and the wire payload.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct tRotComp_Riport
        {
            public int MechType;
            public int Mode;
            public uint Fi1_Num;
            public double Fi1_Start;
            public double Fi1_Step;
            public uint Fi2_Num;
            public double Fi2_Start;
            public double Fi2_Step;
            public double Rot1_X;
            public double Rot1_Y;
            public double Rot1_Z;
            public double Rot2_X;
            public double Rot2_Y;
            public double Rot2_Z;
            public double Transl1_X;
            public double Transl1_Y;
            public double Transl1_Z;
            public double Transl2_X;
            public double Transl2_Y;
            public double Transl2_Z;
            /// <summary>
            /// Sums the squares of only those Rot1 components whose magnitude is below 0.9, takes
            /// the square root and converts radians to degrees. Example: X=0.001, Y=0, Z=0.95 skips
            /// Z, giving sqrt(0.000001)=0.001 rad, about 0.0573 degrees. If all three are at or
            /// above 0.9, the result is 0.
            /// </summary>
            public double Rot1_Err { get { double res = 0; if (System.Math.Abs(Rot1_X) < 0.9) res += Rot1_X * Rot1_X; if (System.Math.Abs(Rot1_Y) < 0.9) res += Rot1_Y * Rot1_Y; if (System.Math.Abs(Rot1_Z) < 0.9) res += Rot1_Z * Rot1_Z; return System.Math.Sqrt(res) * 180.0 / System.Math.PI; } }
            /// <summary>
            /// Same calculation as Rot1_Err, applied to the Rot2 components.
            /// </summary>
            public double Rot2_Err { get { double res = 0; if (System.Math.Abs(Rot2_X) < 0.9) res += Rot2_X * Rot2_X; if (System.Math.Abs(Rot2_Y) < 0.9) res += Rot2_Y * Rot2_Y; if (System.Math.Abs(Rot2_Z) < 0.9) res += Rot2_Z * Rot2_Z; return System.Math.Sqrt(res) * 180.0 / System.Math.PI; } }
        }
        /// <summary>
        /// One row of the compensation table, fetched one at a time by index through
        /// Get_RiportTable; its sequential layout must match the native row record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct tRotComp_Riport_Table
        {
            public double Fi1;
            public double Fi2;
            public double ErrX;
            public double ErrY;
            public double ErrZ;
            public double CompX;
            public double CompY;
            public double CompZ;
        }
        #region Method Calls

        public static int Get_Export(int ichIndex, string iFileName)
        {
            if (Config.HMIClientMode)
                return RotaryCompSerialize.Get_Export(ichIndex, iFileName);
            else return RotaryCompDLL.Get_Export(ichIndex, iFileName);
        }

        public static int Get_Riport(int chIndex, ref tRotComp_Riport oRiport)
        {
            if (Config.HMIClientMode)
                return RotaryCompSerialize.Get_Riport(chIndex, ref oRiport);
            else return RotaryCompDLL.Get_Riport(chIndex, ref oRiport);
        }
        /// <summary>
        /// Reads a single table row; idx is passed through unchanged on both paths, so its valid
        /// range is decided by the native side.
        /// </summary>
        public static int Get_RiportTable(int chIndex, uint idx, ref tRotComp_Riport_Table oElement)
        {
            if (Config.HMIClientMode)
                return RotaryCompSerialize.Get_RiportTable(chIndex, idx, ref oElement);
            else return RotaryCompDLL.Get_RiportTable(chIndex, idx, ref oElement);
        }

        #endregion
    }
    class RotaryCompDLL
    {
        /// <summary>
        /// EntryPoint maps the managed name onto the native export GetRotComp_Export. The file name
        /// goes as a pointer to a null-terminated UTF-16 string, so this path has no fixed name
        /// length.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetRotComp_Export", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int Get_Export(int ichIndex, [MarshalAs(UnmanagedType.LPWStr)] string iFileName);

        [DllImport("NCTrtch.dll", EntryPoint = "GetRotComp_Riport", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int Get_Riport(int chIndex, ref RotaryComp.tRotComp_Riport oRiport);

        [DllImport("NCTrtch.dll", EntryPoint = "GetRotComp_RiportTable", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int Get_RiportTable(int chIndex, uint idx, ref RotaryComp.tRotComp_Riport_Table oElement);
    }

    #region Serialization
    class RotaryCompSerialize
    {
        #region MethodsID

        static uint M_Get_ExportRotComp = 71901;
        static uint M_Get_RotCompRiport = 71903;
        static uint M_Get_RotCompRiportTable = 71904;
        #endregion


        #region Method Calls
        /// <summary>
        /// Returns 0 if the transfer fails; otherwise returns the reply's Return_Data, which Init
        /// presets to -1.
        /// </summary>
        public static int Get_Export(int ichIndex, string iFileName)
        {
            s_71901 data = new s_71901();
            data.Init();

            // ---- Pack input data -------
            data.ChannelIndex_Data = ichIndex;
            // The client-side path is converted to the server's form when possible; if the
            // conversion reports false, the name is sent unchanged.
            if (!Config.Conv_ClientToServer(iFileName, ref data.FileName_Data))
                data.FileName_Data = iFileName;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_71901>(ref data)) return 0;

            return data.Return_Data;
        }

        public static int Get_Riport(int chIndex, ref RotaryComp.tRotComp_Riport oRiport)
        {
            s_71903 data = new s_71903();
            data.Init();

            // ---- Pack input data -------
            data.ChannelIndex = chIndex;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_71903>(ref data)) return 0;

            oRiport = data.Data;

            return data.Return_Data;
        }
        public static int Get_RiportTable(int chIndex, uint idx, ref RotaryComp.tRotComp_Riport_Table oElement)
        {
            s_71904 data = new s_71904();
            data.Init();

            // ---- Pack input data -------
            data.ChannelIndex = chIndex;
            data.DataIndex = idx;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_71904>(ref data)) return 0;

            oElement = data.Data;

            return data.Return_Data;
        }


        #endregion

        /// <summary>
        /// Request and reply frame for the export call: method head, channel, an inline file-name
        /// buffer of 261 characters, then the result. Only MethodID.MethodID is set; the struct
        /// carries no per-parameter heads like the ones in the TimersCounters structs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71901
        {
            public InterfaceConfig.sBuffData MethodID;

            public int ChannelIndex_Data;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string FileName_Data;

            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = RotaryCompSerialize.M_Get_ExportRotComp;
                Return_Data = -1;
            }
        };
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71903
        {
            public InterfaceConfig.sBuffData MethodID;

            public int ChannelIndex;

            /// <summary>
            /// Filled from the reply and then copied into the caller's report. If the transfer
            /// fails, Get_Riport returns before oRiport is touched.
            /// </summary>
            public RotaryComp.tRotComp_Riport Data;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = RotaryCompSerialize.M_Get_RotCompRiport;
                Return_Data = -1;
            }
        };
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71904
        {
            public InterfaceConfig.sBuffData MethodID;

            public int ChannelIndex;
            public uint DataIndex;

            public RotaryComp.tRotComp_Riport_Table Data;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = RotaryCompSerialize.M_Get_RotCompRiportTable;
                Return_Data = -1;
            }
        };
    }
    #endregion
}
