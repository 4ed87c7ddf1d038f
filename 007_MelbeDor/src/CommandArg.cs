/*
 * Turns compiled PLC commands into fixed-size binary records and maps interpreter argument kinds
 * to numeric argument-type codes. Each Get*ArgType method builds its code as 700 plus a slot base
 * (ArgEnum), a kind (ArgTypeEnum) and an addressing mode (ArgModEnum). It returns -1 for kinds it
 * does not handle. Save writes one record field by field in the layout listed above and increments
 * Counter. SaveOneArg calls Save with only the first argument slot filled.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelbeDor.PlcInterpreter;
using Direct=AlnoTo.Direct;

/*CommandsFormat
 *
 * - int - Code
1. - int - BCA
 * - uint - Mask
 * - int CVI - (0 if no format line) * 4
 * - int - Type
 * - int - Modifier
2. - int - IndexBCA
 * - uint - IndexMask
 * - int CVI - (0 if no format line)
 * - int - IndexType
 * - int - IndexModifier
3. - int - Index2BCA
 * - uint - Index2Mask
 * - int - Index2CVI - (0 if no format line)
 * - int - Index2Type
 * - int - Index2Modifier
 * - int - Wife
 * - int - ArgType
 * - int - RightArgType
 * - double - DoubleValue
 * - int - IsRightHandDifu
 * - int - Offset
 * - int - Index1OffSet
 * - int - Index2OffSet
 * - double - DoubleConstant
 * - double - IndexDoubleConstant
 * - double - Index2DoubleConstant
 * ---
 * - int - Index3BCA
 * - uint - Index3Mask
 * - int - Index3CVI
 * - int - Index3Type
 * - int - Index3Modifier
 * - int - Index3Offest
 * - double - Index3DoubleConstant
 * ---
 * - int - Index4BCA
 * - uint - Index4Mask
 * - int - Index4CVI
 * - int - Index4Type
 * - int - Index4Modifier
 * - int - Index4Offest
 * - double - Index4DoubleConstant
		 * - int - IsTailed
 */
namespace MelbeDor
{
	public class CommandArg
	{
		/// <summary>
		/// Destination stream; if it is null, Save writes nothing but still counts the command.
		/// </summary>
		BinaryWriter br;
		int fCounter;
		/// <summary>
		/// Slot bases are 30 apart, and the largest kind plus mode is 24 + 3 = 27, so codes from
		/// different slots cannot collide.
		/// </summary>
		public enum ArgEnum {BCA=0, IndexBCA=30, Index2BCA=60, Index3BCA=90, Index4BCA=120};

		/// <summary>
		/// Kinds step by 4, which leaves room for the mode values 0..3 without reaching the next
		/// kind.
		/// </summary>
		public enum ArgTypeEnum {Undefinied = -1, IntConstant = 0, DoubleConstant = 4, Bit = 8, BitFromRegister = 12, IntRegister = 16, DoubleRegister = 20, RegisterOut = 24};
		public enum ArgModEnum {None=0, Offset=1, OffsetConst=2, Indirect=3};

		/// <summary>
		/// Maps both constants, bit and integer register forms. Example: RegisterAndOffset in the
		/// IndexBCA slot gives 700 + 30 + 16 + 1 = 747. A plain Bit in BCA gives 708.
		/// </summary>
		public int GetArgType(PlcInterpreter.PlcArg iArg, ArgEnum iArgNumb)
		{
			ArgTypeEnum a;
			ArgModEnum m;

			a = ArgTypeEnum.Undefinied;
			m = ArgModEnum.None;

			switch (iArg.PlcArgType)
			{
				case PlcArg.PlcArgTypeEnum.Constant:
					a = ArgTypeEnum.IntConstant;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.DoubleConstant:
					a = ArgTypeEnum.DoubleConstant;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.Bit:
					a = ArgTypeEnum.Bit;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.BitAndOffset:
					a = ArgTypeEnum.Bit;
					m = ArgModEnum.Offset;
					break;
				case PlcArg.PlcArgTypeEnum.BitAndOffsetConst:
					a = ArgTypeEnum.Bit;
					m = ArgModEnum.OffsetConst;
					break;
				case PlcArg.PlcArgTypeEnum.BitFromRegister:
					a = ArgTypeEnum.BitFromRegister;
					// The mode keeps its initial None here.
					break;
				case PlcArg.PlcArgTypeEnum.BitAndOffSetFromRegister:
					a = ArgTypeEnum.BitFromRegister;
					m = ArgModEnum.Offset;
					break;
				case PlcArg.PlcArgTypeEnum.BitAndOffsetConstFromRegister:
					a = ArgTypeEnum.BitFromRegister;
					m = ArgModEnum.OffsetConst;
					break;
				case PlcArg.PlcArgTypeEnum.Register:
					a = ArgTypeEnum.IntRegister;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.RegisterAndOffset:
					a = ArgTypeEnum.IntRegister;
					m = ArgModEnum.Offset;
					break;
				case PlcArg.PlcArgTypeEnum.RegisterAndOffsetConst:
					a = ArgTypeEnum.IntRegister;
					m = ArgModEnum.OffsetConst;
					break;
			}

			// Any PlcArgType not listed in the switch leaves a as Undefinied and yields -1.
			if (a != ArgTypeEnum.Undefinied)
				return (700 + Convert.ToInt32(iArgNumb) + Convert.ToInt32(a) + Convert.ToInt32(m));
			return -1;
		}

