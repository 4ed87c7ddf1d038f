using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// Native entry points of the oscilloscope runtime. Most come from NCTrtplc.dll, with one from
    /// NCTrt.dll and one from NCTrtch.dll. Methods whose managed name differs from the export set
    /// EntryPoint, and that value must match the DLL export name exactly. Every declaration sets
    /// SetLastError, so Marshal.GetLastWin32Error can be read right after a call.
    /// </summary>
    internal class OscilloscopeDLL
    {
        #region Oscilloscope NCTrtplc

        /// <summary>
        /// Получает количество значений графика
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNumberOfData();

        /// <summary>
        /// Получает количество значений графика на первом канале
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetInitNumberOfData();

        /// <summary>
        /// Получает значение от осциллографа по каналу и индексу
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="index">индекс</param>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetData(int ch, int index, ref double ret);

        /// <summary>
        /// Получает значения осциллографа по каналу и интервалам
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="iStartPixel">левый краёвой пиксель отображаемой области</param>
        /// <param name="iSamplePerPix">сколько значений приходится на один пиксел</param>
        /// <param name="iPixelPerDiv">сколько пикселей в одном делении сетки координат</param>
        /// <param name="iStartIndex">индекс значения соответствующий левому краю отображаемой области</param>
        /// <param name="iEndPosition">индекс значения соответствующий правому краю отображаемой области</param>
        /// <param name="ioNumbOfData">в параметре передаётся ёмкость массива oData[]; также в параметре возвращается реальное количество значений, добавленных в массив oData[]</param>
        /// <param name="oData">массив с данными для отображения, передаётся из пользовательской программы посредством данный</param>
        /// <param name="oLastMin">массив побитовых признаков; если число значащих разрядов одного элемента массива oData[] меньше разрядности элемента самого массива, то старшие разряды по умолчанию заполняются в зависимости от содержимого признака oLastMin[i]:
        /// если oLastMin[i] = 0, то по умолчанию заполнение старших разрядов соответствующего i-го элемента массива oData[] выполняется копированием самого старшего значащего бита в старшие разряды,
        /// если oLastMin[i] = 1, то старшие разряды элемента массива oData[] забиваются единицами,
        /// если oLastMin[i] = 2, то старшие разряды элемента массива oData[] забиваются нулями,
        /// если oLastMin[i] = 3, то старшие разряды элемента массива oData[] не заполняются</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", EntryPoint = "GetMultiData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetData(int ch, int iStartPixel, double iSamplePerPix, int iPixelPerDiv, int iStartIndex, int iEndPosition, ref int ioNumbOfData, [MarshalAs(UnmanagedType.LPArray)] double[] oData, [MarshalAs(UnmanagedType.LPArray)] byte[] oLastMin);

        /// <summary>
        /// Устанавливает  значение в осциллографе по каналу и индексу
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="index">индекс</param>
        /// <param name="set">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool SetData(int ch, int index, double set);

        /// <summary>
        /// Устанавливает значения в осциллографе по каналу и индексу
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="iStartIndex">индекс</param>
        /// <param name="iNumbOfData">количество значений</param>
        /// <param name="iData">значения</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", EntryPoint = "SetMultiData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetData(int ch, int iStartIndex, int iNumbOfData, [MarshalAs(UnmanagedType.LPArray)] double[] iData);

        /// <summary>
        /// Получает максимальное отображаемое занчение по Y
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMax(ref double ret);

        /// <summary>
        /// Получает частоту развертки по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSamplingRate(out double ret);

        /// <summary>
        /// Устанавливает частоту развёртки по оси X
        /// </summary>
        /// <param name="value">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool SetSamplingRate(double value);

        /// <summary>
        /// Получает цену деления по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetBaseSamplingRate(out double ret);

        /// <summary>
        /// Получает число секунд на одном делении по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSecPerDivX(out double ret);


        /// <summary>
        /// Устанавливает число секунд на одном делении по оси X
        /// </summary>
        /// <param name="value">значение</param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSecPerDivX(double value);


        /// <summary>
        /// Получает количество циклов после начала сбора значений графика при включенном режиме TriggerManual
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCounter();

        /// <summary>
        /// Получает параметр, увеличивающийся при каждом обновлении графика. Обнуляется при обновлении значений по оси X и по оси Y
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCountCikl();

        /// <summary>
        /// Получает значение текущего масштаба, равное числу значений, приходящихся на одно деление по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetPixelPerDiv(out double ret);

        /// <summary>
        /// Устанавливает источник сбора данных для осциллографа
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="reg">регистр</param>
        /// <param name="param1">первый обязательный параметр</param>
        /// <param name="param2">второй опциональный параметр</param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSource(int ch, int reg, uint param1, uint param2);

        /// <summary>
        /// Устанавливает запуск осциллографа в работу
        /// </summary>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Start();

        /// <summary>
        /// Устанавливает остановку работы осциллографа
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Stop();


        /// <summary>
        /// Устанавливает включённость канала осциллографа
        /// </summary>
        /// <param name="ch">канал</param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTrig(int ch);

        /// <summary>
        /// Получает включённый канал осциллографа
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTrig();

        /// <summary>
        /// Устанавливает значение триггера осциллографа
        /// </summary>
        /// <param name="level">уровень триггера осциллографа</param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTriggerLevel(double level);

        /// <summary>
        /// Получает количество каналов
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNumberOfChannels();

        /// <summary>
        /// Инициализирует работу классов
        /// </summary>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Init();

        /// <summary>
        /// Устанавливает начальное состояние параметров работы осциллографа
        /// </summary>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ResetParameters();

        /// <summary>
        /// Задает ширину управления графиком, если значение > 0
        /// </summary>
        /// <param name="value"></param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCtrlWidth(int value);

        /// <summary>
        /// Устанавливает включённость триггера по срабатыванию на развертывание (True) или на уменьшение (False)
        /// </summary>
        /// <param name="value"></param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTriggerValueUp(bool value);

        /// <summary>
        /// Обновление значений графика при каждом цикле при включенном значении True
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTriggerManual();

        /// <summary>
        /// Устанавливает включённость обновления значений графика при каждом цикле при включенном значении True
        /// </summary>
        /// <param name="value"></param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTriggerManual(bool value);

        /// <summary>
        /// Вернёт индекс значений графика, подлежащих отображению, в соответствии с выбранным режимом отображения: по левой границе области отображения (в режиме фиксированного масштаба) или по триггерам срабатывания (во всех остальных режимах)
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTrigPosition();

        /// <summary>
        /// Состояние готовности осциллографа к запуску
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetReady();

        /// <summary>
        /// Состояние сброса на начало области отображения
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTrigged();

        /// <summary>
        /// Получает номер переменной осциллографа по её имени
        /// </summary>
        /// <param name="symbName"></param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", EntryPoint = "GetScopeIdRtPlc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetScopeId([MarshalAs(UnmanagedType.LPWStr)] string symbName);

        /// <summary>
        /// Получает количество переменных осциллографа
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", EntryPoint = "GetNumberOfScopeSymbRtPlc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNumberOfScopeSymb();

        /// <summary>
        /// Вернёт имя переменной
        /// </summary>
        /// <param name="id">номер переменной</param>
        /// <param name="pSymb">имя переменной</param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSymbNameRtScope(int id, out IntPtr pSymb);

        /// <summary>
        /// Вернёт значение переменной
        /// </summary>
        /// <param name="id">номер переменной</param>
        /// <param name="param1">первый обязательный параметр</param>
        /// <param name="param2">второй опциональный параметр</param>
        /// <param name="ret">значение</param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetScopeValRtPlc(uint id, uint param1, uint param2, ref double ret);

        /// <summary>
        /// Returns true if ch is enabled.Если указанный канал включен, возвращает true.
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetChUsed(int ch);

        /// <summary>
        /// Возвращает значение в точках на ширину дисплея
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="value"></param>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetDAvg(int ch, ref double value);

        #endregion


        #region Oscilloscope NCTrt
        /// <summary>
        /// Возвращает результат выполнения функции, имя символа первого канала для вывода, имя символа второго канала для вывода, имена символов для обоих каналов вывода, комментарий для обоих каналов вывода
        /// </summary>
        /// <param name="symbname"></param>
        /// <param name="param1name"></param>
        /// <param name="param2name"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetScopeSymb(uint id, ref IntPtr symbname, ref IntPtr param1name, ref IntPtr param2name, ref IntPtr comment);
        #endregion

        #region Oscilloscope NCTrtplc

        /// <summary>
        /// Возвращает глобальновый индекс, в соответствии с которым выполняется отображение правой границы области отображения графика
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true)]
        public static extern int GetEndPos();

        /// <summary>
        /// Возвращает результат выполнения функции и параметры состояния осциллографа
        /// </summary>
        /// <param name="oUsedChs"></param>
        /// <param name="oTriggered"></param>
        /// <param name="oTrigCh"></param>
        /// <param name="oReady"></param>
        /// <param name="oCount"></param>
        /// <param name="oCountCyc"></param>
        /// <param name="oEndPos"></param>
        /// <param name="oTrigPos"></param>
        /// <returns></returns>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTrigAndPos(ref int oUsedChs, 
                                               [MarshalAs(UnmanagedType.U1)] ref bool oTriggered,
                                               ref int oTrigCh,
                                               [MarshalAs(UnmanagedType.U1)] ref bool oReady,
                                               ref int oCount,
                                               ref int oCountCyc, 
                                               ref int oEndPos,
                                               ref int oTrigPos);
        #endregion

        #region Oscilloscope NCTrtch
        /// <summary>
        /// Declared without a CallingConvention, so the platform default applies. This differs from
        /// the Cdecl used on most other imports in this class.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true)]
        public static extern int SetMeasuredValue(int ch, int index, double value);
        #endregion

    }
}
