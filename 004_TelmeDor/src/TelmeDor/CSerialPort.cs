/*
 * Creates one shared serial port the first time it is needed and writes text to it, opening the
 * port on demand. Each public method first calls SerialPortInit, which builds the port only while
 * the shared field is null and only if the machine lists at least one port name. It tries a fixed
 * name first and, if opening fails, one name from the list, leaving the field null when that also
 * fails. While the field is null, writes, opens and closes do nothing, and the next call tries
 * initialization again.
 */
using System.IO.Ports;


namespace TelmeDor
{
    public static class CSerialPort
    {

        /// <summary>
        /// Null until initialization succeeds, and reset to null after both open attempts fail.
        /// </summary>
        private static System.IO.Ports.SerialPort serialPort;
        //-----------------
        /// <summary>
        /// Write on serial port 
        /// </summary>
        public static void WriteToSerialPort(string Text)
        {
            SerialPortInit();
            if (serialPort != null)
            {
                // A port closed by SerialPortClose keeps its instance in the field, so the next
                // write reopens it here; exceptions from Open or Write are not caught and reach
                // the caller.
                if (!serialPort.IsOpen)
                    serialPort.Open();
                serialPort.Write(Text);
            }
        }
        //-----------------
        /// <summary>
        /// Write a line on serial port 
        /// </summary>
        public static void WriteLineToSerialPort(string TextLine)
        {
            SerialPortInit();
            if (serialPort != null)
            {
                if (!serialPort.IsOpen)
                    serialPort.Open();
                serialPort.WriteLine(TextLine);
            }
        }
        //-------------
        /// <summary>
        /// Close serial port
        /// </summary>
        public static void SerialPortClose()
        {
            SerialPortInit();
            if (serialPort != null && serialPort.IsOpen)
                serialPort.Close();
        }
        /// <summary>
        /// Open serial port
        /// </summary>
        public static void SerialPortOpen()
        {
            SerialPortInit();
            if (serialPort != null && !serialPort.IsOpen)
                serialPort.Open();
        }
        /// <summary>
        /// User for serialPort initialization
        /// </summary>
        private static void SerialPortInit()
        {
            if (serialPort == null)
            {
                string[] pnames = SerialPort.GetPortNames();
                // With no listed names nothing is created, so the field stays null and the next
                // public call scans again.
                if (pnames.Length > 0) // ci sono porte seriali
                {
                    serialPort = new SerialPort();
                    // Settings are 38400 baud, 8 data bits, even parity, two stop bits and no
                    // handshake, kept for the fallback attempt as well.
                    serialPort.PortName = "COM0";
                    serialPort.BaudRate = 38400;
                    serialPort.Handshake = Handshake.None;
                    serialPort.Parity = Parity.Even;
                    serialPort.StopBits = StopBits.Two;
                    serialPort.DataBits = 8;
                    serialPort.ReadBufferSize = 8192;
                    try
                    {
                        serialPort.Open();
                    }
                    catch
                    {
                        // With two or more ports, retries once with the second-to-last listed
                        // name; with one, retries once with that name.
                        if (pnames.Length > 0)
                            try
                            {
                                serialPort.PortName = pnames[pnames.Length > 1 ? pnames.Length - 2 : 0];
                                serialPort.Open();
                            }
                            catch
                            {
                                // Dropping the instance makes the next public call build a new
                                // port and try both names again.
                                serialPort = null;
                            }
                        else
                            serialPort = null;
                    }
                }
            }
        }


    }
}