		/// <summary>
		/// Same scheme as GetArgType, but register forms are coded as DoubleRegister, and a plain
		/// Constant or any bit kind yields -1. Example: Register in Index2BCA gives 700 + 60 + 20 +
		/// 0 = 780.
		/// </summary>
		public int GetDoubleArgType(PlcInterpreter.PlcArg iArg, ArgEnum iArgNumb)
		{
			ArgTypeEnum a;
			ArgModEnum m;

			a = ArgTypeEnum.Undefinied;
			m = ArgModEnum.None;

			switch (iArg.PlcArgType)
			{
				case PlcArg.PlcArgTypeEnum.DoubleConstant:
					a = ArgTypeEnum.DoubleConstant;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.Register:
					a = ArgTypeEnum.DoubleRegister;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.RegisterAndOffset:
					a = ArgTypeEnum.DoubleRegister;
					m = ArgModEnum.Offset;
					break;
				case PlcArg.PlcArgTypeEnum.RegisterAndOffsetConst:
					a = ArgTypeEnum.DoubleRegister;
					m = ArgModEnum.OffsetConst;
					break;
			}

			if (a != ArgTypeEnum.Undefinied)
				return (700 + Convert.ToInt32(iArgNumb) + Convert.ToInt32(a) + Convert.ToInt32(m));
			return -1;
		}

		/// <summary>
		/// Only register forms map, all to RegisterOut; every other kind yields -1. Example:
		/// RegisterAndOffsetConst in BCA gives 700 + 0 + 24 + 2 = 726.
		/// </summary>
		public int GetOutArgType(PlcInterpreter.PlcArg iArg, ArgEnum iArgNumb)
		{
			ArgTypeEnum a;
			ArgModEnum m;

			a = ArgTypeEnum.Undefinied;
			m = ArgModEnum.None;

			switch (iArg.PlcArgType)
			{
				case PlcArg.PlcArgTypeEnum.Register:
					a = ArgTypeEnum.RegisterOut;
					m = ArgModEnum.None;
					break;
				case PlcArg.PlcArgTypeEnum.RegisterAndOffset:
					a = ArgTypeEnum.RegisterOut;
					m = ArgModEnum.Offset;
					break;
				case PlcArg.PlcArgTypeEnum.RegisterAndOffsetConst:
					a = ArgTypeEnum.RegisterOut;
					m = ArgModEnum.OffsetConst;
					break;
			}
			if (a != ArgTypeEnum.Undefinied)
				return (700 + Convert.ToInt32(iArgNumb) + Convert.ToInt32(a) + Convert.ToInt32(m));
			return -1;
		}

		public CommandArg(BinaryWriter iBr)
		{
			br=iBr;
		}

		public int Counter { get { return fCounter; } }

