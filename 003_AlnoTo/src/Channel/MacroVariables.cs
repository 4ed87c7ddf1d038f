/*
 * Wraps the macro variable storage reached through DirectMacroVariables in indexers, so callers
 * can read and write entries with array syntax. Each getter or setter makes one Get or Set call,
 * hands its result to Convert.ToBoolean, and on a false result posts message 902. The message text
 * carries a tag naming the accessor plus the indices used, and the getter then falls back to a
 * default. Variable33 addresses entries by index, level and channel index through the local
 * functions. Variable100 and Variable500 address them by index and channel index through the same
 * global functions. The three static instances are shared by every caller.
 */
using System;
using DirectMacroVariables = AlnoTo.Direct.Channel.MacroVariables;
using AlnoTo.Direct.Common;

namespace AlnoTo.Channel
{
    /// <summary>
    /// Entry point for macro variables: callers go through the static Variable33, Variable100 or
    /// Variable500 instances and never build the accessor classes themselves.
    /// </summary>
    public class MacroVariables
    {
        /// <summary>
        /// Local entries, addressed as Variable33.Value[Index, Level, ChIndex] and the matching
        /// Null and Comment indexers.
        /// </summary>
        public static CVariable33 Variable33 = new CVariable33();
        /// <summary>
        /// Global entries, addressed with two indices and no level.
        /// </summary>
        public static CVariable100 Variable100 = new CVariable100();
        /// <summary>
        /// Makes exactly the same GetGlobal and SetGlobal calls as Variable100, with the same
        /// arguments, so both reach the same entries; only the message tags differ.
        /// </summary>
        public static CVariable500 Variable500 = new CVariable500();

        /// <summary>
        /// Groups the three views of a local entry (contents, status byte, comment) so callers can
        /// write Variable33.Value, Variable33.Null or Variable33.Comment.
        /// </summary>
        public class CVariable33
        {
            public CLocalValue Value = new CLocalValue();
            public CLocalNull Null = new CLocalNull();
            public CLocalComment Comment = new CLocalComment();

            public CVariable33() { }
        }

        public class CLocalValue
        {
            /// <summary> loc. variable contents </summary>
            public double this[int Index, int Level, int ChIndex]
            {
                get
                {
                    // Starts at 0.0 and is passed by ref, so on success the getter returns
                    // whatever GetLocalValue wrote into it.
                    var value = 0.0;
                    // Example: if reading Index 3, Level 1, ChIndex 0 fails, the message text
                    // becomes "Macroindex 01 I:3L:1C:0", with no spaces between the fields.
                    if (Convert.ToBoolean(DirectMacroVariables.GetLocalValue(Index, Level, ChIndex, ref value)))
                    {
                        return value;
                    }
                    else
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 01 I:" + Index + "L:" + Level + "C:" + ChIndex);
                    }
                    // On failure the getter returns 0, so a caller cannot tell a failed read from
                    // a stored zero except by the posted message.
                    return 0;
                }
                set
                {
                    // A failed write only posts the message; nothing is thrown and the value is
                    // not stored by this code, so the caller goes on as if it succeeded.
                    if (!Convert.ToBoolean(DirectMacroVariables.SetLocalValue(Index, Level, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 02 I:" + Index + "L:" + Level + "C:" + ChIndex);
                    }
                }
            }
        }

