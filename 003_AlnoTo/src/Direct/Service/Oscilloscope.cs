using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// Класс осциллографа
    /// </summary>
    public class Oscilloscope
    {
        /// <summary>
        /// Получает количество значений графика
        /// </summary>
        /// <returns></returns>
        public static int GetNumberOfData()
        {
            // Every member of this class routes the same way. Config.HMIClientMode is read on each
            // call, so switching the mode at run time sends the very next call to the other
            // backend without any reinitialization here.
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetNumberOfData();
            }
            else
            {
                return OscilloscopeDLL.GetNumberOfData();
            }
        }

        /// <summary>
        /// Получает количество значений графика на первом канале
        /// </summary>
        /// <returns></returns>
        public static int GetInitNumberOfData()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetInitNumberOfData();
            }
            else
            {
                return OscilloscopeDLL.GetInitNumberOfData();
            }
        }

        /// <summary>
        /// Получает значение от осциллографа по каналу и индексу
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="index">индекс</param>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        public static bool GetData(int ch, int index, ref double ret)
        {
            // The result starts as false, but both branches overwrite it, so the return value
            // always comes from the client link or the native call.
            bool rets = false;
            if (Config.HMIClientMode)
            {
                rets = OscilloscopeSerialize.GetData(ch, index, ref ret);
            }
            else
            {
                rets = OscilloscopeDLL.GetData(ch, index, ref ret);
            }
            return rets;
        }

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
        public static int GetData(int ch, int iStartPixel, double iSamplePerPix, int iPixelPerDiv, int iStartIndex, int iEndPosition, ref int ioNumbOfData, ref double[] oData, ref byte[] oLastMin)
        {
            // The two paths pass the arrays differently. The client link takes oData and oLastMin
            // by reference and may replace them. The native call gets the caller's arrays and
            // fills them in place. In both cases ioNumbOfData goes in as the capacity of oData and
            // comes back as the count actually written.
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetMultiData(ch, iStartPixel, iSamplePerPix, iPixelPerDiv, iStartIndex, iEndPosition, ref ioNumbOfData, ref oData, ref oLastMin);
            }
            else
            {
                // oData must already be allocated with at least ioNumbOfData elements before this
                // call, because the native side writes into the array it is given. oLastMin gets
                // one flag per oData element, as the parameter notes describe.
                return OscilloscopeDLL.GetData(ch, iStartPixel, iSamplePerPix, iPixelPerDiv, iStartIndex, iEndPosition, ref ioNumbOfData, oData, oLastMin);
            }
        }

        /// <summary>
        /// Устанавливает  значение в осциллографе по каналу и индексу
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="index">индекс</param>
        /// <param name="set">значение</param>
        /// <returns></returns>
        public static bool SetData(int ch, int index, double set)
        {
            bool rets = false;
            if (Config.HMIClientMode)
            {
                rets = OscilloscopeSerialize.SetData(ch, index, set);
            }
            else
            {
                rets = OscilloscopeDLL.SetData(ch, index, set);
            }
            return rets;
        }

        /// <summary>
        /// Устанавливает значения в осциллографе по каналу и индексу
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="iStartIndex">индекс</param>
        /// <param name="iNumbOfData">количество значений</param>
        /// <param name="iData">значения</param>
        /// <returns></returns>
        public static int SetData(int ch, int iStartIndex, int iNumbOfData, double[] iData)
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.SetMultiData(ch, iStartIndex, iNumbOfData, iData);
            }
            else
            {
                // Goes to the native SetMultiData entry point. iNumbOfData should not exceed the
                // length of iData, because the native side reads that many values from the array.
                return OscilloscopeDLL.SetData(ch, iStartIndex, iNumbOfData, iData); ;
            }
        }

        /// <summary>
        /// Получает максимальное отображаемое занчение по Y
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        public static int GetMax(ref double ret)
        {
            // Holds the backend's int status. The Y maximum itself comes back through ret.
            int rets = 0;
            if (Config.HMIClientMode)
            {
                rets =  OscilloscopeSerialize.GetMax(ref ret);
            }
            else
            {
                rets = OscilloscopeDLL.GetMax(ref ret);
            }
            return rets;
        }

        /// <summary>
        /// Получает частоту развертки по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        public static void GetSamplingRate(out double ret)
        {
            // The out value is set to 0 first because C# requires it to be assigned before it is
            // passed on. The backend call then overwrites it.
            ret = 0;
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetSamplingRate(out ret);
            }
            else
            {
                OscilloscopeDLL.GetSamplingRate(out ret);
            }
        }

        /// <summary>
        /// Устанавливает частоту развёртки по оси X
        /// </summary>
        /// <param name="value">значение</param>
        /// <returns></returns>
        public static bool SetSamplingRate(double value)
        {
            bool rets = false;
            if (Config.HMIClientMode)
            {
                rets = OscilloscopeSerialize.SetSamplingRate(value);
            }
            else
            {
                rets = OscilloscopeDLL.SetSamplingRate(value);
            }
            return rets;
        }

        /// <summary>
        /// Получает цену деления по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        public static void GetBaseSamplingRate(out double ret)
        {
            // Set to 0 first for the same reason as in GetSamplingRate. The value the caller sees
            // is whatever the backend writes.
            ret = 0;
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetBaseSamplingRate(out ret);
            }
            else
            {
                OscilloscopeDLL.GetBaseSamplingRate(out ret);
            }
        }

        /// <summary>
        /// Получает число секунд на одном делении по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        /// <returns></returns>
        public static void GetSecPerDivX(out double ret)
        {
            // Zeroed first so the out parameter is definitely assigned. The backend then writes
            // the seconds per division.
            ret = 0;
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetSecPerDivX(out ret);
            }
            else
            {
                OscilloscopeDLL.GetSecPerDivX(out ret);
            }
        }

        /// <summary>
        /// Устанавливает число секунд на одном делении по оси X
        /// </summary>
        /// <param name="value">значение</param>
        /// <returns></returns>
        public static void SetSecPerDivX(double value)
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetSecPerDivX(value);
            }
            else
            {
                OscilloscopeDLL.SetSecPerDivX(value);
            }
        }

        /// <summary>
        /// Получает количество циклов после начала сбора значений графика при включенном режиме TriggerManual
        /// </summary>
        /// <returns></returns>
        public static int GetCounter()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetCounter();
            }
            else
            {
                return OscilloscopeDLL.GetCounter();
            }

        }

        /// <summary>
        /// Получает параметр, увеличивающийся при каждом обновлении графика. Обнуляется при обновлении значений по оси X и по оси Y
        /// </summary>
        /// <returns></returns>
        public static int GetCountCikl()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetCountCikl();
            }
            else
            {
                return OscilloscopeDLL.GetCountCikl();
            }
        }

        /// <summary>
        /// Получает значение текущего масштаба, равное числу значений, приходящихся на одно деление по оси X
        /// </summary>
        /// <param name="ret">значение</param>
        public static void GetPixelPerDiv(out double ret)
        {
            // Zeroed first so the out parameter is definitely assigned. The backend then writes
            // the current scale.
            ret = 0;
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetPixelPerDiv(out ret);
            }
            else
            {
                OscilloscopeDLL.GetPixelPerDiv(out ret);
            }
        }

        /// <summary>
        /// Устанавливает источник сбора данных для осциллографа
        /// </summary>
        /// <param name="ch">канал</param>
        /// <param name="reg">регистр</param>
        /// <param name="param1">первый обязательный параметр</param>
        /// <param name="param2">второй опциональный параметр</param>
        public static void SetSource(int ch, int reg, uint param1, uint param2)
        {
            // param2 is passed through even when it is not needed, so callers still have to supply
            // a value.
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetSource(ch, reg, param1, param2);
            }
            else
            {
                OscilloscopeDLL.SetSource(ch, reg, param1, param2);
            }
        }

        /// <summary>
        /// Устанавливает запуск осциллографа в работу
        /// </summary>
        public static void Start()
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.Start();
            }
            else
            {
                OscilloscopeDLL.Start();
            }
        }

        /// <summary>
        /// Устанавливает остановку работы осциллографа
        /// </summary>
        /// <returns></returns>
        public static void Stop()
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.Stop();
            }
            else
            {
                OscilloscopeDLL.Stop();
            }
        }

        /// <summary>
        /// Устанавливает включённость канала осциллографа
        /// </summary>
        /// <param name="ch">канал</param>
        public static void SetTrig(int ch)
        {
            // Takes a channel number, and GetTrig returns the channel set here.
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetTrig(ch);
            }
            else
            {
                OscilloscopeDLL.SetTrig(ch);
            }
        }

        /// <summary>
        /// Получает включённый канал осциллографа
        /// </summary>
        /// <returns></returns>
        public static int GetTrig()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetTrig();
            }
            else
            {
                return OscilloscopeDLL.GetTrig();
            }
        }

        /// <summary>
        /// Устанавливает значение триггера осциллографа
        /// </summary>
        /// <param name="level">уровень триггера осциллографа</param>
        public static void SetTriggerLevel(double level)
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetTriggerLevel(level);
            }
            else
            {
                OscilloscopeDLL.SetTriggerLevel(level);
            }
        }

        /// <summary>
        /// Получает количество каналов
        /// </summary>
        /// <returns></returns>
        public static int GetNumberOfChannels()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetNumberOfChannels();
            }
            else
            {
                return OscilloscopeDLL.GetNumberOfChannels();
            }
        }

        /// <summary>
        /// Инициализирует работу классов
        /// </summary>
        public static void Init()
        {
            // Starts the chosen backend. The mode in effect at the time decides which backend is
            // initialized.
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.Init();
            }
            else
            {
                OscilloscopeDLL.Init();
            }
        }

        /// <summary>
        /// Устанавливает начальное состояние параметров работы осциллографа
        /// </summary>
        public static void ResetParameters()
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.ResetParameters();
            }
            else
            {
                OscilloscopeDLL.ResetParameters();
            }
        }

        /// <summary>
        /// Задает ширину управления графиком, если значение > 0
        /// </summary>
        /// <param name="value"></param>
        public static void SetCtrlWidth(int value)
        {
            // The meaning of a value of zero or below is left to the backend. This wrapper passes
            // any int through unchanged.
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetCtrlWidth(value);
            }
            else
            {
                OscilloscopeDLL.SetCtrlWidth(value);
            }
        }

        /// <summary>
        /// Устанавливает включённость триггера по срабатыванию на развертывание (True) или на уменьшение (False)
        /// </summary>
        /// <param name="value"></param>
        public static void SetTriggerValueUp(bool value)
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetTriggerValueUp(value);
            }
            else
            {
                OscilloscopeDLL.SetTriggerValueUp(value);
            }
        }

        /// <summary>
        /// Обновление значений графика при каждом цикле при включенном значении True
        /// </summary>
        /// <returns></returns>
        public static bool GetTriggerManual()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetTriggerManual();
            }
            else
            {
                return OscilloscopeDLL.GetTriggerManual();
            }
        }

        /// <summary>
        /// Устанавливает включённость обновления значений графика при каждом цикле при включенном значении True
        /// </summary>
        /// <param name="value"></param>
        public static void SetTriggerManual(bool value)
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.SetTriggerManual(value);
            }
            else
            {
                OscilloscopeDLL.SetTriggerManual(value);
            }
        }

        /// <summary>
        /// Вернёт индекс значений графика, подлежащих отображению, в соответствии с выбранным режимом отображения: по левой границе области отображения (в режиме фиксированного масштаба) или по триггерам срабатывания (во всех остальных режимах)
        /// </summary>
        /// <returns></returns>
        public static int GetTrigPosition()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetTrigPosition();
            }
            else
            {
                return OscilloscopeDLL.GetTrigPosition();
            }
        }

        /// <summary>
        /// Состояние готовности осциллографа к запуску
        /// </summary>
        /// <returns></returns>
        public static bool GetReady()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetReady();
            }
            else
            {
                return OscilloscopeDLL.GetReady();
            }

        }

        /// <summary>
        /// Состояние сброса на начало области отображения
        /// </summary>
        /// <returns></returns>
        public static bool GetTrigged()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetTrigged();
            }
            else
            {
                return OscilloscopeDLL.GetTrigged();
            }
        }

        /// <summary>
        /// Получает номер переменной осциллографа по её имени
        /// </summary>
        /// <param name="symbName"></param>
        /// <returns></returns>
        public static int GetScopeId(string symbName)
        {
            // The name is passed as it is. On the native path it is marshalled as a wide string.
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetScopeId(symbName);
            }
            else
            {
                return OscilloscopeDLL.GetScopeId(symbName);
            }
        }

        /// <summary>
        /// Получает количество переменных осциллографа
        /// </summary>
        /// <returns></returns>
        public static int GetNumberOfScopeSymb()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetNumberOfScopeSymb();
            }
            else
            {
                return OscilloscopeDLL.GetNumberOfScopeSymb();
            }
        }

        /// <summary>
        /// Вернёт имя переменной
        /// </summary>
        /// <param name="id">номер переменной</param>
        /// <param name="Symb">имя переменной</param>
        public static void GetSymbNameRtScope(int id, out string Symb)
        {
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetSymbNameRtScope(id, out Symb);
            }
            else
            {
                // The native call returns a pointer to a UTF-16 string instead of filling a
                // buffer, so the text is read with PtrToStringUni.
                IntPtr pSymb = IntPtr.Zero;
                OscilloscopeDLL.GetSymbNameRtScope(id, out pSymb);
                // A zero pointer becomes an empty string, so on this path Symb is never null. The
                // client path sets Symb through its own call.
                if (pSymb != IntPtr.Zero)
                {
                    // Copies the characters into a managed string. The pointer itself is not
                    // released here.
                    Symb = Marshal.PtrToStringUni(pSymb);
                }
                else
                {
                    Symb = "";
                }
            }
        }

        /// <summary>
        /// Вернёт значение переменной
        /// </summary>
        /// <param name="id">номер переменной</param>
        /// <param name="param1">первый обязательный параметр</param>
        /// <param name="param2">второй опциональный параметр</param>
        /// <param name="ret">значение</param>
        public static void GetScopeValRtPlc(uint id, uint param1, uint param2, ref double ret)
        {
            // ret is a reference parameter, so if the backend does not write it, the caller's
            // previous value remains.
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetScopeValRtPlc(id, param1, param2, ref ret);
            }
            else
            {
                OscilloscopeDLL.GetScopeValRtPlc(id, param1, param2, ref ret);
            }
        }

        /// <summary>
        /// Возвращает глобальновый индекс, в соответствии с которым выполняется отображение правой границы области отображения графика
        /// </summary>
        /// <returns></returns>
        public static int GetEndPos()
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetEndPos();
            }
            else
            {
                return OscilloscopeDLL.GetEndPos();
            }
        }

        /// <summary>
        /// Returns true if ch is enabled.Если указанный канал включен, возвращает true.
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool GetChUsed(int ch)
        {
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetChUsed(ch);
            }
            else
            {
                return OscilloscopeDLL.GetChUsed(ch);
            }
        }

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
        public static int GetTrigAndPos(ref int oUsedChs, ref bool oTriggered, ref int oTrigCh, ref bool oReady, ref int oCount, ref int oCountCyc, ref int oEndPos, ref int oTrigPos)
        {
            // Reads the used channels, trigger state, trigger channel, ready flag, counters and
            // end and trigger positions in one call. Every reference argument must be a variable
            // the backend can overwrite. The return value is the backend's status.
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetTrigAndPos(ref oUsedChs, ref oTriggered, ref oTrigCh, ref oReady, ref oCount, ref oCountCyc, ref oEndPos, ref oTrigPos);
            }
            else
            {
                return OscilloscopeDLL.GetTrigAndPos(ref oUsedChs, ref oTriggered, ref oTrigCh, ref oReady, ref oCount, ref oCountCyc, ref oEndPos, ref oTrigPos);
            }
        }

        /// <summary>
        /// Возвращает значение в точках на ширину дисплея
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="value"></param>
        public static void GetDAvg(int ch, ref double value)
        {
            // value is a reference parameter, so if the backend leaves it untouched, the caller's
            // previous value remains.
            if (Config.HMIClientMode)
            {
                OscilloscopeSerialize.GetDAvg(ch, ref value);
            }
            else
            {
                OscilloscopeDLL.GetDAvg(ch, ref value);
            }
        }

        /// <summary>
        /// Возвращает результат выполнения функции, имя символа первого канала для вывода, имя символа второго канала для вывода, имена символов для обоих каналов вывода, комментарий для обоих каналов вывода
        /// </summary>
        /// <param name="symbname"></param>
        /// <param name="param1name"></param>
        /// <param name="param2name"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public static byte GetScopeSymb(uint id, ref string symbname, ref string param1name, ref string param2name, ref string comment)
        {
            // Returns the native status byte unchanged. The four strings are reference parameters,
            // not out parameters. The caller must pass them in initialized, and any one whose
            // native pointer comes back zero keeps the caller's value rather than being cleared.
            if (Config.HMIClientMode)
            {
                return OscilloscopeSerialize.GetScopeSymb(id, ref symbname, ref param1name, ref param2name, ref comment);
            }
            else
            {
                // All four pointers start at zero so that a field the native call leaves unset is
                // seen as absent and skipped below.
                IntPtr pname = IntPtr.Zero;
                IntPtr pparam1name = IntPtr.Zero;
                IntPtr pparam2name = IntPtr.Zero;
                IntPtr pcomment = IntPtr.Zero;


                // The native side only hands back pointers to wide strings. The text is copied
                // into managed strings right after the call, and this code never frees the
                // pointers.
                byte ret = OscilloscopeDLL.GetScopeSymb(id, ref pname, ref pparam1name, ref pparam2name, ref pcomment);

                // Each pointer is checked on its own, so one missing name does not stop the others
                // from being read.
                if (pname != IntPtr.Zero)
                {
                    symbname = Marshal.PtrToStringUni(pname);
                }
                if (pparam1name != IntPtr.Zero)
                {
                    param1name = Marshal.PtrToStringUni(pparam1name);
                }
                if (pparam2name != IntPtr.Zero)
                {
                    param2name = Marshal.PtrToStringUni(pparam2name);
                }
                if (pcomment != IntPtr.Zero)
                {
                    comment = Marshal.PtrToStringUni(pcomment);
                }

                return ret;
            }
        }

        /// <summary>
        /// Writes a measured value into one of four slots of channel ch. Only index 0 to 3 reaches
        /// the runtime; any other index makes no call and returns false. The result is true only
        /// when the underlying call returns a nonzero int, so a zero status reads as failure.
        /// </summary>
        public static bool SetmeasuredForScope(int ch, int index, double value)
        {
            int ret = 0;
            // The bounds check keeps out-of-range slots away from the native and remote calls. For
            // example, index 4 or -1 falls through with ret still 0, and the method returns false.
            if (index >=0 && index < 4)
            {
                // Each case passes a literal slot number equal to the case label. To add a slot,
                // widen the range check above and add a matching case. Otherwise the new index
                // passes the check but hits no case, and the method returns false.
                switch (index)
                {
                    case 0:
                        if (Config.HMIClientMode)
                        {
                            ret = OscilloscopeSerialize.SetMeasuredValue(ch, 0, value);
                        }
                        else
                        {
                            ret = OscilloscopeDLL.SetMeasuredValue(ch, 0, value);
                        }
                        break;
                    case 1:
                        if (Config.HMIClientMode)
                        {
                            ret = OscilloscopeSerialize.SetMeasuredValue(ch, 1, value);
                        }
                        else
                        {
                            ret = OscilloscopeDLL.SetMeasuredValue(ch, 1, value);
                        }
                        break;
                    case 2:
                        if (Config.HMIClientMode)
                        {
                            ret = OscilloscopeSerialize.SetMeasuredValue(ch, 2, value);
                        }
                        else
                        {
                            ret = OscilloscopeDLL.SetMeasuredValue(ch, 2, value);
                        }
                        break;
                    case 3:
                        if (Config.HMIClientMode)
                        {
                            ret = OscilloscopeSerialize.SetMeasuredValue(ch, 3, value);
                        }
                        else
                        {
                            ret = OscilloscopeDLL.SetMeasuredValue(ch, 3, value);
                        }
                        break;
                }
            }

            // Maps the int status to bool: 0 gives false, and any other value, negative included,
            // gives true.
            return ((ret == 0)? false: true);
        }
    }
}