		/// <summary>
		/// Writes one command record and counts it.
		/// </summary>
		public void Save(int iCode,
			int iBCA, UInt32 iMask, int iCVI, PlcArg.PlcArgTypeEnum iType, PlcArg.PlcArgModifierEnum iModifier,
			int iIndexBCA, UInt32 iIndexMask, int iIndexCVI, PlcArg.PlcArgTypeEnum iIndexType, PlcArg.PlcArgModifierEnum iIndexModifier,
			int iIndex2BCA, UInt32 iIndex2Mask, int iIndex2CVI, PlcArg.PlcArgTypeEnum iIndex2Type, PlcArg.PlcArgModifierEnum iIndex2Modifier,
			int iWife, bool iRightHandDifu, int iOffset, int iIndexOffSet, int iIndex2Offset, double DoubleConstant, double IndexDoubleConstant, double Index2DoubleConstant,
			int iIndex3BCA, UInt32 iIndex3Mask, int iIndex3CVI, PlcArg.PlcArgTypeEnum iIndex3Type, PlcArg.PlcArgModifierEnum iIndex3Modifier, int iIndex3Offset, double iIndex3DoubleConstant,
			int iIndex4BCA, UInt32 iIndex4Mask, int iIndex4CVI, PlcArg.PlcArgTypeEnum iIndex4Type, PlcArg.PlcArgModifierEnum iIndex4Modifier, int iIndex4Offset, double iIndex4DoubleConstant,
			bool iTail)
		{
			// Writes with BinaryWriter in little-endian order. The enums are cast to 4-byte ints
			// and the masks are 4-byte uints, so the field order and widths here must stay in step
			// with the layout described at the top of the file.
			if(br!=null)
			{
				br.Write(iCode);

				br.Write(iBCA);
				br.Write(iMask);
				br.Write(iCVI);
				br.Write((int)iType);
				br.Write((int)iModifier);

				br.Write(iIndexBCA);
				br.Write(iIndexMask);
				br.Write(iIndexCVI);
				br.Write((int)iIndexType);
				br.Write((int)iIndexModifier);

				br.Write(iIndex2BCA);
				br.Write(iIndex2Mask);
				br.Write(iIndex2CVI);
				br.Write((int)iIndex2Type);
				br.Write((int)iIndex2Modifier);

				br.Write(iWife);
				// The ArgType and RightArgType fields of the record are filled with zeros whatever
				// the arguments are.
				br.Write(0);
				br.Write(0);
				// The DoubleValue slot takes 12 bytes (double plus int) in a 64-bit process
				// outside VELRETOR300Mode and 4 bytes otherwise, making the whole record 200
				// versus 192 bytes.
				if (System.IntPtr.Size == 8 && !Direct.Config.VELRETOR300Mode) //64 bit
				{
					br.Write(0d);
					br.Write(0);
				}else{ //32 bit
					br.Write(0);
				}

				

				// Flags are written as int 1 or 0 rather than BinaryWriter's one-byte bool, which
				// keeps the field four bytes wide.
				if(iRightHandDifu) br.Write(1);
				else br.Write(0);

				br.Write(iOffset);
				br.Write(iIndexOffSet);
				br.Write(iIndex2Offset);
				br.Write(DoubleConstant);
				br.Write(IndexDoubleConstant);
				br.Write(Index2DoubleConstant);


				// The Index3 and Index4 groups each hold their own offset and double constant
				// inline: six 4-byte fields plus one 8-byte field, 32 bytes per group.
				br.Write(iIndex3BCA);
				br.Write(iIndex3Mask);
				br.Write(iIndex3CVI);
				br.Write((int)iIndex3Type);
				br.Write((int)iIndex3Modifier);
				br.Write(iIndex3Offset);
				br.Write(iIndex3DoubleConstant);

				br.Write(iIndex4BCA);
				br.Write(iIndex4Mask);
				br.Write(iIndex4CVI);
				br.Write((int)iIndex4Type);
				br.Write((int)iIndex4Modifier);
				br.Write(iIndex4Offset);
				br.Write(iIndex4DoubleConstant);

				int i=0;
				if(iTail) i=1;
				br.Write(i);
				br.Write(0); //padding to store _vc on 32bit (intel compiler)
			}
			// Counted even when br is null, so Counter reflects commands produced rather than
			// records written.
			fCounter++;
		}

		public void SaveOneArg(int iCode, int iValue, UInt32 iMask, int iCVI,
			PlcArg.PlcArgTypeEnum iType, PlcArg.PlcArgModifierEnum iModifier, 
			int iOffset, double iDoubleConstant, int iWife)
		{
			// Fills only the first slot. The index slots get zeros and None, the right-hand flag
			// and tail flag are false, and iOffset and iDoubleConstant go to the first slot's
			// offset and constant.
			Save(iCode, 
				iValue, iMask, iCVI, iType, iModifier,
				0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None,
				0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None,
				iWife, false, iOffset, 0, 0, iDoubleConstant, 0, 0,
				0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
				0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
				false);
		}
	}
}
