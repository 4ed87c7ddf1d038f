/*
 * Exposes the control's program block search through a public facade, the search-state codes and
 * result structures it uses, and a class of native imports. Each facade method reads
 * Config.HMIClientMode on every call. It forwards either to BlockSearchSerialize or to the
 * NCTrtch.dll exports declared in BlockSearchDLL. The result structs are filled through ref
 * parameters, so their field order and marshalling attributes must stay matched to what the native
 * side expects. The interpreter-data call is the only one that needs extra work on the native
 * path, because it returns a string through an unmanaged buffer.
 */
using System;
using System.Runtime.InteropServices;

using AlnoTo.Service;
using AlnoTo.Direct;

namespace AlnoTo.Direct.Channel
{
    public class BlockSearch
    {
        /// <summary>
        /// Backed by byte, so a value casts directly to the byte taken by SetProgramSearchState and
        /// returned through GetProgramSearchState. Values 3 to 16 come in pairs ending in A and M.
        /// </summary>
        public enum BlockSearchState: byte
        {
            NoSearch = 0,
            SearchCancel = 1,
            SearchStarted = 2,
            SearchStartWithSRCHA = 3,
            SearchStartWithSRCHM = 4,
            SearchStartWithGOTOA = 5,
            SearchStartWithGOTOM = 6,
            SearchEndWithSRCHA = 7,
            SearchEndWithSRCHM = 8,
            FoundSRCHA = 9,
            FoundSRCHM = 10,
            CollectExecReadyA = 11,
            CollectExecReadyM = 12,
            CollectExecRunA = 13,
            CollectExecRunM = 14,
            CollectExecEndA = 15,
            CollectExecEndM = 16
        }

        /// <summary>
        /// Sixteen ints declared in order; with the default sequential layout, native code sees
        /// them as sixteen consecutive ints.
        /// </summary>
        public struct ChSearchMCode            // CHSearchMCode_t   M function related
        {
            public int MGR1;	// M Group R1  1-99
            public int MGR2;	// M Group R2
            public int MGR3;	// M Group R3
            public int MGR4;	// M Group R4
            public int MGR5;	// M Group R5
            public int MGR6;	// M Group R6
            public int MGR7;	// M Group R7
            public int MGR8;	// M Group R8
            public int MGR9;	// M Group R9
            public int MGR10;	// M Group R10
            public int MGR11;	// M Group R11
            public int MGR12;	// M Group R12
            public int MGR13;	// M Group R13
            public int MGR14;	// M Group R14
            public int MGR15;	// M Group R15
            public int MGR16;	// M Group R16
        }

        /// <summary>
        /// No CharSet is given, so Address uses the default struct marshalling for char, which is a
        /// one-byte ANSI character.
        /// </summary>
        public struct ChSearchASCIIDat
        {
            public char Address;
            public double Value;
            public SByte LogInc;
        }

