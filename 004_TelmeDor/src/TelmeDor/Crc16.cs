/*
 * Computes a table-driven, bit-reflected 16-bit CRC with initial value zero and no final XOR: the
 * constructor fills a 256-entry table per instance, and ComputeChecksum folds each input byte
 * through it.
 */
using System;
using System.Text;

namespace TelmeDor
{
    public class Crc16
    {
        const ushort polynomial = 0x58A6;
        ushort[] table = new ushort[256];

        public ushort ComputeChecksum(byte[] bytes)
        {
            ushort crc = 0;
            for (int i = 0; i < bytes.Length; ++i)
            {
                // The input byte XORed into crc's low byte picks the table entry, then crc shifts
                // right 8; empty input returns 0.
                byte index = (byte)(crc ^ bytes[i]);
                crc = (ushort)((crc >> 8) ^ table[index]);
            }
            return crc;
        }

        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            ushort crc = ComputeChecksum(bytes);
            return BitConverter.GetBytes(crc);
        }

        public Crc16()
        {
            ushort value;
            ushort temp;
            for (ushort i = 0; i < table.Length; ++i)
            {
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    // Bits are processed LSB first, so the polynomial acts in reflected form.
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort)((value >> 1) ^ polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                table[i] = value;
            }
        }
    }
}
