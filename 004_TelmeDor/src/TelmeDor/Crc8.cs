/*
 * Computes an MSB-first 8-bit CRC with initial value zero, using a table the static constructor
 * builds once before first use.
 */
namespace TelmeDor
{
  public static class Crc8
  {
    private const byte poly = 0xE5;
    private static byte[] table;

    public static byte ComputeChecksum(params byte[] bytes)
    {
      byte crc = 0;
      // Null or empty input returns 0; the single byte 0x01 yields table[1], which is 0xE5.
      if (bytes != null && bytes.Length > 0)
      {
        foreach (byte b in bytes)
        {
          crc = table[crc ^ b];
        }
      }
      return crc;
    }

    static Crc8()
    {
      table = new byte[256];
      for (int i = 0; i < 256; ++i)
      {
        int temp = i;
        for (int j = 0; j < 8; ++j)
        {
          if ((temp & 0x80) != 0)
          {
            temp = (temp << 1) ^ poly;
          }
          else
          {
            temp <<= 1;
          }
        }
        table[i] = (byte)temp;
      }
    }
  }
}