        /// <summary>
        /// Filled in place by GetProgramSearchMST. The ByValArray attributes embed the three arrays
        /// inline with 3, 4 and 4 elements, not as pointers.
        /// </summary>
        public struct ChSearchDatas            // CHSearchDatas_t
        {
            public int Iternumber;
            public ChSearchMCode MCodeOther;	// M Functions not in Groups
            public ChSearchMCode MCodeGroup;	// M Function groups
            public int Spnumb;	// Present Spindle address
            public int MaxSpSpeedClamp;	// Max speed clamp requested
            public int ConstSurfSpeed;	// G96 Surface Speed
            public SByte ConstSurfP;	// 0=G97 SpindleRPM, 1=G96 ConstantSurfSpeed -1=None
            [MarshalAs(UnmanagedType.U1)]
            public bool ToolChng;	// Tool has changed at some item
            public int ToolPre;	// Tool Position Before any tool change in block	
            public int ToolAct;	// Actively used tool
            public int NumberofPrgrSp;  // not implemented
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 3)]
            public ChSearchASCIIDat[] PLCAuxFunc;  // PLCAuxFunc.Value is only used, does not work before 10202 and before 10106
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
            public ChSearchASCIIDat[] ABCSmacro;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 4)]
            public ChSearchASCIIDat[] ASCIImacro; // ASCIImacro.LogInc is not set correct before 201909
            /// <summary>
            /// Unlike ToolChng, this bool has no U1 attribute, so it is marshalled with the default
            /// four-byte size.
            /// </summary>
            public bool PrgmacroSection;
        }

        /// <summary>
        /// Filled by GetProgramSearchRemainPath through a ref pass; the layout is one int followed
        /// by sixteen doubles in declaration order.
        /// </summary>
        public struct ChSearchRemainPath       // CHSearchRemainPath_t
        {
            public int RetraceAxesMask;
            public double iptrAxis1;
            public double iptrAxis2;
            public double iptrAxis3;
            public double iptrAxis4;
            public double iptrAxis5;
            public double iptrAxis6;
            public double iptrAxis7;
            public double iptrAxis8;
            public double iptrAxis9;
            public double iptrAxis10;
            public double iptrAxis11;
            public double iptrAxis12;
            public double iptrAxis13;
            public double iptrAxis14;
            public double iptrAxis15;
            public double iptrAxis16;
        }

        public struct ChSearchSpData
        {
            // Index into MMCGl cache. Set to -1 for invalid index for subsequent 
            // calls to HMIGetProgramSearchSpindleData
            public int GlIndex;
            [MarshalAs(UnmanagedType.U1)]
            public bool SpProgrammed;     // Spindle programmed in Linedraw cache
            public int MGear;           // M function for gear shifting
            public double Spindle;        // Spindle speed 
            public int MRev;            // per<
            [MarshalAs(UnmanagedType.U1)]
            public bool ToolChng;
            public int ToolPre;	// Tool Position Before any tool change in block	
            public int ToolAct;	// Actively used tool
        }
        

        /// <summary>
        /// Because the mode flag is read on each call, changing Config.HMIClientMode at run time
        /// sends the next call down the other path with no further setup.
        /// </summary>
        public static int SetProgramSearch(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] string program, int charnumber, int linelength, int iternumber)  //119
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.SetProgramSearch(ch, aut, program, charnumber, linelength, iternumber);
            }
            else
            {
                return BlockSearchDLL.SetProgramSearch(ch, aut, program, charnumber, linelength, iternumber);
            }
        }

        /// <summary>
        /// searchstate is a raw byte, so a BlockSearchState value is passed by casting it.
        /// </summary>
        public static int SetProgramSearchState(int ch, int aut, byte searchstate)  //119
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.SetProgramSearchState(ch, aut, searchstate);
            }
            else
            {
                return BlockSearchDLL.SetProgramSearchState(ch, aut, searchstate);
            }
        }

        /// <summary>
        /// The state comes back through ref searchstate; cast it to BlockSearchState to read it.
        /// </summary>
        public static int GetProgramSearchState(int ch, int aut, ref byte searchstate)  //119
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.GetProgramSearchState(ch, aut, ref searchstate);
            }
            else
            {
                return BlockSearchDLL.GetProgramSearchState(ch, aut, ref searchstate);
            }
        }

        public static char SetProgramSearchRetsBlocks(int ch, [MarshalAs(UnmanagedType.LPWStr)] string blocks, [MarshalAs(UnmanagedType.LPWStr)] string blocksPos, bool end)  //119
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.SetProgramSearchRetsBlocks(ch, blocks, blocksPos, end);
            }
            else
            {
                return BlockSearchDLL.SetProgramSearchRetsBlocks(ch, blocks, blocksPos, end);
            }
        }

        /// <summary>
        /// SrchData goes by reference, so whichever backend is chosen fills the caller's struct
        /// directly.
        /// </summary>
        public static byte GetProgramSearchMST(int ch, ref ChSearchDatas SrchData)  //119
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.GetProgramSearchMST(ch, ref SrchData);
            }
            else
            {
                return BlockSearchDLL.GetProgramSearchMST(ch, ref SrchData);
            }
        }

        public static byte GetProgramSearchSpindleData(int ch, int SpPhyIndex, ref ChSearchSpData SpindleData)
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.GetProgramSearchSpindleData(ch, SpPhyIndex, ref SpindleData);
            }
            else
            {
                return BlockSearchDLL.GetProgramSearchSpindleData(ch, SpPhyIndex, ref SpindleData);
            }
        }

        /// <summary>
        /// Remain goes by reference and receives the axis mask and sixteen per-axis values from the
        /// chosen backend.
        /// </summary>
        public static byte GetProgramSearchRemainPath(int ch, ref ChSearchRemainPath Remain)
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.GetProgramSearchRemainPath(ch, ref Remain);
            }
            else
            {
                return BlockSearchDLL.GetProgramSearchRemainPath(ch, ref Remain);
            }
        }

        //216	int 
        public static int GetProgramIntdData(int ch, int iItemIndex, bool iLastToolChange, ref string oFileName, ref int oFilePtrIntd, ref int oIntdLineLen, ref int oIterNum)
        {
            if (Config.HMIClientMode)
            {
                return BlockSearchSerialize.GetProgramIntdData(ch, iItemIndex, iLastToolChange, ref oFileName, ref oFilePtrIntd, ref oIntdLineLen, ref oIterNum);
            }
            else
            {
                int ret = -1;
                // The native export takes a pointer rather than a ref string. An unmanaged buffer
                // of 260 UTF-16 characters (520 bytes) is allocated for it, and PtrToStringUni
                // copies the name up to its first null before the buffer is freed.
                IntPtr pFileNameBuffer = Marshal.AllocHGlobal(260 * 2);
                ret = BlockSearchDLL.GetProgramIntdData(ch, iItemIndex, iLastToolChange, pFileNameBuffer, ref oFilePtrIntd, ref oIntdLineLen, ref oIterNum);
                oFileName = Marshal.PtrToStringUni(pFileNameBuffer);
                Marshal.FreeHGlobal(pFileNameBuffer);
                return ret;
            }
        }
    }

    /// <summary>
    /// Raw cdecl entry points in NCTrtch.dll. SetLastError lets a caller read the native error code
    /// with Marshal.GetLastWin32Error right after a call.
    /// </summary>
    class BlockSearchDLL
    {
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)] //119	int  /void  零值		
        public static extern int SetProgramSearch(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] string program, int charnumber, int linelength, int iternumber);
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)] //119	void 
        public static extern int SetProgramSearchState(int ch, int aut, byte searchstate);
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)] //119	int  /void  零值		
        public static extern int GetProgramSearchState(int ch, int aut, ref byte searchstate);
        /// <summary>
        /// Both strings are passed as UTF-16 pointers. end has no MarshalAs, so it uses the default
        /// four-byte bool marshalling.
        /// </summary>
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)] //119	char 
        public static extern char SetProgramSearchRetsBlocks(int ch, [MarshalAs(UnmanagedType.LPWStr)] string blocks, [MarshalAs(UnmanagedType.LPWStr)] string blocksPos, bool end);
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)] //119	byte 
        public static extern byte GetProgramSearchMST(int ch, ref BlockSearch.ChSearchDatas SrchData);
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern byte GetProgramSearchSpindleData(int ch, int SpPhyIndex, ref BlockSearch.ChSearchSpData SpindleData);
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern byte GetProgramSearchRemainPath(int ch, ref BlockSearch.ChSearchRemainPath Remain);
        //216	int 
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int GetProgramIntdData(int ch, int iItemIndex, [MarshalAs(UnmanagedType.U1)] bool iLastToolChange, IntPtr oFileName, ref int oFilePtrIntd, ref int oIntdLineLen, ref int oIterNum);
    }
}
