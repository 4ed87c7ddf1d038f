/*
 * Provides bit-indexed views of a 32-bit signed and a 64-bit unsigned integer, where the indexer
 * tests, sets or clears one bit through a single-bit mask. For example, value 5 reads true at
 * index 2, and setting index 1 gives 7.
 */
using System;

namespace AlnoTo.Direct
{
    public class Math
    {

        public struct IntBits
        {
            public int IntNumber;
            public IntBits(Int32 initialValue)
            {
                IntNumber = initialValue;
            }

            /// <summary>
            /// C# masks an int shift count to five bits, so index 33 acts as index 1, and index 31
            /// addresses the sign bit.
            /// </summary>
            public bool this[int index]
            {
                get
                {
                    return (IntNumber & (1 << index)) != 0;
                }
                set
                {
                    if (value) { IntNumber |= (1 << index); }
                    else { IntNumber &= ~(1 << index); }
                }
            }
        }

        public struct UInt64Bits
        {
            public UInt64 UInt64Number;
            public UInt64Bits(UInt64 initialValue)
            {
                UInt64Number = initialValue;
            }

            /// <summary>
            /// For ulong the shift count keeps six bits, so index 64 acts as index 0.
            /// </summary>
            public bool this[int index]
            {
                get
                {
                    return (UInt64Number & (1UL << index)) != 0;
                }
                set
                {
                    if (value) { UInt64Number |= (1UL << index); }
                    else { UInt64Number &= ~(1UL << index); }
                }
            }
        }

    }
}
