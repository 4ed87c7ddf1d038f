using System;

namespace TelmeDor
{
    /// <summary>AlnoTo.Direct.Math (IntBits, UInt64Bits) under the name the HMI uses, with its number helpers.</summary>
    public class CMath : AlnoTo.Direct.Math
    {
        /// <summary>The text as a hexadecimal number ("1F" gives 31).</summary>
        public static long HexToInt(string hex)
        {
            return Convert.ToInt64(hex.Trim(), 16);
        }

        /// <summary>True for an even number.</summary>
        public static bool CheckEvenOrOdd(int number)
        {
            return (number % 2) == 0;
        }
    }
}
