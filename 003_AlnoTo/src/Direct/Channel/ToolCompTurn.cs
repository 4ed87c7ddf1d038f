/*
 * Gives callers one static entry point to the turning tool-offset tables. It covers axis lengths,
 * radius, edge type and comments for geometry and wear values of a first and a second table, plus
 * load errors. Every public method checks Config.HMIClientMode on each call. When it is true, the
 * arguments go to ToolCompTurnSerialize; otherwise the matching NCTrtch.dll export declared in
 * ToolCompTurnDLL is called. The status int from either path is returned unchanged, and SetComment
 * also raises a change event on a zero result; where the native side returns string pointers or
 * fills buffers, this class converts them into managed values.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Holds no state, and the mode check is repeated inside every method, so a change to
    /// Config.HMIClientMode takes effect on the very next call.
    /// </summary>
    public class ToolCompTurn
    {
        /// <summary>
        /// Has the same parameter list and int result as GetAllDataFirst and the native
        /// GetAllTurnDataFirst, so a method of that shape fits this delegate type.
        /// </summary>
        public delegate int GetAllTurnDataFirst_Callback(int chIndex, int offsetIndex, ref double valXgeo, ref double valXwr,
            ref double valYgeo, ref double valYwr, ref double valZgeo, ref double valZwr, ref double valRgeo, ref double valRwr,
            ref byte valQ);

        #region GetAllData

        /// <summary>
        /// Reads one offset entry of a channel in a single call: geometry and wear for X, Y, Z and
        /// R, plus the Q byte. All nine outputs are ref, so the chosen backend writes them in
        /// place.
        /// </summary>
        public static int GetAllDataFirst(int chIndex, int offsetIndex, ref double valXgeo, ref double valXwr,
            ref double valYgeo, ref double valYwr, ref double valZgeo, ref double valZwr, ref double valRgeo, ref double valRwr,
           ref byte valQ)
        {

            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetAllTurnDataFirst(chIndex, offsetIndex, ref valXgeo, ref valXwr,
            ref valYgeo, ref valYwr, ref valZgeo, ref valZwr, ref valRgeo, ref valRwr,ref valQ);
            }
            else
            {
                return ToolCompTurnDLL.GetAllTurnDataFirst(chIndex, offsetIndex,
            ref valXgeo, ref valXwr,
            ref valYgeo, ref valYwr,
            ref valZgeo, ref valZwr,
            ref valRgeo, ref valRwr,
            ref valQ);
            }
        }

        
        /// <summary>
        /// Reads X, Y and Z of the entry through the Sec export in one call; unlike
        /// GetAllDataFirst, this set has no wear, radius or Q value.
        /// </summary>
        public static int GetAllDataSec(int chIndex, int offsetIndex, ref double ValueX, ref double ValueY, ref double ValueZ)
        {

            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetAllTurnDataSec(chIndex, offsetIndex,ref ValueX, ref ValueY, ref ValueZ);
            }
            else
            {
                return ToolCompTurnDLL.GetAllTurnDataSec(chIndex, offsetIndex, ref ValueX, ref ValueY, ref ValueZ);
            }
        }
        #endregion

        #region Get/Set Geom


        /// <summary>
        /// Получение для требуемой оси изменений от геометрической таблицы и...
        /// </summary>
        public static int GetGeom(int chIndex, int offsetIndex, int AxIndex, ref double Value)
        {
            // The two trailing flags map to the native iWear and iSecondTbl parameters. Here
            // false, false selects geometry in the first table, and the other Geom and Wear
            // methods differ from this one only in these two flags.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, false, false);
            }
            else
            {
                return ToolCompTurnDLL.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, false, false);
            }
        }
        /// <summary>
        /// Установка для требуемой оси изменений от геометрической таблицы и...
        /// </summary>
        public static int SetGeom(int chIndex, int offsetIndex, int AxIndex, double Value)
        {
            // Uses the same flag pair as GetGeom, so a value written here is what GetGeom reads
            // back for the same channel, entry and axis.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, false,false);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, false, false);
            }
        }


        /// <summary>
        /// Получение для требуемой оси изменений от геометрической таблицы и...
        /// </summary>
        public static int GetGeom2(int chIndex, int offsetIndex, int AxIndex, ref double Value)
        {
            // iSecondTbl is true here, so the read goes to the second geometry table; no method in
            // this class sets both flags to true.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value,false, true);
            }
            else
            {
                return ToolCompTurnDLL.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, false, true);
            }
        }
        /// <summary>
        /// Установка для требуемой оси изменений от 2-й геометрической таблицы и...
        /// Точку смены с 1 на 2 таблицу определяет Ltyp коррекции инструмента.
        /// </summary>
        public static int SetGeom2(int chIndex, int offsetIndex, int AxIndex, double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, false, true);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, false, true);
            }
        }
        #endregion

        #region Get/Set Wear
        /// <summary>
        /// Получение для требуемой оси изменений от износной таблицы и...
        /// </summary>
        public static int GetWear(int chIndex, int offsetIndex, int AxIndex, ref double Value)
        {
            // iWear is true and iSecondTbl is false, so this reads the wear value of the first
            // table.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value,true, false);
            }
            else
            {
                return ToolCompTurnDLL.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, true, false);
            }
        }

        /// <summary>
        /// Установка для требуемой оси изменений от износной таблицы и...
        /// </summary>
        public static int SetWear(int chIndex, int offsetIndex, int AxIndex, double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, true, false);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, true, false);
            }
        }
        #endregion

        #region Get/Set RGeom
        /// <summary>
        /// Получение изменения радиус/диаметр от геометрической таблицы и...
        /// </summary>
        public static int GetRGeom(int chIndex, int offsetIndex, ref double Value)
        {
            // Radius uses its own export that takes only the wear flag, so there is no
            // first/second table choice for radius. false selects geometry, and GetRWear passes
            // true.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Rad(chIndex, offsetIndex, ref  Value, false);
            }
            else
            {
                return ToolCompTurnDLL.GetToolOffsetTurn_Rad(chIndex, offsetIndex, ref Value, false);
            }
        }

        /// <summary>
        /// Установка изменения радиус/диаметр от геометрической таблицы и...
        /// </summary>
        public static int SetRGeom(int chIndex, int offsetIndex, double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_Rad(chIndex, offsetIndex, Value,false);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_Rad(chIndex, offsetIndex, Value, false);
            }
        }
        #endregion

        #region Get/Set RWear 
        /// <summary>
        /// Получение изменения радиус/диаметр от износной таблицы и...
        /// </summary>
        public static int GetRWear(int chIndex, int offsetIndex, ref double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Rad(chIndex, offsetIndex, ref Value,true);
            }
            else
            {
                return ToolCompTurnDLL.GetToolOffsetTurn_Rad(chIndex, offsetIndex, ref Value, true);
            }
        }

        /// <summary>
        /// Установка изменения радиус/диаметр от износной таблицы и...
        /// </summary>
        public static int SetRWear(int chIndex, int offsetIndex, double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_Rad(chIndex, offsetIndex, Value, true);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_Rad(chIndex, offsetIndex, Value, true);
            }
        }
        #endregion

        #region Значение типа кромки
        /// <summary>
        /// Получение значения типа кромки
        /// </summary>
        public static int GetQValue(int chIndex, int offsetIndex, ref int Value)
        {
            // The edge type is read as an int here, while GetAllDataFirst reports its Q value as a
            // byte.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_QValue(chIndex, offsetIndex, ref  Value);
            }
            else
            {
                return ToolCompTurnDLL.GetToolOffsetTurn_QValue(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Установка значения типа кромки
        /// </summary>
        public static int SetQValue(int chIndex, int offsetIndex, double Value)
        {
            // The setter takes a double and passes it through as a double to both backends, so an
            // edge type read as an int through GetQValue is widened when written back, for example
            // 3 becomes 3.0.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_QValue(chIndex, offsetIndex, Value);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_QValue(chIndex, offsetIndex, Value);
            }
        }
        #endregion

        #region Комментарий
        /// <summary>
        /// Получить комментарий
        /// </summary>
        public static int GetComment(int chIndex, int offsetIndex, ref string Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Comment(chIndex, offsetIndex, ref Value, false);
            }
            else
            {
                // The native export hands back a pointer to a UTF-16 string rather than filling a
                // managed buffer, so the pointer starts at zero and is converted only if the call
                // set it.
                IntPtr ptrValue = IntPtr.Zero;
                int intResult = ToolCompTurnDLL.GetToolOffsetTurn_Comment(chIndex, offsetIndex, ref ptrValue, false);
                // If no pointer came back, Value keeps whatever the caller passed in, so intResult
                // rather than Value tells whether a comment was read.
                if (ptrValue != IntPtr.Zero)
                {
                    // PtrToStringUni copies the characters up to the first null into a new managed
                    // string; the native memory itself is left as it is here.
                    Value = Marshal.PtrToStringUni(ptrValue);
                }
                return intResult;
            }
        }

        /// <summary>
        /// Установить комментарий
        /// </summary>
        public static int SetComment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            // res is overwritten on both branches, so the event check below sees the real backend
            // status.
            int res = 0;
            if (Config.HMIClientMode)
            {
                //Через Сервер
                res = ToolCompTurnSerialize.SetToolOffsetTurn_Comment(chIndex, offsetIndex, Value, false);
            }
            else
            {
                res = ToolCompTurnDLL.SetToolOffsetTurn_Comment(chIndex, offsetIndex, Value, false);
            }

            // Only a zero status raises the change event, with the offset index first, then the
            // channel, then 0, which is a different order from this method's own parameters.
            // SetComment2 raises no event, so listeners hear only about comment changes in the
            // first table.
            if (res == 0)
            {
                //Событие Изменен комментарий в скорректированной таблице инструментов
                ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 0);
                return res;
            }

            return res;
        }

        /// <summary>
        /// Получить комментарий
        /// </summary>
        public static int GetComment2(int chIndex, int offsetIndex, ref string Value)
        {
            // Uses the same pointer handling as GetComment, but with iSecondTbl true, so the
            // comment comes from the second table.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffsetTurn_Comment(chIndex, offsetIndex, ref Value,true);
            }
            else
            {
                IntPtr ptrValue = IntPtr.Zero;
                int intResult = ToolCompTurnDLL.GetToolOffsetTurn_Comment(chIndex, offsetIndex, ref ptrValue, true);
                if (ptrValue != IntPtr.Zero)
                {
                    Value = Marshal.PtrToStringUni(ptrValue);
                }
                return intResult;
            }
        }

        /// <summary>
        /// Установить комментарий
        /// </summary>
        public static int SetComment2(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.SetToolOffsetTurn_Comment(chIndex, offsetIndex, Value, true);
            }
            else
            {
                return ToolCompTurnDLL.SetToolOffsetTurn_Comment(chIndex, offsetIndex, Value, true);
            }
        }
        #endregion


        #region GetLoadErrors - ошибки при работе с таблицами коррекции
        /// <summary>
        /// Получение списка и ошибок при работе с таблицами коррекции
        /// </summary>
        public static int GetLoadErrors(int iOffsetType, ref byte[] oReadError, ref byte[] oWriteError, int iArrayLen)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return ToolCompTurnSerialize.GetToolOffset_LoadErrors(iOffsetType, ref oReadError, ref oWriteError, iArrayLen);
            }
            else
            {
                // The native buffers are sized from the managed arrays' lengths, not from
                // iArrayLen, so both arrays must be non-null; a null array throws before any
                // native call. With two 16-byte arrays, 16 bytes are allocated for each.
                IntPtr ptrReadError = Marshal.AllocHGlobal(oReadError.Length);
                IntPtr ptrWriteError = Marshal.AllocHGlobal(oWriteError.Length);
                // iArrayLen is passed unchanged; apart from it, the export gets only raw pointers
                // with no size of their own.
                int intRes = ToolCompTurnDLL.GetToolOffset_LoadErrors(iOffsetType, ptrReadError, ptrWriteError, iArrayLen);
                // The whole buffer is copied back, so each array ends up holding exactly the
                // buffer contents after the call. AllocHGlobal memory starts uncleared, so bytes
                // the export does not write are not guaranteed to be zero.
                Marshal.Copy(ptrReadError, oReadError, 0, oReadError.Length);
                Marshal.Copy(ptrWriteError, oWriteError, 0, oWriteError.Length);
                // Both buffers are released after the copies and before returning, so no native
                // pointer outlives this call.
                Marshal.FreeHGlobal(ptrReadError);
                Marshal.FreeHGlobal(ptrWriteError);
                return intRes;
            }
        }
        #endregion
    }


    /// <summary>
    /// Declares the NCTrtch.dll exports that ToolCompTurn uses in local mode, all with the cdecl
    /// convention and Unicode charset. C# bool parameters are marshaled by default as 4-byte Win32
    /// BOOL values.
    /// </summary>
    internal class ToolCompTurnDLL
    {
        #region GetAllData
        /// <summary>
        /// Q is passed as ref byte, so the export writes a single byte.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAllTurnDataFirst")]
        public static extern int GetAllTurnDataFirst(int chIndex, int offsetIndex,
            ref double dvalXgeo, ref double dvalXwr,
            ref double dvalYgeo, ref double dvalYwr,
            ref double dvalZgeo, ref double dvalZwr,
            ref double dvalRgeo, ref double dvalRwr,
            ref byte ivalQ);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAllTurnDataSec")]
        public static extern int GetAllTurnDataSec(int chIndex, int offsetIndex, ref double dvalX, ref double dvalY, ref double dvalZ);
        #endregion//GetAllData

        #region Get/Set Geom
        /// <summary>
        /// iWear and iSecondTbl together select the length table; the wrappers pass false/false,
        /// false/true and true/false.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetToolOffsetTurn_Len")]
        public static extern int GetToolOffsetTurn_Len(int chIndex, int offsetIndex, int AxIndex, ref double Value, bool iWear, bool iSecondTbl);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetToolOffsetTurn_Len")]
        public static extern int SetToolOffsetTurn_Len(int chIndex, int offsetIndex, int AxIndex, double Value, bool iWear, bool iSecondTbl);
        #endregion

        #region Get/Set RGeom
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetToolOffsetTurn_Rad")]
        public static extern int GetToolOffsetTurn_Rad(int chIndex, int offsetIndex, ref double Value, bool iWear);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetToolOffsetTurn_Rad")]
        public static extern int SetToolOffsetTurn_Rad(int chIndex, int offsetIndex, double Value, bool iWear);
        #endregion

        #region Get/Set Qvalue
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetToolOffsetTurn_QValue")]
        public static extern int GetToolOffsetTurn_QValue(int chIndex, int offsetIndex, ref  int Value);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetToolOffsetTurn_QValue")]
        public static extern int SetToolOffsetTurn_QValue(int chIndex, int offsetIndex, double Value);
        #endregion

        #region Комментарий
        /// <summary>
        /// Value is ref IntPtr so the export can return its own string pointer; ToolCompTurn reads
        /// it with PtrToStringUni, which matches the Unicode charset.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetToolOffsetTurn_Comment")]
        public static extern int GetToolOffsetTurn_Comment(int chIndex, int offsetIndex, ref IntPtr Value, bool iSecondTbl);

        /// <summary>
        /// The managed string is marshaled as a null-terminated UTF-16 copy that lasts for the
        /// duration of the call.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetToolOffsetTurn_Comment")]
        public static extern int SetToolOffsetTurn_Comment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value, bool iSecondTbl);
        #endregion

        #region GetLoadErrors
        /// <summary>
        /// Takes raw IntPtr buffers, which ToolCompTurn.GetLoadErrors allocates, copies back and
        /// frees around this call.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetToolOffset_LoadErrors")]
        public static extern int GetToolOffset_LoadErrors(int iOffsetType, IntPtr oReadError, IntPtr oWriteError, int iArrayLen);
        #endregion
    }
}
