/*
 * Binds static C# methods to functions exported by the native NCTrtch.dll through P/Invoke. There
 * is one read and one write function for each property of a lathe solid tool, plus bulk read and
 * write functions and a single import flag. Each per-offset call names a channel index and an
 * offset index, which are passed straight to the native side. Read functions return their value
 * through a ref parameter, which the marshaler passes as a pointer the native code may write into,
 * while write functions take the value by copy. Every method returns the native int result
 * untouched, so callers must check it themselves.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Nothing is stored here; each static method calls straight into the native library, which the
    /// runtime loads when the first of these methods is called.
    /// </summary>
    class ToolSolidLatheDLL
    {
        /// <summary>
        /// This static GetType has a different signature from the inherited object.GetType(), so it
        /// overloads it. A call with three arguments reaches this binding, while a call with none
        /// still reaches object.GetType(). Enum values cross the boundary as their underlying
        /// integer type.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Type", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetType(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Type", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetType(int chIndex, int offsetIndex, ToolSolid.eToolSolidType Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Dir", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolDir(int chIndex, int offsetIndex, ref ToolSolidLathe.eSolidToolDir Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Dir", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolDir(int chIndex, int offsetIndex, ToolSolidLathe.eSolidToolDir Value);

        /// <summary>
        /// Unlike the tool type and direction, the sub type crosses as a plain int, with no enum to
        /// name its values.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_TypeSub", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetToolTypeSub(int chIndex, int offsetIndex, ref int Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_TypeSub", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetToolTypeSub(int chIndex, int offsetIndex, int Value);

        /// <summary>
        /// The double getters and setters from here down all follow one pattern. The getter passes
        /// the address of a double owned by the caller, and the setter passes a 64-bit copy of the
        /// value.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Thickness", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetThickness(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Thickness", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetThickness(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_Diameter", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDiameter(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_Diameter", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetDiameter(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_CutWidth", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCutWidth(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_CutWidth", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCutWidth(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_CutLength", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCutLength(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_CutLength", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCutLength(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_FormAngle", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetFormAngle(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_FormAngle", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFormAngle(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_LengthExtraC", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLengthExtraC(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_LengthExtraC", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLengthExtraC(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_LengthExtraD", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLengthExtraD(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_LengthExtraD", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLengthExtraD(int chIndex, int offsetIndex, double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_LengthExtraE", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLengthExtraE(int chIndex, int offsetIndex, ref double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_LengthExtraE", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetLengthExtraE(int chIndex, int offsetIndex, double Value);

        /// <summary>
        /// Arguments bind to the native function by position only, so the managed names do not
        /// matter, but the order must match the export. Here form angle comes before cut width and
        /// cut length, unlike the order of the single-field functions above. Each ref argument must
        /// be an assignable variable and is passed as a pointer.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetToolSolidLathe_AllData", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAllData(int chIndex, int offsetIndex,
              ref ToolSolid.eToolSolidType oToolType,
              ref ToolSolidLathe.eSolidToolDir oToolDir, ref int oToolSubType,
              ref double oThickness, ref double oDiameter, ref double oFormAngle,
              ref double oCutWidth, ref double oCutLength,
              ref double oExtraC, ref double oExtraD, ref double oExtraE);

        /// <summary>
        /// Matches the bulk getter's order position by position. The diameter slot is named
        /// iInnerDia here and oDiameter in the getter, but only its position ties it to the native
        /// parameter.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_AllData", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetAllData(int chIndex, int offsetIndex, ToolSolid.eToolSolidType iToolType,
                 ToolSolidLathe.eSolidToolDir iToolDir, int iToolSubType,
                 double iThickness, double iInnerDia, double iFormAngle,
                 double iCutWidth, double iCutLength,
                 double iExtraC, double iExtraD, double iExtraE);

        /// <summary>
        /// This is the only function without channel and offset indexes. By default the flag is
        /// marshaled as a 4-byte Win32 BOOL, so true arrives as nonzero and false as zero.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetToolSolidLathe_ImportStartStop", CharSet = CharSet.Unicode,
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetImport(bool iStop);
    }
}
