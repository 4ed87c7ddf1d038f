/*
 * Reads and writes the work offset tables: a zero-point value per axis, a coordinate rotation per
 * plane and channel, and a comment per entry. It also reports table load errors and reloads the
 * tables from a data file and a comment file. Each public method checks Config.HMIClientMode on
 * each call and forwards to WorkOffsetsSerialize when it is true, or to the NCTrtch.dll exports in
 * WorkOffsetsDLL otherwise. Get_All is the one method that does more than forward: in local mode
 * it builds a full entry from per-axis, per-plane and comment calls.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class WorkOffsets
    {
        #region Get/Set Offset
        /// <summary>
        /// получить нулевую точку 
        /// </summary>
        public static int Get_Offset(int offsetIndex, int AxIndex, ref double Value)
        {
            // Axis values are addressed by entry and axis only, with no channel argument, unlike
            // the rotation and comment methods below.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.GetWorkOffset_Offset(offsetIndex, AxIndex, ref Value);
            }
            else
            {
                return WorkOffsetsDLL.GetWorkOffset_Offset(offsetIndex, AxIndex, ref Value);
            }
        }

        /// <summary>
        /// Задаёт нулевую точку
        /// </summary>
        public static int Set_Offset(int offsetIndex, int AxIndex, double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.SetWorkOffset_Offset(offsetIndex, AxIndex, Value);
            }
            else
            {
                return WorkOffsetsDLL.SetWorkOffset_Offset(offsetIndex, AxIndex, Value);
            }
        }
        #endregion

        #region Get/Set Rotate
        /// <summary>
        /// Получить разворот системы координат
        /// </summary>
        public static int Get_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, ref double Value)
        {
            // Rotation adds a plane index and a channel index to the entry, and both backends
            // receive them in the same order: entry, plane, channel.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.GetWorkOffset_Rotate(offsetIndex, PlaneIndex, ChIndex, ref Value);
            }
            else
            {
                return WorkOffsetsDLL.GetWorkOffset_Rotate(offsetIndex, PlaneIndex, ChIndex, ref Value);
            }
        }

        /// <summary>
        /// Установить разворот системы координат
        /// </summary>
        public static int Set_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, double Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.SetWorkOffset_Rotate(offsetIndex, PlaneIndex, ChIndex, Value);
            }
            else
            {
                return WorkOffsetsDLL.SetWorkOffset_Rotate(offsetIndex, PlaneIndex, ChIndex, Value);
            }
        }
        #endregion

        #region Get/Set Comment
        /// <summary>
        /// Получить комментарий к нулевой точке
        /// </summary>
        public static int Get_Comment(int offsetIndex, int ChIndex, ref string Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.GetWorkOffset_Comment(offsetIndex, ChIndex, ref Value);
            }
            else
            {
                // Follows the same pointer pattern as the tool-offset comments: the export returns
                // a UTF-16 string pointer, and Value stays as passed when the pointer remains
                // zero.
                IntPtr ptrValue = IntPtr.Zero;
                int intResult = WorkOffsetsDLL.GetWorkOffset_Comment(offsetIndex, ChIndex, ref ptrValue);
                if (ptrValue != IntPtr.Zero)
                {
                    Value = Marshal.PtrToStringUni(ptrValue);
                }
                return intResult;
            }
        }

        /// <summary>
        /// Установить комментарий к нулевой точке
        /// </summary>
        public static int Set_Comment(int offsetIndex, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.SetWorkOffset_Comment(offsetIndex, ChIndex, Value);
            }
            else
            {
                return WorkOffsetsDLL.SetWorkOffset_Comment(offsetIndex, ChIndex, Value);
            }
        }
        #endregion

        #region Get_LoadErrors - ошибки при работе с таблицами
        /// <summary>
        /// Получение списка и ошибок при работе с таблицами смещения нуля
        /// </summary>
        public static int Get_LoadErrors(ref ulong[] oReadErrAx, ref ulong[] oWriteErrAx, ref ulong[] oReadErrRC,
                                ref ulong[] oWriteErrRC, int iArrayLen)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.GetWorkOffset_LoadErrors(ref oReadErrAx, ref oWriteErrAx, ref oReadErrRC,
                                ref oWriteErrRC, iArrayLen);
            }
            else
            {
                // The ulong arrays go straight to the native call. Being blittable, they are
                // pinned and passed by address, so the export writes into them directly with no
                // copy step. Their lengths are not checked against iArrayLen here.
                return WorkOffsetsDLL.GetWorkOffset_LoadErrors(oReadErrAx, oWriteErrAx, oReadErrRC, oWriteErrRC, iArrayLen);
            }
        }
        #endregion

        #region Set_InitTable - Перезагрузка таблиц смещения нуля
        /// <summary>
        /// Перезагрузка таблиц смещения нуля
        /// </summary>
        /// <param name="iDataFileName">Файл данных</param>
        /// <param name="iCommentFileName">Файл комментариев</param>
        public static uint Set_InitTable(string iDataFileName, string iCommentFileName)
        {
            // Both file names are forwarded unchanged, and the result is an unsigned status,
            // unlike the int results of the other methods here.
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.SetWorkOffset_InitTable(iDataFileName, iCommentFileName);
            }
            else
            {
                return WorkOffsetsDLL.SetWorkOffset_InitTable(iDataFileName, iCommentFileName);
            }
        }
        #endregion

        #region Get_All Получение всех данных из таблицы смещения нулевой точки
        public static int Get_All(int offsetIndex, int ChIndex, ref double[] oValue, ref double[] oRotateVal, ref string oComment)
        {
            if (Config.HMIClientMode)
            {
                //Через Сервер
                return WorkOffsetsSerialize.GetWorkOffset_All(offsetIndex, ChIndex,ref oValue, ref oRotateVal,ref oComment);
            }
            else
            {
                // In local mode the entry is assembled from single calls rather than the
                // GetWorkOffset_All export. oValue.Length sets how many axes are read and
                // oRotateVal.Length how many planes, so the caller must allocate both arrays at
                // the wanted sizes.
                IntPtr ptrComment = IntPtr.Zero;
                // res starts at 1, the success value of this method, and becomes -1 only when a
                // read returns a negative status; zero and positive returns both count as success.
                int res = 1;
                for (int i = 0; i < oValue.Length; i++)
                {
                    if (WorkOffsetsDLL.GetWorkOffset_Offset(offsetIndex, i, ref oValue[i]) < 0)
                    {
                        res = -1;
                        // break ends only this loop, and rotations and the comment are still read.
                        // For example, with oValue of length 3 and axis 1 failing, oValue[2] is
                        // left untouched, res is -1, and the rotation loop still runs.
                        break;
                    }
                }

                for (int i = 0; i < oRotateVal.Length; i++)
                {
                    // The loop index is the plane index, so planes 0 to oRotateVal.Length - 1 are
                    // read for the given channel.
                    if (WorkOffsetsDLL.GetWorkOffset_Rotate(offsetIndex, i, ChIndex, ref oRotateVal[i]) < 0)
                    {
                        res = -1;
                        break;
                    }
                }

                // The status of the comment read is not checked, so a failed comment read leaves
                // res unchanged and oComment keeps its incoming value.
                WorkOffsetsDLL.GetWorkOffset_Comment(offsetIndex, ChIndex, ref ptrComment);
                if (ptrComment != IntPtr.Zero)
                {
                    oComment = Marshal.PtrToStringUni(ptrComment);
                }
                return res;
            }
        }


        #endregion
    }

    /// <summary>
    /// Declares the work offset exports of NCTrtch.dll, all with the cdecl convention.
    /// </summary>
    internal class WorkOffsetsDLL
    {
        #region Get/Set Offset - нулевая точка обработки
        /// <summary>
        /// SetLastError lets a caller read the native error code with Marshal.GetLastWin32Error
        /// after this call; it is the only import here that sets it.
        /// </summary>
        [DllImport("NCTrtch.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetWorkOffset_Offset", SetLastError = true)]
        public static extern int GetWorkOffset_Offset(int offsetIndex, int AxIndex, ref double Value);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetWorkOffset_Offset")]
        public static extern int SetWorkOffset_Offset(int offsetIndex, int AxIndex, double Value);
        #endregion

        #region Get/Set Rotate
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetWorkOffset_Rotate")]
        public static extern int GetWorkOffset_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, ref double Value);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetWorkOffset_Rotate")]
        public static extern int SetWorkOffset_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, double Value);
        #endregion

        #region Get/Set Comment - комментарий для нулевой точки
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetWorkOffset_Comment")]
        public static extern int GetWorkOffset_Comment(int offsetIndex, int ChIndex, ref IntPtr Value);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetWorkOffset_Comment")]
        public static extern int SetWorkOffset_Comment(int offsetIndex, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value);
        #endregion

        #region Get_LoadErrors
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetWorkOffset_LoadErrors")]
        public static extern int GetWorkOffset_LoadErrors([MarshalAs(UnmanagedType.LPArray)] ulong[] oReadErrAx, [MarshalAs(UnmanagedType.LPArray)] ulong[] oWriteErrAx,
               [MarshalAs(UnmanagedType.LPArray)] ulong[] oReadErrRC, [MarshalAs(UnmanagedType.LPArray)] ulong[] oWriteErrRC,
               int iArrayLen);
        #endregion

        #region Set_InitTable
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetWorkOffset_InitTable")]
        public static extern uint SetWorkOffset_InitTable([MarshalAs(UnmanagedType.LPWStr)] string iDataFileName,
                    [MarshalAs(UnmanagedType.LPWStr)] string iCommentFileName);
        #endregion

        #region Get_All - Получение всех данных из таблицы смещения нулевой точки
        /// <summary>
        /// Returns a whole entry in one call: SizeConst gives fixed array sizes of 32 and 3, and
        /// the comment comes back as a pointer, as with the single comment export.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetWorkOffset_All")]
        public static extern int GetWorkOffset_All(int offsetIndex, int ChIndex,
     [MarshalAs(UnmanagedType.LPArray, SizeConst = 32)] double[] oValue,
     [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] double[] oRotateVal,
   ref IntPtr oComment);
        #endregion
    }
}