        public class CLocalNull
        {
            // loc. variable status
            public byte this[int Index, int Level, int ChIndex]
            {
                get
                {
                    // This getter returns value whatever the outcome, so a failed read yields 0
                    // unless GetLocalNull wrote something into value before failing.
                    byte value = 0;
                    if (!Convert.ToBoolean(DirectMacroVariables.GetLocalNull(Index, Level, ChIndex, ref value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 03 I:" + Index + "L:" + Level + "C:" + ChIndex);
                    }
                    return value;
                }
                set
                {
                    if (!Convert.ToBoolean(DirectMacroVariables.SetLocalNull(Index, Level, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 04 I:" + Index + "L:" + Level + "C:" + ChIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Makes no call into DirectMacroVariables: the getter always returns an empty string and
        /// the setter drops the value without posting any message.
        /// </summary>
        public class CLocalComment
        {
            // loc. variable comment
            public string this[int Index, int Level, int ChIndex]
            {
                get
                {
                    return "";
                }
                set
                {

                }
            }
        }

        /// <summary>
        /// Same three-view layout as CVariable33, but for global entries addressed by Index and
        /// ChIndex.
        /// </summary>
        public class CVariable100
        {
            public CVariable100_Value Value = new CVariable100_Value();
            public CVariable100_Null Null = new CVariable100_Null();
            public CVariable100_Comment Comment = new CVariable100_Comment();

            public CVariable100() { }
        }

        public class CVariable100_Value
        {
            public double this[int Index, int ChIndex]
            {
                get
                {
                    // As with the local getter, the ref argument starts at 0.0 and is returned
                    // only when GetGlobalValue reports success.
                    var value = 0.0;
                    if (Convert.ToBoolean(DirectMacroVariables.GetGlobalValue(Index, ChIndex, ref value)))
                    {
                        return value;
                    }
                    else
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 07 I:" + Index + "C:" + ChIndex);
                    }
                    // A failed global read returns 0 after posting message 902 with the tag
                    // "Macroindex 07".
                    return 0;
                }
                set
                {
                    if (!Convert.ToBoolean(DirectMacroVariables.SetGlobalValue(Index, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 08 I:" + Index + "C:" + ChIndex);
                    }
                }
            }
        }

        public class CVariable100_Null
        {
            public byte this[int Index, int ChIndex]
            {
                get
                {
                    byte value = 0;
                    // This getter returns value on both paths, so on failure the caller gets 0
                    // unless GetGlobalNull wrote to it.
                    if (!Convert.ToBoolean(DirectMacroVariables.GetGlobalNull(Index, ChIndex, ref value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 09 I:" + Index + "C:" + ChIndex);
                    }
                    return value;
                }
                set
                {
                    if (!Convert.ToBoolean(DirectMacroVariables.SetGlobalNull(Index, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 10 I:" + Index + "C:" + ChIndex);
                    }
                }
            }
        }

        public class CVariable100_Comment
        {
            public string this[int Index, int ChIndex]
            {
                get
                {
                    // The ref argument starts as an empty string; on success the text written by
                    // GetGlobalComment is returned.
                    var value = "";
                    if (Convert.ToBoolean(DirectMacroVariables.GetGlobalComment(Index, ChIndex, ref value)))
                    {
                        return value;
                    }
                    else
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 11 I:" + Index + "C:" + ChIndex);
                    }
                    // On failure the comment reads as an empty string, the same as an entry whose
                    // comment is empty.
                    return "";
                }
                set
                {
                    // Unlike CLocalComment, this setter passes the text on to SetGlobalComment and
                    // reports failure with tag 12.
                    if (!Convert.ToBoolean(DirectMacroVariables.SetGlobalComment(Index, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 12 I:" + Index + "C:" + ChIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as CVariable100 and the same underlying calls; messages use tags 13 to 18
        /// instead of 07 to 12.
        /// </summary>
        public class CVariable500
        {
            public CVariable500_Value Value = new CVariable500_Value();
            public CVariable500_Null Null = new CVariable500_Null();
            public CVariable500_Comment Comment = new CVariable500_Comment();

            public CVariable500() { }
        }

        public class CVariable500_Value
        {
            public double this[int Index, int ChIndex]
            {
                get
                {
                    var value = 0.0;
                    // Same call as in CVariable100_Value, so for equal Index and ChIndex it reads
                    // the same entry.
                    if (Convert.ToBoolean(DirectMacroVariables.GetGlobalValue(Index, ChIndex, ref value)))
                    {
                        return value;
                    }
                    else
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 13 I:" + Index + "C:" + ChIndex);
                    }
                    // On failure returns 0 after posting message 902 tagged "Macroindex 13".
                    return 0;
                }
                set
                {
                    if (!Convert.ToBoolean(DirectMacroVariables.SetGlobalValue(Index, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 14 I:" + Index + "C:" + ChIndex);
                    }
                }
            }
        }

        public class CVariable500_Null
        {
            public byte this[int Index, int ChIndex]
            {
                get
                {
                    byte value = 0;
                    // As in the other status getters, value is returned even after a failed call,
                    // so it is 0 unless GetGlobalNull set it.
                    if (!Convert.ToBoolean(DirectMacroVariables.GetGlobalNull(Index, ChIndex, ref value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 15 I:" + Index + "C:" + ChIndex);
                    }
                    return value;
                }
                set
                {
                    if (!Convert.ToBoolean(DirectMacroVariables.SetGlobalNull(Index, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 16 I:" + Index + "C:" + ChIndex);
                    }
                }
            }
        }

        public class CVariable500_Comment
        {
            public string this[int Index, int ChIndex]
            {
                get
                {
                    var value = "";
                    // Starts as an empty string; the text written by GetGlobalComment is returned
                    // only on success.
                    if (Convert.ToBoolean(DirectMacroVariables.GetGlobalComment(Index, ChIndex, ref value)))
                    {
                        return value;
                    }
                    else
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 17 I:" + Index + "C:" + ChIndex);
                    }
                    // A failed read gives an empty comment after the message tagged "Macroindex
                    // 17".
                    return "";
                }
                set
                {
                    // A failed write posts the message tagged "Macroindex 18" and does nothing
                    // else.
                    if (!Convert.ToBoolean(DirectMacroVariables.SetGlobalComment(Index, ChIndex, value)))
                    {
                        // Message number 902
                        Messages.SetMsgFromCSharp(Messages.tMsgT.SetWlg, 9, 902, 0, 0, 0, 0, "Macroindex 18 I:" + Index + "C:" + ChIndex);
                    }
                }
            }
        }
    }
}
