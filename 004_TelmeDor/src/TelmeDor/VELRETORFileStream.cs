/*
 * Extends FileStream to keep two running CRC-32 checksums and byte counts, one over bytes read and
 * one over bytes written, updated as data passes through the overridden read and write methods.
 * Every constructor builds the lookup table and resets both registers to 0xFFFFFFFF. CRCforRead
 * and CRCforWrite return the complement of the register, which is the standard CRC-32 with the
 * reflected polynomial 0xEDB88320. For the ASCII bytes "123456789" the result is 0xCBF43926.
 */
using System;
using System.IO;

namespace TelmeDor
{
	public class VELRETORFileStream : FileStream
	{
		public VELRETORFileStream(string filename,FileMode mode):
			base(filename,mode)
		{
			CreateCRCTable();
			fCRCforRead=0xFFFFFFFF;
			fCRCforWrite=0xFFFFFFFF;
		}

		public VELRETORFileStream(string filename,FileMode mode, FileAccess access):
			base(filename,mode,access)
		{
			CreateCRCTable();
			fCRCforRead=0xFFFFFFFF;
			fCRCforWrite=0xFFFFFFFF;
		}

		public VELRETORFileStream(string filename,FileMode mode, FileAccess access, FileShare share):
			base(filename,mode,access,share)
		{
			CreateCRCTable();
			fCRCforRead=0xFFFFFFFF;
			fCRCforWrite=0xFFFFFFFF;
		}

		public VELRETORFileStream(string filename,FileMode mode, FileAccess access, FileShare share, int BufferSize)	:
			base(filename,mode,access,share,BufferSize)
		{
			CreateCRCTable();
			fCRCforRead=0xFFFFFFFF;
			fCRCforWrite=0xFFFFFFFF;
		}

		private long[] pTable = new long[256];
		private long Poly=0xedb88320;

        /// <summary>
        /// The registers are long but only ever hold 32-bit values: each update keeps bits above 31
        /// clear, and the properties truncate the complement back to uint.
        /// </summary>
        private long fCRCforRead = 0xFFFFFFFF;
        private long fCRCforWrite = 0xFFFFFFFF;

		/// <summary>
		/// Entry i is i shifted right eight times, XORing in Poly whenever the bit shifted out was
		/// 1; entry 0 is 0 and entry 1 is 0x77073096.
		/// </summary>
		private void CreateCRCTable()
		{
			long temp=0;
			for(int i=0; i<= 0xFF;i++)
			{
				temp = i;
				for(int j=8;j>0;j--)
				{
					if((temp & 1)==1)
					{
						temp=(temp>>1)^Poly;
					}
					else 
					{
						temp>>=1;
					}
				}
				pTable[i] = temp;
			}
		}
		public override int ReadByte()
		{
			int ret =  base.ReadByte();
			if (ret >= 0)
			{
				// One table-driven step: the data byte XORed with the register's low byte selects
				// an entry, and that entry is XORed into the register shifted right by one byte.
				// End of stream (-1) leaves the register and the count unchanged.
				fCRCforRead = ((fCRCforRead & 0xFFFFFF00)>>8 & 0x00FFFFFF) ^ pTable[(byte)ret ^ (fCRCforRead & 0xFF)];
				read_bytes++;
			}
			return ret;
		}
		public override int Read(byte[] array, int offset, int count)
		{
			// Only the ret bytes actually delivered, starting at offset, are folded, so a short
			// read, or 0 at end of stream, keeps the checksum in step with the data returned.
			int ret = base.Read(array,offset,count);
            for (int i = 0; i < ret; i++)
			{
                fCRCforRead = ((fCRCforRead & 0xFFFFFF00) >> 8 & 0x00FFFFFF) ^ pTable[(byte)array[offset + i] ^ (fCRCforRead & 0xFF)];
                read_bytes++;
			}
			return ret;
		}
		public override System.IAsyncResult BeginRead(byte[ ] buffer, int offset, int count, System.AsyncCallback callback, Object state)
		{
			// The bytes are folded in EndRead once they have arrived; a stream opened without the
			// async flag reads through the overridden Read, which already folds them.
			pendingReadBuffer = buffer;
			pendingReadOffset = offset;
			return base.BeginRead(buffer,offset,count,callback,state);
		}
		public override int EndRead(System.IAsyncResult asyncResult)
		{
			int ret = base.EndRead(asyncResult);
			if (IsAsync)
			{
				for(int i=0; i< ret;i++)
				{
	                fCRCforRead = ((fCRCforRead & 0xFFFFFF00) >> 8 & 0x00FFFFFF) ^ pTable[(byte)pendingReadBuffer[pendingReadOffset + i] ^ (fCRCforRead & 0xFF)];
	                read_bytes++;
				}
			}
			return ret;
		}

		/// <summary>
		/// Only one asynchronous read may be outstanding at a time, because a second BeginRead
		/// replaces the buffer and offset that EndRead folds from.
		/// </summary>
		private byte[] pendingReadBuffer;
		private int pendingReadOffset;

		private uint read_bytes = 0;
		private uint write_bytes = 0;

        public uint CRCforRead
        {
            get
            {
                return (uint)(~fCRCforRead);
            }
        }
        public uint CRCforWrite
        {
            get
            {
                return (uint)(~fCRCforWrite);
            }
        }
		public uint ReadBytes
		{
			get
			{
				return read_bytes;
			}
		}
		public uint WriteBytes
		{
			get
			{
				return write_bytes;
			}
		}

		public override void WriteByte(byte value)
		{
            // The byte is folded and counted before it reaches the base stream, so if the base
            // write throws, CRCforWrite and WriteBytes already include it; Write behaves the same
            // for a whole array.
            fCRCforWrite = ((fCRCforWrite & 0xFFFFFF00) >> 8 & 0x00FFFFFF) ^ pTable[value ^ (fCRCforWrite & 0xFF)];
			write_bytes++;
			base.WriteByte(value);
		}
		public override void Write(byte[] array, int offset, int count)
		{
			for(int i=0; i< count;i++)
			{
                fCRCforWrite = ((fCRCforWrite & 0xFFFFFF00) >> 8 & 0x00FFFFFF) ^ pTable[(byte)array[offset + i] ^ (fCRCforWrite & 0xFF)];
				write_bytes++;
			}
			base.Write(array,offset,count);
		}
		public override System.IAsyncResult BeginWrite(byte[] buffer, int offset, int count, System.AsyncCallback callback, Object state)
		{
			// Without the async flag the base writes through the overridden Write, which folds the bytes.
			for(int i=0; IsAsync && i < count;i++)
			{
                fCRCforWrite = ((fCRCforWrite & 0xFFFFFF00) >> 8 & 0x00FFFFFF) ^ pTable[buffer[offset + i] ^ (fCRCforWrite & 0xFF)];
				write_bytes++;
			}
			return base.BeginWrite(buffer,offset,count,callback,state);
		}

	}
}
