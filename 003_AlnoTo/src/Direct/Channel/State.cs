using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Live state of one channel as the controller keeps it: operation modes and flags, feeds and
    /// overrides, spindle, tool and correction cells, G and M code groups. AlnoTo.Channel.State
    /// polls it through GetChAllState (or, on INtime, reads it in shared memory through
    /// AlnoTo.Channel.StateInternal), so the field order is the controller's block layout.
    /// </summary>
    public class State
    {
        /// <summary>
        /// Mode and run flags are single bytes, 1 = set.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct tChState
        {
            public byte Jog;
            public byte Incr;
            public byte Hndl;
            public byte Ref;
            public byte Edit;
            public byte Aut;
            public byte Mdi;
            public byte Sbex;

            public byte TEST;
            public byte MLOCK;
            public byte FLOCK;
            public byte DRYRUN;

            public byte Start;
            public byte Stop;
            public byte INTD;
            public byte Move;
            public byte HOLD;
            public byte Wait;
            public byte Fin;
            public byte SyncWait;
            public byte RetractRun;
            public byte Pos;
            public byte MmRot;
            public byte DisOvr;
            public byte TLCalibrate;
            public byte WPCalibrate;
            public byte CylPolState;
            public BlockSearch.BlockSearchState BlockSrchState;

            public int ActSpindleLog;
            public int ActSpindlePhys;
            public int FOverride;
            public int ROverride;
            public int ToolNumber;
            public int iLengthCorrCell;
            public int iRadiusCorrCell;
            public int TLSpSel;
            public int WPSpSel;
            public int OffsetNo;
            public int TouchMask;
            public int BasicRotLogAx1;
            public int BasicRotLogAx2;
            public int BasisAxis1;
            public int BasisAxis2;

            public double ActFeed;
            public double SetFeed;
            public double IncrVal;
            public double ToolRadius;
            public double QValue;
            public double BasicRotVal;
            public double CylindricalSize;
            public double SecCorrX;
            public double SecCorrY;
            public double SecCorrZ;

            public uint GraphBuffCount;
            public uint GraphBuffVectorId;
            public ushort GraphBuffClearCounter;
        }

        /// <summary>
        /// Active G code of each of the Config.NumberOfGroupG groups, and the P value of group 14.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ChGCode
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 35)]
            public int[] GGroup;

            public int GGroup14_P;

            public void Init()
            {
                GGroup = new int[Config.NumberOfGroupG];
                GGroup14_P = 0;
            }
        }

        /// <summary>
        /// Active M code of each of the sixteen M groups.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct tMCode
        {
            public int MGR1;
            public int MGR2;
            public int MGR3;
            public int MGR4;
            public int MGR5;
            public int MGR6;
            public int MGR7;
            public int MGR8;
            public int MGR9;
            public int MGR10;
            public int MGR11;
            public int MGR12;
            public int MGR13;
            public int MGR14;
            public int MGR15;
            public int MGR16;
        }

        /// <summary>
        /// Reads state, G codes, M codes and counters of channel ch in one call; nonzero on
        /// success.
        /// </summary>
        public static int GetChAllState(int ch, ref tChState oState, ref ChGCode oGCodes, ref tMCode oMCodes, ref TimersCounters.sTimersCounters oCounters)
        {
            return StateDLL.GetChAllState(ch, ref oState, ref oGCodes, ref oMCodes, ref oCounters);
        }
    }

    internal class StateDLL
    {
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetChAllState(int ch, ref State.tChState oState, ref State.ChGCode oGCodes, ref State.tMCode oMCodes, ref TimersCounters.sTimersCounters oCounters);
    }
}
