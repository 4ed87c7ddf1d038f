/*
 * Gets and sets the geometry of solid milling tools, addressed by channel index and offset index.
 * Each call picks one of two backends by reading Config.HMIClientMode at the time of the call.
 * When the flag is true the call goes to ToolSolidSerialize; otherwise it goes to the native
 * NCTrtch.dll functions declared in ToolSolidDLL. Each wrapper returns the backend's int status
 * unchanged. Only the type setter does more: when that status is 0 it also raises a ToolComp
 * event. Because the flag is read on every call, changing it redirects later calls without any
 * further setup.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel {
    /// <summary>
    /// Static facade with no fields of its own. Channel and offset indices are passed straight
    /// through and are not range-checked here, so any bounds handling is up to the backend.
    /// </summary>
    public class ToolSolid {
        /// <summary>
        /// Numbering is partly explicit. NotDefined through FaceMill take 0 to 11. Turn restarts at
        /// 21, so TurnInner, Groove, GrooveInner and Parting are 22 to 25. Thread is 27 and
        /// ThreadInner 28, leaving 12 to 20 and 26 without a member. The integer value is what the
        /// backends receive, so reordering or inserting members changes the data exchanged with
        /// them.
        /// </summary>
        public enum eToolSolidType {
            NotDefined,
            EndMill,
            Ballnose,
            Drill,
            Drilltap,
            TaperMill,
            TSlot,
            Lollipop,
            Probe,
            CornerRounder,
            Threadmill,
            FaceMill,
            Turn = 21,
            TurnInner,
            Groove,
            GrooveInner,
            Parting,
            Thread = 27,
            ThreadInner
        }

        /// <summary>
        /// Value is a ref argument, so the caller must initialise it before the call. If the
        /// backend does not write it, it keeps that initial value. Check the returned status before
        /// trusting Value.
        /// </summary>
        static public int GetToolSolidMill_Type(int chIndex, int offsetIndex, ref eToolSolidType Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetType(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidDLL.GetType(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// The initial 0 is always overwritten by one of the two branches below.
        /// </summary>
        static public int SetToolSolidMill_Type(int chIndex, int offsetIndex, eToolSolidType Value) {
            int ret = 0;
            if (Config.HMIClientMode) {
                ret = ToolSolidSerialize.SetType(chIndex, offsetIndex, Value);
            } else {
                ret = ToolSolidDLL.SetType(chIndex, offsetIndex, Value);
            }
            // Only a zero status counts as success. The event fires after the backend write, so
            // listeners react to a type that is already stored. Its arguments are offset index
            // first, channel index second, then a constant 1.
            if (ret == 0) {
                ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 1);
            }
            return ret;
        }

        /// <summary>
        /// Reads the nose radius through the same mode switch; the status is returned unchanged.
        /// </summary>
        static public int GetToolSolidMill_NoseRad(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetNoseRad(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidDLL.GetNoseRad(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the nose radius. Unlike the type setter, this raises no ToolComp event, even on
        /// success.
        /// </summary>
        static public int SetToolSolidMill_NoseRad(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetNoseRad(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidDLL.SetNoseRad(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the cutting length for the given channel and offset.
        /// </summary>
        static public int GetCutLength(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetCutLength(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidDLL.GetCutLength(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the cutting length; no event is raised afterwards.
        /// </summary>
        static public int SetCutLength(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetCutLength(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidDLL.SetCutLength(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the drill angle; only the backend decides whether and how it is written into
        /// Value.
        /// </summary>
        static public int GetDrillAngle(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetDrillAngle(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidDLL.GetDrillAngle(chIndex, offsetIndex, ref Value);
            }

        }

        /// <summary>
        /// Writes the drill angle, passing the double unchanged to the backend.
        /// </summary>
        static public int SetDrillAngle(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetDrillAngle(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidDLL.SetDrillAngle(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Cutting-edge count travels as a plain int. Nothing here rejects zero or negative values.
        /// </summary>
        static public int GetNumbOfCuttingEdges(int chIndex, int offsetIndex, ref int Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetNumbOfCuttingEdges(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidDLL.GetNumbOfCuttingEdges(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the cutting-edge count with no validation in this layer.
        /// </summary>
        static public int SetNumbOfCuttingEdges(int chIndex, int offsetIndex, int Value) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetNumbOfCuttingEdges(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidDLL.SetNumbOfCuttingEdges(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the nose-radius wear into oNoseRadWear, which must be initialised by the caller.
        /// </summary>
        static public int GetNoseRadWear(int chIndex, int offsetIndex, ref double oNoseRadWear) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetNoseRadWear(chIndex, offsetIndex, ref oNoseRadWear);
            } else {
                return ToolSolidDLL.GetNoseRadWear(chIndex, offsetIndex, ref oNoseRadWear);
            }
        }

        /// <summary>
        /// Reads the shank diameter through the same mode switch.
        /// </summary>
        static public int GetShankDiam(int chIndex, int offsetIndex, ref double oShankDiam) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetShankDiam(chIndex, offsetIndex, ref oShankDiam);
            } else {
                return ToolSolidDLL.GetShankDiam(chIndex, offsetIndex, ref oShankDiam);
            }
        }

        /// <summary>
        /// Writes the nose-radius wear; no event is raised.
        /// </summary>
        static public int SetNoseRadWear(int chIndex, int offsetIndex, double iNoseRadWear) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetNoseRadWear(chIndex, offsetIndex, iNoseRadWear);
            } else {
                return ToolSolidDLL.SetNoseRadWear(chIndex, offsetIndex, iNoseRadWear);
            }
        }

        /// <summary>
        /// Writes the shank diameter; no event is raised.
        /// </summary>
        static public int SetShankDiam(int chIndex, int offsetIndex, double iShankDiam) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetShankDiam(chIndex, offsetIndex, iShankDiam);
            } else {
                return ToolSolidDLL.SetShankDiam(chIndex, offsetIndex, iShankDiam);
            }
        }

        /// <summary>
        /// Delegate shape matching GetAllData's parameter list in the same order. The attribute
        /// fixes the stdcall convention for any function pointer made from it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetAllData_Callback(int chIndex, int offsetIndex, ref eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength, ref int oNumbOfCuttingEdges, ref double oDrillAngle, ref double oToolNoseRadWear, ref double oShankDiam);

        /// <summary>
        /// Delegate shape matching GetToolSolidMill_NoseRad.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetToolSolidMill_NoseRad_Callback(int chIndex, int offsetIndex, ref double Value);

        /// <summary>
        /// Delegate shape matching GetToolSolidMill_Type.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int GetToolSolidMill_Type_Callback(int chIndex, int offsetIndex, ref eToolSolidType Value);

        /// <summary>
        /// Fills all seven outputs in one backend call, in this order: type, nose radius, cut
        /// length, cutting edges, drill angle, nose-radius wear, shank diameter. Every ref must be
        /// definitely assigned before the call.
        /// </summary>
        static public int GetAllData(int chIndex, int offsetIndex, ref eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength, ref int oNumbOfCuttingEdges, ref double oDrillAngle, ref double oToolNoseRadWear, ref double oShankDiam) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.GetAllData(chIndex, offsetIndex, ref oToolType, ref oToolNoseRad, ref oCutLength, ref oNumbOfCuttingEdges, ref oDrillAngle, ref oToolNoseRadWear, ref oShankDiam);
            } else {
                return ToolSolidDLL.GetAllData(chIndex, offsetIndex, ref oToolType, ref oToolNoseRad, ref oCutLength, ref oNumbOfCuttingEdges, ref oDrillAngle, ref oToolNoseRadWear, ref oShankDiam);
            }
        }

        /// <summary>
        /// Forwards one start/stop flag to the backend. For the native path, P/Invoke marshals the
        /// bool as a 4-byte Win32 BOOL by default.
        /// </summary>
        static public int SetImport(bool iStop) {
            if (Config.HMIClientMode) {
                return ToolSolidSerialize.SetImport(iStop);
            } else {
                return ToolSolidDLL.SetImport(iStop);
            }
        }

    }

    /// <summary>
    /// P/Invoke bindings into NCTrtch.dll, all using the Cdecl convention. Each C# name is bound to
    /// a native export through EntryPoint, so the C# method can be renamed freely. Editing an
    /// EntryPoint string, however, retargets the call.
    /// </summary>
    class ToolSolidDLL {
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_Type", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetType(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_Type", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetType(int chIndex, int offsetIndex, ToolSolid.eToolSolidType Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_NoseRad", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetNoseRad(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_NoseRad", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetNoseRad(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_CutLength", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetCutLength(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_CutLength", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetCutLength(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_DrillAngle", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetDrillAngle(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_DrillAngle", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetDrillAngle(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_NumbOfCuttingEdges", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetNumbOfCuttingEdges(int chIndex, int offsetIndex, ref int Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_NumbOfCuttingEdges", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetNumbOfCuttingEdges(int chIndex, int offsetIndex, int Value);

        /// <summary>
        /// The seven ref parameters must keep the same order and types as the native export,
        /// because they are passed by position.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_AllData", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetAllData(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength, ref int oNumbOfCuttingEdges, ref double oDrillAngle, ref double oToolNoseRadWear, ref double oShankDiam);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_NoseRadWear", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetNoseRadWear(int chIndex, int offsetIndex, ref double oNoseRadWear);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidMill_ShankDiam", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int GetShankDiam(int chIndex, int offsetIndex, ref double oShankDiam);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_NoseRadWear", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetNoseRadWear(int chIndex, int offsetIndex, double iNoseRadWear);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_ShankDiam", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetShankDiam(int chIndex, int offsetIndex, double iShankDiam);

        /// <summary>
        /// Native name for the import start/stop flag used by ToolSolid.SetImport.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidMill_ImportStartStop", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int SetImport(bool iStop);

    }
}
