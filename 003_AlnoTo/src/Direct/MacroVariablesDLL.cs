/*
 * Declares cdecl P/Invoke entry points into the native NCTrtch.dll for reading and writing macro
 * variables, each managed name bound to its exported name through EntryPoint. Global variables are
 * addressed by an index and a channel index, and local ones also by a level. A value and its null
 * flag can be accessed separately or together in one call. The class has no access modifier, so it
 * is internal to this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct
{
    class MacroVariablesDLL
    {
        /// <summary>
        /// The comment comes back as a native pointer in Value rather than as a managed string, so
        /// callers convert it themselves. CharSet affects only string parameters and does not touch
        /// this pointer.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMacroGlobalComment")]
        public static extern Byte GetGlobalComment(int Index, int ChIndex, ref IntPtr Value);

        /// <summary>
        /// The managed string is passed as a null-terminated UTF-16 pointer that is valid only for
        /// the duration of the call.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetMacroGlobalComment")]
        public static extern Byte SetGlobalComment(int Index, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value);

        /// <summary>
        /// SetLastError is set only on the getters, so Marshal.GetLastWin32Error is meaningful
        /// after these calls but not after the setters.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetMacroGlobalValue", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Byte GetGlobalValue(int Index, int ChIndex, ref Double Value);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetMacroGlobalValue")]
        public static extern Byte SetGlobalValue(int Index, int ChIndex, Double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetMacroGlobalNull", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Byte GetGlobalNull(int Index, int ChIndex, ref Byte Null);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetMacroGlobalNull")]
        public static extern Byte SetGlobalNull(int Index, int ChIndex, Byte Null);

        /// <summary>
        /// The local variants take a Level between the index and the channel index. The native side
        /// is reached through the exported names given in EntryPoint, not through the managed
        /// names.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetVariable33_Value", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Byte GetLocalValue(int Index, int Level, int ChIndex, ref Double Value);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetVariable33_Value")]
        public static extern Byte SetLocalValue(int Index, int Level, int ChIndex, Double Value);

        [DllImport("NCTrtch.dll", EntryPoint = "GetVariable33_Null", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Byte GetLocalNull(int Index, int Level, int ChIndex, ref Byte Null);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetVariable33_Null")]
        public static extern Byte SetLocalNull(int Index, int Level, int ChIndex, Byte Null);

        /// <summary>
        /// The combined accessors move the value and the null flag in one native call. The local
        /// pair returns int, while the global pair returns byte.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMacroLocalVar_API")]
        public static extern int GetMacroLocalVar(int Index, int Level, int ChIndex, ref double oValue, ref byte oNull);
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetMacroLocalVar_API")]
        public static extern int SetMacroLocalVar(int Index, int Level, int ChIndex, Double iValue, byte iNull);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMacroGlobalVar")]
        public static extern byte GetMacroGlobalVar(int iIndex, int iChIndex, ref Double oValue, ref byte oNull);
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetMacroGlobalVar")]
        public static extern byte SetMacroGlobalVar(int iIndex, int iChIndex, Double oValue, byte oNull);

        /// <summary>
        /// Both system lookups fill oValues and oNull by reference, and iNumbOfVal tells the native
        /// side how many values are wanted. This one selects the variable by number and the next
        /// one by name.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMacroSysByVal")]
        public static extern int GetSysByVal(int iMacroVal, int iChIdx, ref Double oValues, ref Byte oNull, int iNumbOfVal);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMacroSysByName")]
        public static extern int GetSysByName(string iName, int iChIdx, ref Double oValues, ref Byte oNull, int iNumbOfVal);
    }
}
