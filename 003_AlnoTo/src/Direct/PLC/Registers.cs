using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PLC
{
    public class Registers
    {

        /// <summary>
        /// Gets current IO byte map
        /// </summary>
        /// <param name="mem">byte map</param>
        /// <param name="size">byte map lenght (9bytes =>size=9 )</param>
        /// <remarks>bit↑ 7 6 5 4 3 2 1 0 ↓bit<br />
        /// BYTE0 X X X X 1 1 2 2 <br />
        /// BYTE1 1 1 1 1 1 1 1 1 <br />
        /// BYTE2 1 2 3 4 5 6 7 8 <br />
        /// BYTE3 1 2 3 4 5 6 7 8 <br />
        /// BYTE4 1 2 3 4 5 6 7 8 <br />
        /// BYTE5 1 2 3 4 5 6 7 8 <br />
        /// BYTE6 1 2 3 4 5 6 7 8 <br />
        /// BYTE7 1 2 3 4 5 6 7 8 <br />
        /// BYTE8 1 2 3 4 5 X X X </remarks>
        public static void GetIoPorts(ref int[] mem, int size)
        {
            // In client mode the array is passed by ref, so the remote path may replace it; the
            // local path writes into the caller's existing array.
            if (Config.HMIClientMode)
            {
                RegistersSerialize.GetIoPorts(ref mem, size);
                return;
            }
            // mem must hold at least size elements, because the native side writes size entries
            // into it.
            RegistersDLL.GetIoPorts(mem, size);
        }

        /// <summary>
        /// Write bit to PLC registers Fxxx460..463, xxx= 0..127, iAddr= 29440..29663
        /// </summary>
        /// <param name="addr">This variable specifies the PLC register number 
        /// (29440..29663)</param>
        /// <param name="mask">This variable specifies the set of bits to write </param>
        /// <param name="value">This variable specifies the value for the bit mask to write;<br />
        /// =0 bit isn't seted;<br />
        /// (Value! =0) bit is seted.</param>
        /// <returns>=1 - Write OK; =-2 - PLC Error; =-1 - NC Time Out; => 0 - function error</returns>
        /// <remarks>for example:PlcSetBit(29468, 2, 2)</remarks>
        public static int PlcSetBit(Int32 addr, Int32 mask, Int32 value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcSetBit(addr, mask, value);
            }
            return RegistersDLL.PlcSetBit(addr, mask, value);
        }

        /// <summary>
        /// Writes a long value(32 bit direct access) to PLC
        /// </summary>
        /// <param name="iStartAddr">This variable specifies the PLC register number
        /// (29440..29663)</param>
        /// <param name="value">This variable specifies the value to write</param>
        /// <returns>=1 - Write OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out; <br />
        /// => 0 - function error</returns>
        public static int PlcSetReg(Int32 iStartAddr, Int32 value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcSetReg(iStartAddr, value);
            }
            return RegistersDLL.PlcSetReg(iStartAddr, value);
        }

        /// <summary>
        /// Writes an array of long values(32 bit direct access) to PLC
        /// </summary>
        /// <param name="iStartAdd">This variable specifies the start PLC register number
        /// (29440..29663)</param>
        /// <param name="iValue">This variable specifies the array values to write</param>
        /// <returns>=1 - Write OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out;<br />
        /// => 0 - function error</returns>
        public static int PlcSetReg(Int32 iStartAdd, Int32[] iValue)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcSetReg(iStartAdd, iValue);
            }
            // The array overloads send iValue.Length as the count, so a null array throws before
            // any call is made, and an empty array sends a count of 0.
            return RegistersDLL.PlcSetRegArr(iStartAdd, ref iValue, iValue.Length);
        }

        /// <summary>
        /// Maing memory write operations
        /// </summary>
        /// <returns>=1 - Write OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out;<br />
        /// => 0 - function error</returns>
        public static int PlcSetDouble(Int32 iStartAddr, Double value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcSetDouble(iStartAddr, value);
            }
            return RegistersDLL.PlcSetDouble(iStartAddr, value);
        }

        /// <returns>=1 - Write OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out;<br />
        /// =-9 - Address equal 0;<br />
        /// => 0 - function error</returns>
        public static int PlcSetDouble(Int32 iStartAddr, Double[] value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcSetDouble(iStartAddr, value);
            }
            return RegistersDLL.PlcSetDoubleArr(iStartAddr, ref value, value.Length);
        }

        /// <summary>
        /// Get PLC memory
        /// </summary>
        /// <returns>=1 - Read OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out;<br />
        /// => 0 - function error</returns>
        public static int PlcGetReg(Int32 iStartAddr, ref Int32 value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcGetReg(iStartAddr, ref value);
            }
            // The native read functions take the output first and the address second, the reverse
            // of this method's parameters.
            return RegistersDLL.PlcGetReg(ref value, iStartAddr);

        }

        /// <returns>=1 - Read OK;<br />
        /// =-2 - PLC Error;<br />
        /// ==-1 - NC Time Out;<br />
        /// => 0 - function error</returns>
        public static int PlcGetReg(Int32 iStartAddr, ref Int32[] value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcGetReg(iStartAddr, ref value);
            }
            return RegistersDLL.PlcGetRegArr(ref value, iStartAddr, value.Length);
        }

        /// <returns>=1 - Read OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out;<br />
        /// => 0 - function error</returns>
        public static int PlcGetDouble(Int32 iStartAddr, ref Double value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcGetDouble(iStartAddr, ref value);
            }
            return RegistersDLL.PlcGetDouble(ref value, iStartAddr);
        }

        /// <returns>=1 - Read OK;<br />
        /// =-2 - PLC Error;<br />
        /// =-1 - NC Time Out;<br />
        /// => 0 - function error</returns>
        public static int PlcGetDouble(Int32 iStartAddr, ref Double[] value)
        {
            if (Config.HMIClientMode)
            {
                return RegistersSerialize.PlcGetDouble(iStartAddr, ref value);
            }
            // Values are written into the caller's array in place, and its current length decides
            // how many are read.
            return RegistersDLL.PlcGetDoubleArr(ref value, iStartAddr, value.Length);

        }


    }
}
