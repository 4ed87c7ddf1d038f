using System;

namespace AlnoTo
{
    /// <summary>
    /// Common shape of the transfer handlers CommInterface holds for each channel (Windows shared
    /// memory, INtime mailboxes, Linux shared events): open, close, the request/reply transfers
    /// and the timing statistics.
    /// </summary>
    internal abstract class TransferHandlerBase : IDisposable
    {
        public abstract void Dispose();

        public abstract bool Init(IntPtr iINtimeRtProcess);

        public abstract void Close();

        /// <summary>
        /// Raw transfer of one request and one reply; a transport that has no raw path answers
        /// false.
        /// </summary>
        public virtual bool TransferData(IntPtr iStructData, IntPtr oStructData, int iStructSize, int oStructSize)
        {
            return false;
        }

        public abstract bool TransferData<T>(ref T[] MultiData);

        public abstract bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout) where Ti : struct where To : struct;

        public abstract double TimMin { get; set; }

        public abstract double TimMax { get; set; }

        public abstract double TimAvg { get; set; }

        public abstract bool MeasureEnabled { get; set; }

        public abstract bool Connected { get; }
    }
}
