/*
 * Gives callers one set of static entry points for reading and writing macro variables per channel
 * index: local variables per level, global variables, their null flags, global comments and system
 * values. Each method checks Config.HMIClientMode on every call and passes its arguments unchanged
 * to MacroVariablesSerialize when it is true, otherwise to MacroVariablesDLL. The chosen call's
 * status code is returned as is. No state is kept here, so if the mode changes between calls, the
 * next call follows the new mode. Outputs come back through ref parameters, written by whichever
 * of the two classes was called.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class MacroVariables
    {
        /// <summary>
        /// Local variables are addressed by Index, nesting Level and channel. oValue and oNull
        /// receive the value and its null flag in one call, while GetLocalValue and GetLocalNull
        /// fetch them separately.
        /// </summary>
        public static int GetMacroLocalVar(int Index, int Level, int ChIndex, ref double oValue, ref byte oNull)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetMacroLocalVar(Index, Level, ChIndex, ref oValue, ref oNull);
            return MacroVariablesDLL.GetMacroLocalVar(Index, Level, ChIndex, ref oValue, ref oNull);
        }
        public static int SetMacroLocalVar(int Index, int Level, int ChIndex, double iValue, byte iNull)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetMacroLocalVar(Index, Level, ChIndex, iValue, iNull);
            return MacroVariablesDLL.SetMacroLocalVar(Index, Level, ChIndex, iValue, iNull);
        }
        /// <summary>
        /// Global variables take no Level, only the variable index and the channel index.
        /// </summary>
        public static int GetMacroGlobalVar(int iIndex, int iChIndex, ref double oValue, ref byte oNull)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetMacroGlobalVar(iIndex, iChIndex, ref oValue, ref oNull);
            return MacroVariablesDLL.GetMacroGlobalVar(iIndex, iChIndex, ref oValue, ref oNull);
        }
        public static int SetMacroGlobalVar(int iIndex, int iChIndex, double iValue, byte iNull)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetMacroGlobalVar(iIndex, iChIndex, iValue, iNull);
            return MacroVariablesDLL.SetMacroGlobalVar(iIndex, iChIndex, iValue, iNull);
        }

        public static byte GetGlobalComment(int Index, int ChIndex, ref string Value)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetGlobalComment(Index, ChIndex, ref Value);
            // On the MacroVariablesDLL path the comment arrives as a pointer to a UTF-16 string.
            // tmp starts at IntPtr.Zero so that a call which leaves it unset can be detected
            // below.
            IntPtr tmp = IntPtr.Zero;
            byte ret = MacroVariablesDLL.GetGlobalComment(Index, ChIndex, ref tmp);
            // Value is only overwritten when a pointer came back. Otherwise the caller's string
            // keeps its previous contents, and ret is returned either way.
            if (tmp != IntPtr.Zero)
                Value = Marshal.PtrToStringUni(tmp);
            return ret;
        }

        public static byte SetGlobalComment(int Index, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetGlobalComment(Index, ChIndex, Value);
            return MacroVariablesDLL.SetGlobalComment(Index, ChIndex, Value);
        }

        /// <summary>
        /// This reads only the value half of what GetMacroGlobalVar returns. A caller that also
        /// needs the null flag calls GetGlobalNull as well, and each of those calls checks the mode
        /// again.
        /// </summary>
        public static byte GetGlobalValue(int Index, int ChIndex, ref double Value)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetGlobalValue(Index, ChIndex, ref Value);
            return MacroVariablesDLL.GetGlobalValue(Index, ChIndex, ref Value);
        }

        public static byte SetGlobalValue(int Index, int ChIndex, double Value)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetGlobalValue(Index, ChIndex, Value);
            return MacroVariablesDLL.SetGlobalValue(Index, ChIndex, Value);
        }

        public static byte GetGlobalNull(int Index, int ChIndex, ref byte Null)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetGlobalNull(Index, ChIndex, ref Null);
            return MacroVariablesDLL.GetGlobalNull(Index, ChIndex, ref Null);
        }

        public static byte SetGlobalNull(int Index, int ChIndex, byte Null)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetGlobalNull(Index, ChIndex, Null);
            return MacroVariablesDLL.SetGlobalNull(Index, ChIndex, Null);
        }

        /// <summary>
        /// This is the local counterpart of GetGlobalValue and adds Level to the address. It pairs
        /// with GetLocalNull in the same way that GetGlobalValue pairs with GetGlobalNull.
        /// </summary>
        public static byte GetLocalValue(int Index, int Level, int ChIndex, ref double Value)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetLocalValue(Index, Level, ChIndex, ref Value);
            return MacroVariablesDLL.GetLocalValue(Index, Level, ChIndex, ref Value);
        }

        public static byte SetLocalValue(int Index, int Level, int ChIndex, double Value)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetLocalValue(Index, Level, ChIndex, Value);
            return MacroVariablesDLL.SetLocalValue(Index, Level, ChIndex, Value);
        }

        public static byte GetLocalNull(int Index, int Level, int ChIndex, ref byte Null)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetLocalNull(Index, Level, ChIndex, ref Null);
            return MacroVariablesDLL.GetLocalNull(Index, Level, ChIndex, ref Null);
        }

        public static byte SetLocalNull(int Index, int Level, int ChIndex, byte Null)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.SetLocalNull(Index, Level, ChIndex, Null);
            return MacroVariablesDLL.SetLocalNull(Index, Level, ChIndex, Null);
        }

        /// <summary>
        /// iMacroVal selects the system variable by number. iNumbOfVal is forwarded together with
        /// the ref targets, which are single double and byte variables on this side.
        /// </summary>
        public static int GetSysByVal(int iMacroVal, int iChIdx, ref double oValues, ref byte oNull, int iNumbOfVal)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetSysByVal(iMacroVal, iChIdx, ref oValues, ref oNull, iNumbOfVal);
            return MacroVariablesDLL.GetSysByVal(iMacroVal, iChIdx, ref oValues, ref oNull, iNumbOfVal);
        }

        /// <summary>
        /// This is the same lookup as GetSysByVal, except that the system variable is selected by
        /// its name string instead of a number.
        /// </summary>
        public static int GetSysByName(string iName, int iChIdx, ref double oValues, ref byte oNull, int iNumbOfVal)
        {
            if (Config.HMIClientMode)
                return MacroVariablesSerialize.GetSysByName(iName, iChIdx, ref oValues, ref oNull, iNumbOfVal);
            return MacroVariablesDLL.GetSysByName(iName, iChIdx, ref oValues, ref oNull, iNumbOfVal);
        }
    }
}
