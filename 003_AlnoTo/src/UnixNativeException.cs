/*
 * Exception carrying a Unix error code and a location string, both set by the constructor and
 * exposed read-only.
 */
using System;

namespace AlnoTo
{
    public class UnixNativeException : Exception
    {
        private int fUnixErrCode = 0;
        private string fExceptionLocation = "";

        public UnixNativeException(int iCode, string iLocation)
        {
            fUnixErrCode = iCode;
            fExceptionLocation = iLocation;
        }

        public int UnixErrCode
        {
            get {  return fUnixErrCode; }
        }
        public string ExceptionLocation
        {
            get { return fExceptionLocation; }
        }
    }
}
