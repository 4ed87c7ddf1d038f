/*
 * Reinterprets two 32-bit words as the bits of one double. The explicit layout overlaps the
 * signed, unsigned and double fields, so either constructor's values are read back through dVal,
 * while SignedVal and UnsignedVal expose only the word at offset 0. On a little-endian machine the
 * first argument holds the double's low 32 bits and the second holds its sign, exponent and high
 * mantissa bits.
 */
using System;
using System.Runtime.InteropServices;

namespace TelmeDor
{
    /// <summary>
    /// Summary description for FloatConverter.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public class FloatConverter
    {
        [FieldOffset(0)] private Int32 iVal0;
        [FieldOffset(4)] private Int32 iVal1;
        [FieldOffset(0)] private UInt32 uiVal0;
        [FieldOffset(4)] private UInt32 uiVal1;
        [FieldOffset(0)] private Double fdVal;

        public double dVal
        {
            get { return fdVal; }
        }

        public UInt32 UnsignedVal
        {
            get { return uiVal0; }
        }
        public Int32 SignedVal
        {
            get { return iVal0; }
        }
        public FloatConverter(Int32 initVal0, Int32 initVal1)
        {
            iVal0 = initVal0;
            iVal1 = initVal1;
        }

        public FloatConverter(UInt32 initVal0, UInt32 initVal1)
        {
            uiVal0 = initVal0;
            uiVal1 = initVal1;
        }
    }
}
