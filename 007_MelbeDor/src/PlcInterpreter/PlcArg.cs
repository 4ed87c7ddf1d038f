/*
 * Models one PLC instruction operand as typed text (bit, register, constant, floating constant,
 * jump number or numbered temporary), plus a prefix modifier and an optional offset, with the kind
 * kept as combinable flag bits. SetAddress resolves the input through the FindPhysicalName event,
 * checks it against the TypeEnable and ModifierEnable switches and classifies it, keeping the
 * unresolved text. The derived properties (PhysicalName, Mask, BinaryCodedAddress, Offset,
 * SymbolicName, BubbleText) resolve the stored text again on every read, so the lookup events must
 * be attached before they are used. Non-constant offsets become numbers through the evIoport
 * handler, and Save and Open must keep the same field order.
 */
using System;
using TelmeDor;
using System.IO;
namespace MelbeDor.PlcInterpreter
{
	public class PlcArg
	{
		/// <summary>
		/// One tooltip entry produced by BubbleText; FloatPossible is set true only for the
		/// physical name of the base address (slot 1).
		/// </summary>
		public struct BubbleTextStruct
		{
			public string BubbleText;
			public bool FloatPossible;
		}

		#region delegates
		public delegate string FindPhysicalNameDelegate	(string inp);
		/// <summary>
		/// Turns an offset value into the amount AddOffset adds to an address when the offset is
		/// not a constant.
		/// </summary>
		public delegate int		IoportDelegate			(int o);
		public event IoportDelegate evIoport;
		#endregion

		#region enumerativi
		/// <summary>
		/// Chosen from the address prefix in Classify: '!' gives DirectQuery, '%' gives Difd, and
		/// '@' gives Difu on a bit or IndirectAddress on a register.
		/// </summary>
		public enum PlcArgModifierEnum
		{
			None			= 0,
			Difu			= 1,
			Difd			= 2,
			DirectQuery		= 3,
			IndirectAddress	= 4,
		}
		/// <summary>
		/// Each basic kind is a power of two, so kinds combine with '|' and are tested with IsType;
		/// the combined names below are masks such as Bit|Offset|Const.
		/// </summary>
		public enum PlcArgTypeEnum
		{
			None			= 0,
			Constant		= 1,
			DoubleConstant	= 2,
			Bit				= 4,
			Register		= 8,
			Offset			= 16,
			Const			= 32,
			FromRegister	= 64,
			Auto			=128,
			// masks
			OffsetConst		= Offset | Const,
			BitAndOffset	= Bit | Offset,
			RegisterAndOffset = Register | Offset,
			BitAndOffsetConst = BitAndOffset | Const,
			RegisterAndOffsetConst = RegisterAndOffset | Const,
			BitFromRegister	= Bit | FromRegister,
			BitAndOffSetFromRegister	= BitFromRegister | Offset,
			BitAndOffsetConstFromRegister = BitFromRegister | OffsetConst,
		}
		#endregion

		private PlcArgModifierEnum	fPlcArgModifier;
		private PlcArgTypeEnum		fPlcArgType;
		public const char ConstantTypeBitSeparator = '.';
		public const char RegisterTypeBitSeparator = ':';
		public const char IndexTypeBitSeparator = ',';
		public int AutoArg
		{
			get
			{
				return fAutoArg;
			}
		}
		/// <summary>
		/// Keeps the address as the user typed it, possibly symbolic, and it is resolved only when
		/// needed; "0000.00" is also the value stored for empty input.
		/// </summary>
		private string				fArg						= "0000.00";
		private int					fAutoArg					= -1;
		/// <summary>
		/// Offset text after the comma, kept unresolved; empty when the operand has no offset.
		/// </summary>
		private string				fstrOffsetSimbolic			= "";
		private CTypeEnable			fTypeEnable					= new CTypeEnable();
		private CModifierEnable		fModifierEnable				= new CModifierEnable();

		/// <summary>
		/// Creates a numbered temporary; SymbolicName shows it as "TEMP" followed by the number,
		/// for example 3 gives "TEMP3".
		/// </summary>
		public PlcArg(int iAutoArg)
		{
			fAutoArg = iAutoArg;
			fPlcArgType                  = PlcArgTypeEnum.Auto;
		}

		#region constructors
		public PlcArg()
		{}
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		public override bool Equals(object obj)
		{
			if (!(obj is PlcArg))
				return false;
			else
				return Equals((PlcArg)obj);
		}
		/// <summary>
		/// Two operands are equal when modifier, type flags, offset text and address text all
		/// match; fAutoArg, the enable switches and the attached handlers are not compared.
		/// </summary>
		public bool Equals(PlcArg other)
		{
			if (object.ReferenceEquals(other, null))
				return false;
			if (fPlcArgModifier != other.PlcArgModifier)
				return false;
			if (fPlcArgType != other.PlcArgType)
				return false;
			if (fstrOffsetSimbolic != other.fstrOffsetSimbolic)
				return false;
			if (fArg != other.fArg)
				return false;
			return true;
		}
		/// <summary>
		/// Handles a null left side so that null == null is true and null == operand is false
		/// without calling Equals.
		/// </summary>
		public static bool operator == (PlcArg a, PlcArg b)
		{
			if (object.ReferenceEquals(a, null))
				return object.ReferenceEquals(b, null);
			return a.Equals (b);
		}
		
		public static bool operator !=(PlcArg a, PlcArg b)
		{
			return !(a == b);
		}
		#endregion

		/// <summary>
		/// True only when every bit of mask is set: a BitAndOffsetConst operand (4|16|32 = 52)
		/// passes for Offset (16) and OffsetConst (48), while a plain Bit (4) fails OffsetConst.
		/// </summary>
		public bool IsType(PlcArgTypeEnum mask)
		{
			return (fPlcArgType & mask) == mask;
		}
		public  string Arg
		{
			get { return fArg; }
		}
		
		/// <summary>
		/// Copies the parsed state and the lookup handlers, but does not copy evIoport; the copy
		/// gets only the iop handler given here.
		/// </summary>
		public PlcArg Clone(IoportDelegate iop)
		{
			PlcArg a = new PlcArg();
            a.fArg = fArg;
            a.fPlcArgModifier = fPlcArgModifier;
            a.fPlcArgType = fPlcArgType;
            a.ModifierEnable = ModifierEnable;
            a.TypeEnable = TypeEnable;
            a.FindPhysicalName = FindPhysicalName;
            a.FindSymbolComment = FindSymbolComment;
            a.fstrOffsetSimbolic = fstrOffsetSimbolic;
            a.fAutoArg = fAutoArg;


			a.evIoport +=new IoportDelegate(iop);
			return a;
		}
		#region properties type and modifier enabling
		public CModifierEnable ModifierEnable
		{
			get
			{
				return fModifierEnable;
			}
			set
			{
				fModifierEnable = value;
			}
		}
		public CTypeEnable TypeEnable
		{
			get
			{
				return fTypeEnable;
			}
			set
			{
				fTypeEnable = value;
			}
		}
		#endregion
		/// <summary>
		/// Returns all ones for non-bit operands; for a bit it reads the text after the fifth
		/// character of the resolved name, so "0012.03" gives 1 &lt;&lt; 3 = 8, while a
		/// FromRegister name "0012:0100" returns 100 itself rather than a shifted bit. Any parse
		/// failure becomes an ApplicationException.
		/// </summary>
		public uint Mask
		{
			get
			{
				if (!IsType(PlcArgTypeEnum.Bit))
					return uint.MaxValue;
				try
				{
					if (IsType(PlcArgTypeEnum.FromRegister))
					{
						return System.Convert.ToUInt32(PhysicalName.Substring(5));
					}
					return 1u << System.Convert.ToInt32(PhysicalName.Substring(5));
				}
				catch
				{
					throw new ApplicationException(PLC_Language.Err_Address_Mask + ": " + PhysicalName);
				}
			}
		}
		#region public static char[] BitSeparators = {'.', ':', ','};
		public static char[] BitSeparators = {'.', ':', ','};
		#endregion
		/// <summary>
		/// Accepts 0-9, a-f and A-F, so 'c' and 'C' both give 12; any other character throws.
		/// </summary>
		public static int ConvertHexaCharToNumber(char c)
		{
			if (c >= '0' && c <= '9')
				return c - '0';
			if (c >= 'a' && c <= 'f')
				return c - 'a' + 10;
			if (c >= 'A' && c <= 'F')
				return c - 'A' + 10;
			string s = PLC_Language.Err_Address_Invalid_hexa_digit + " \"";
			s += c;
			s += "\"";
			throw new ApplicationException(s);
		}
		/// <summary>
		/// A leading '$' means hexadecimal, so "$1F" gives 1*16 + 15 = 31 and "$" alone throws;
		/// anything else is parsed as decimal, and an empty string throws at s[0].
		/// </summary>
		public static int ConvertHexaToInt(string s)
		{
			if (s[0] == '$')
			{
				s = s.Substring(1);
				int retV = 0;
				if (s.Length == 0)
					throw new ApplicationException(PLC_Language.Err_Address_Invalid_hex_numb);
				foreach (char c in s)
				{
					retV = 16 * retV + ConvertHexaCharToNumber(c);
				}
				return retV;
			}
			else
			{
				return Convert.ToInt32(s);
			}
		}

		#region DoubleConstant
		/// <summary>
		/// Skips the first character (the '*' that SetAddressPrivate requires), parses with a fresh
		/// NumberFormatInfo so '.' is the decimal point, and yields 0.0 if parsing fails.
		/// </summary>
		public double DoubleConstant
		{
			get
			{
				try
				{
					return System.Convert.ToDouble(PhysicalName.Substring(1), new System.Globalization.NumberFormatInfo());
				}
				catch
				{
					return 0.0;
				}
			}
		}
		#endregion //DoubleConstant

		/// <summary>
		/// Example: "0012.03" with constant offset "#5" gives 12 + 5 = 17.
		/// </summary>
		public int BinaryCodedAddressPlusOffset
		{
			get
			{
				int retV = GetBinaryCodedAddress(false);
				AddOffset(ref retV);
				return retV;
			}
		}
		/// <summary>
		/// OffsetConst must be tested first because a constant offset also carries the Offset bit;
		/// a symbolic offset goes through evIoport and throws if no handler is attached, and an
		/// operand without an offset is left unchanged.
		/// </summary>
		private void AddOffset(ref int bca)
		{
			if (IsType(PlcArgTypeEnum.OffsetConst))
				bca += Offset;
			else if (IsType(PlcArgTypeEnum.Offset))
				if (evIoport != null)
					bca += evIoport (Offset);
				else
					throw new ApplicationException(PLC_Language.Err_Address_No_evIoport);
		}

		/// <summary>
		/// Splits on '.' and falls back to ':', then adds the offset to the register part;
		/// "0012.03" with offset 5 gives "17.3", since numbers are printed without leading zeros.
		/// Names starting with a non-digit and any parse failure return the resolved name
		/// unchanged.
		/// </summary>
		public string PhysicalNamePlusOffset
		{
			get
			{
				string orig = PhysicalName;
				try
				{
					char separator = '.';
					string[] bits = orig.Split (separator);
					if (bits.Length<2)
					{
						separator = ':';
						bits = orig.Split (separator);
					}
					if (bits[0].Length == 0 || bits[0][0] < '0' || bits[0][0] > '9')
					{
						//offset is symbolic, no offset can be applied: return the original name
						return orig;
					}

					int address = Convert.ToInt32 (bits[0]);
					AddOffset(ref address);
					if (bits.Length == 1)
						return address.ToString();
					int pos = Convert.ToInt32 (bits[1]);
					return address.ToString() + separator + pos.ToString();
				}
				catch
				{
					return orig;
				}
			}
		}

		#region private methods and properties
		/// <summary>
		/// Spaces count as digits because Convert.ToInt32 tolerates leading and trailing blanks; an
		/// empty string passes AllNum.
		/// </summary>
		private static bool IsNum(char c)
		{
			return (c >= '0' && c <= '9') || c == ' ';
		}

		public static bool AllNum(string txt)
		{
			foreach (char c in txt)
			{
				if (!IsNum(c))
				{
					return false;
				}
			}
			return true;
		}
		private int ConvertToIntOrError(string input, bool messages)
		{
			if (AllNum(input))
				return Convert.ToInt32(input);
			if (messages)
				throw new ApplicationException(PLC_Language.Err_Address_something_wrong + ": \"" + PhysicalName + "\"");
			return -1;
		}
		/// <summary>
		/// Constants are parsed whole (a leading '#' is dropped, '$' means hex), jump numbers are
		/// parsed whole, and other names need at least four characters and yield the part before
		/// '.' or ':', so "0012.03" gives 12. With messages false, every failure returns -1 instead
		/// of throwing.
		/// </summary>
		public int GetBinaryCodedAddress(bool messages)
		{
			try
			{
				// Exact comparisons: a Constant flag combined with other bits does not take these
				// branches.
				if (fPlcArgType == PlcArgTypeEnum.DoubleConstant)
				{
					return 0;
				}
				if (fPlcArgType == PlcArgTypeEnum.Constant)
				{
					if(PhysicalName[0] == '#')
					{
						return ConvertHexaToInt(PhysicalName.Substring(1));
					}
					return ConvertHexaToInt(PhysicalName);
				}
				if (TypeEnable.JumpNumber)
				{
					return ConvertToIntOrError (PhysicalName, messages);
				}

				string orig = PhysicalName;
				if (orig.Length >= 4)
				{
					//find the position of . or : 
					int j = Math.Max(orig.IndexOf('.'), orig.IndexOf(':'));
					if (j == -1)
						return ConvertToIntOrError (orig, messages);
					else
					{
							return ConvertToIntOrError (orig.Substring(0, j), messages);
					}
				}
			}
			catch
			{
				if (messages)
					throw new ApplicationException(PLC_Language.Err_Address_something_wrong + ": \"" + PhysicalName + "\"");
				return -1;
			}
			if (messages)
				throw new ApplicationException(PLC_Language.Err_Address_BCA_error);
			return -1;
		}
		public int BinaryCodedAddress
		{
			get
			{
				return GetBinaryCodedAddress(true);
			}
		}
		#region public event FindPhysicalNameDelegate FindPhysicalName
		public event FindPhysicalNameDelegate FindPhysicalName;
		public event FindPhysicalNameDelegate FindSymbolComment;
		#endregion

		/// <summary>
		/// Resolves the offset text and reads it as "#digits" for a constant offset or as plain
		/// digits otherwise. Bad text throws only when the operand has the Offset bit; otherwise
		/// the result is 0.
		/// </summary>
		public int Offset
		{
			get
			{
				int retV = 0;

				try
				{
					string plcPresStr = FindPhysicalName(fstrOffsetSimbolic);
					if (IsType(PlcArgTypeEnum.OffsetConst))
					{
						//the first character is #
						if (plcPresStr[0] != '#')
							throw new ApplicationException(PLC_Language.Err_Address_Invalid_offset);
						if (plcPresStr.Substring(1) != "" && AllNum(plcPresStr.Substring(1)))
							retV = Convert.ToInt32(plcPresStr.Substring(1));
						else if (IsType(PlcArgTypeEnum.Offset))
								throw new ApplicationException(PLC_Language.Err_Address_Invalid_offset);
					}
					else
						if (plcPresStr != "" && AllNum(plcPresStr))
							retV = Convert.ToInt32(plcPresStr);
						else if (IsType(PlcArgTypeEnum.Offset))
							throw new ApplicationException(PLC_Language.Err_Address_Invalid_offset);
				}
				catch
				{
					//return error
					if (IsType(PlcArgTypeEnum.Offset))
						throw new ApplicationException(PLC_Language.Err_Address_Invalid_offset);
				}
				return retV;
			}
		}
		

		public PlcArgTypeEnum PlcArgType
		{
			get
			{
				return fPlcArgType;
			}
		}

		public PlcArgModifierEnum PlcArgModifier
		{
			get
			{
				return fPlcArgModifier;
			}
		}
		#endregion

		#region private static and dyn functions IsXXXX() 
		public static bool IsNumber(char c)
		{
			return (c >= '0' && c <= '9');
		}
		public static bool IsNumberHexa(char c)
		{
			return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
		}
		public static bool IsSign(char c)
		{
			if (c == '%' || c == '@' || c == '#' || c == '!')
				return true;
			return false;
		}

		/// <summary>
		/// Accepts an optional prefix, then either seven characters with '.' at index 4 ("0012.03")
		/// or nine characters with digits everywhere except index 4 ("0012:0100"); strings too
		/// short to index return false.
		/// </summary>
		public static bool IsBit(string newAddr)
		{
			try
			{
				//		BITADDR:	Modifier sNNNN.nn       +
				//		REGISTER:	Modifier sNNNN			+
				//		BIT:		sNNNN.nn				-
				//		BIT:		sNNNN:nnnn				+
				//		NUMBER:		NNNN					-
				if (IsSign(newAddr[0]))
					newAddr = newAddr.Substring(1);
				if (newAddr[4] == '.')
				{
					if (newAddr.Length != 7)
						return false;
					return (IsNumber(newAddr[0]) && IsNumber(newAddr[1]) && IsNumber(newAddr[2]) && IsNumber(newAddr[3]) && IsNumber(newAddr[5]) && IsNumber(newAddr[6]));
				}
				else 
				{
					if (newAddr.Length != 9)
						return false;
					return (IsNumber(newAddr[0]) && IsNumber(newAddr[1]) && IsNumber(newAddr[2]) && IsNumber(newAddr[3]) && IsNumber(newAddr[5]) && IsNumber(newAddr[6]) && IsNumber(newAddr[7]) && IsNumber(newAddr[8]));
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Exactly four decimal digits, such as "0012".
		/// </summary>
		public static bool IsRegister(string newAddr)
		{
			try
			{
				if (newAddr.Length != 4)
					return false;
				if (IsNumber(newAddr[0]) && IsNumber(newAddr[1]) && IsNumber(newAddr[2]) && IsNumber(newAddr[3]))
					return true;
				return false;
			}
			catch
			{
				return false;
			}
		}

		public static bool IsFloatConst(string newAddr)
		{
			try
			{
				System.Convert.ToDouble (newAddr, new System.Globalization.NumberFormatInfo());
			}
			catch
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Accepts an optional '-' followed by digits that fit in Int32 ("-12"), or '$' followed by
		/// at most eight hex digits ("$FF"); " 12" fails because the space is not a digit.
		/// </summary>
		public static bool IsConst(string newAddr)
		{
			try
			{
				bool bIsConst = true;
				if (newAddr[0] != '$')
				{
					if (newAddr[0] == '-')
						newAddr = newAddr.Substring(1);
					bIsConst = true;
					foreach(char c in newAddr)
					{
						bIsConst = bIsConst && IsNumber(c);
					}
					Convert.ToInt32(newAddr);
				}
				else
				{
					newAddr= newAddr.Substring(1);
					if (newAddr.Length>8)
						return false;
					foreach(char c in newAddr)
					{
						if (!IsNumberHexa(c))
							return false;
					}
				}
				return bIsConst;
			}
			catch
			{
				return false;
			}
		}
		#endregion


		/// <summary>
		/// Parsing writes fields before it can fail, so the four fields are saved here and put back
		/// when the new text is rejected.
		/// </summary>
		public bool IsNewAddressOk(string newAddr)
		{
			string backup = fArg;
			PlcArgTypeEnum backupType = fPlcArgType;
			PlcArgModifierEnum backupModifier = fPlcArgModifier;
			string backupOffset = fstrOffsetSimbolic;
			if (SetAddress(ref newAddr))
				return true;
			fArg = backup;
			fPlcArgType = backupType;
			fPlcArgModifier = backupModifier;
			fstrOffsetSimbolic = backupOffset;
			return false;
		}
		//ok fArg in form sNNNN.nn
		//ok fstrOffsetSimbolic in form sSYMBOL 
		//								(s="#" for CONST)
		private bool IsOffsetConst(string what)
		{
			return (what[0] == '#' && IsConst(what.Substring(1)));
		}
		/// <summary>
		/// Handles "address,offset". The resolved offset part must be a four-digit register or '#'
		/// plus a constant, and any prefix on the address goes through Classify for the modifier.
		/// The type is then assigned outright, which discards the bits Classify set. The unresolved
		/// texts are stored so symbols are kept.
		/// </summary>
		private bool CheckOffset(string preprocessed, string newAddr)
		{
			string[] strSplit = preprocessed.Split(new Char [] {','});
			string[] originalSplit = newAddr.Split(new Char [] {','});
			if (strSplit.Length != 2 || !IsRegister(strSplit[1]) && !(strSplit[1][0] == '#' && IsConst(strSplit[1].Substring(1))))
				return false;

			fPlcArgModifier = PlcArgModifierEnum.None;
			if (IsSign(strSplit[0][0]))
			{
				char modifier = strSplit[0][0];
				strSplit[0] = strSplit[0].Substring(1);
				originalSplit[0] = originalSplit[0].Substring(1);
				if (!Classify (strSplit[0], originalSplit[0], modifier))
					return false;
			}
			
			if (TypeEnable.BitAndOffset && IsBit (strSplit[0]))
			{
				fArg = originalSplit[0];
				fstrOffsetSimbolic = originalSplit[1];
				if (IsOffsetConst (strSplit[1]))
					fPlcArgType = PlcArgTypeEnum.BitAndOffsetConst;
				else
					fPlcArgType = PlcArgTypeEnum.BitAndOffset;
				// A "NNNN:NNNN" address adds FromRegister on top of the offset type.
				if (strSplit[0].IndexOf(':') > -1)
					fPlcArgType |= PlcArgTypeEnum.FromRegister;
				return true;
			}
			else if (TypeEnable.RegisterAndOffset && IsRegister (strSplit[0]))
			{
				fArg = originalSplit[0];
				fstrOffsetSimbolic = originalSplit[1];
				if (IsOffsetConst (strSplit[1]))
					fPlcArgType = PlcArgTypeEnum.RegisterAndOffsetConst;
				else
					fPlcArgType = PlcArgTypeEnum.RegisterAndOffset;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Accepts exactly two four-character parts around a single ':', for example "0012:0100".
		/// </summary>
		private bool CheckRegisterTypeBitSeparator(string inp)
		{
			string[] s = inp.Split(new char[] { ':' });
			if (s.Length != 2)
				return false;
			if (s[0].Length != 4 || s[1].Length != 4)
				return false;
			if (!AddSymbolForm.AllNum(s[0]))
				return false;
			if (!AddSymbolForm.AllNum(s[1]))
				return false;
			return true;
		}
		/// <summary>
		/// Checks run in this order: comma offset, '*' float constant, '#' constant, jump number,
		/// empty input, then plain addresses. The first branch that applies decides the result, and
		/// any exception means rejection.
		/// </summary>
		private bool SetAddressPrivate(ref string newAddr)
		{
			if (newAddr == null)
				return false;
			// Called before the try block, so a missing handler surfaces as an exception instead
			// of false; the resolved text is used only for checks, and fArg keeps newAddr.
			string preprocessed = FindPhysicalName(newAddr);
			//ok fstrOffsetSimbolic not processed
			if(TypeEnable.RegisterAndOffset || TypeEnable.BitAndOffset)
				if (newAddr.IndexOf(',') >= 0)
					return CheckOffset (preprocessed, newAddr);

			//double constant
			try
			{
				// Example "*1.5": the number is parsed only to validate it.
				if (TypeEnable.DoubleConstant && preprocessed != null && preprocessed.Length > 0 && preprocessed[0] == '*')
				{
					//double constant
					//NOTHING is done with this value.. it is only checked
					System.Convert.ToDouble(preprocessed.Substring(1), new System.Globalization.NumberFormatInfo());
					fArg = newAddr;
					fPlcArgType = PlcArgTypeEnum.DoubleConstant;
					return true;
				}
				// "#12" or "#$1F"; a lone "#" fails at preprocessed[1] and ends in the catch.
				if (TypeEnable.Constant && preprocessed != null && preprocessed.Length > 0 && preprocessed[0] == '#')
				{
					//ok fstrOffsetSimbolic not processed
					if (preprocessed[1] == '$')
						ConvertHexaToInt(preprocessed.Substring(1));
					else
						Convert.ToInt32(preprocessed.Substring(1));
					fArg = newAddr;
					fPlcArgType = PlcArgTypeEnum.Constant;
					return true;
				}
				// Jump numbers keep the current type flags; empty input stores "0", and only
				// values 0 to 999 are accepted.
				if (TypeEnable.JumpNumber)
				{
					//ok fstrOffsetSimbolic not processed
					if (newAddr == null)
					{
						fArg = "0";
						return true;
					}
					if (newAddr == "")
					{
						fArg = "0";
						return true;
					}
					{
						int chn = System.Convert.ToInt32(preprocessed);
						if (0 <= chn && chn <= 999)
						{
							fArg = newAddr;
							return true;
						}
						return false;
					}
				}
				//ok fstrOffsetSimbolic not processed
				if (newAddr == null)
				{
					fArg = "0000.00";
					fPlcArgModifier = PlcArgModifierEnum.None;
					return true;
				}
				if (newAddr == "")
				{
					fArg = "0000.00";
					fPlcArgModifier = PlcArgModifierEnum.None;
					return true;
				}

				//		BITADDR:	Modifier nnnn.nn		OK		!%@
				//		BIT:		nnnn.nn					OK
				char pp0 = preprocessed[0];
				string RegAndBit = preprocessed;
				string OriginalRAB = newAddr;
				// Removes a prefix character from both the resolved and the typed text so that
				// they stay aligned.
				if (pp0 == '@' || pp0 == '%' || pp0 == '!' || pp0 == '#')
				{
					RegAndBit = preprocessed.Substring(1);
					OriginalRAB = newAddr.Substring(1);
				}
				// A '#' that reaches here is accepted only as an enabled constant; otherwise the
				// address is rejected.
				if (pp0 == '#')
				{
					if (IsConst(RegAndBit) && TypeEnable.Constant)
					{
						fPlcArgType = PlcArgTypeEnum.Constant;
						fPlcArgModifier = PlcArgModifierEnum.None;
						fArg = OriginalRAB;
						return true;
					}
					return false;
				}
				if (RegAndBit.IndexOf(':') > -1)
				{
                    if (!CheckRegisterTypeBitSeparator(RegAndBit))
                    {
                        return false;
                    }
				}
                else if (!AddSymbolForm.CheckNewTextStatic(RegAndBit))
				{
				    return false;
				}
				int dot = Math.Max (RegAndBit.IndexOf ('.'), RegAndBit.IndexOf(':'));
				string s = RegAndBit;
				fPlcArgType = PlcArgTypeEnum.None;
				// dot > 0 requires at least one digit before the separator.
				if (dot > 0)
				{
					//						BYTE		NNNN:NNNN				+
					if (s[dot] == ':')
					{
						if (TypeEnable.BitFromRegister)
						{
							fPlcArgType = PlcArgTypeEnum.FromRegister;
						}
						else
						{
							return false;
						}
						// The register named after ':' must lie within the configured memory size.
						int i = Convert.ToInt32(RegAndBit.Substring(dot + 1, 4));
						if (i < 0 || i > Config.NumberPlcMemSize - 1)
							return false;
					}
					else
					{
						// The bit number after '.' must be 0 to 31, so "0012.32" is rejected.
						int i = Convert.ToInt32(RegAndBit.Substring(dot + 1, 2));
						if (i < 0 || i > 31)
							return false;
					}
					s = RegAndBit.Substring(0, dot);
				}
				// The register part before any separator must be below Config.NumberPlcMemSize.
				int rn = System.Convert.ToInt32(s);
				if (rn < 0 || rn >= Config.NumberPlcMemSize)
				{
					return false;
				}
				//		WORD:		nnnn					-
				//		REGISTER:	Modifier nnnn			-
				//		BIT:		nnnn.nn					-
				//		BIT:		nnnn:nnnn				+
				//		NUMBER:		NNNN					-
				char modifier = preprocessed[0];
				return Classify (RegAndBit, OriginalRAB, modifier);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// ORs the kind into fPlcArgType so a FromRegister bit set earlier survives. '!' and '%'
		/// accept only bits, and '@' accepts a bit (Difu) or a register (IndirectAddress). With no
		/// prefix, bit, register and constant are tried in that order.
		/// </summary>
		private bool Classify(string RegAndBit, string OriginalRAB, char pp0)
		{
			if (pp0 == '!')
			{
				if (IsBit(RegAndBit) && ModifierEnable.Direct && TypeEnable.Bit)
				{
					fPlcArgType |= PlcArgTypeEnum.Bit;
					fPlcArgModifier = PlcArgModifierEnum.DirectQuery;
					fArg = OriginalRAB;
					return true;
				}
				return false;
			}
			if (pp0 == '%')
			{
				if (IsBit(RegAndBit) && ModifierEnable.Difd && TypeEnable.Bit)
				{
					fPlcArgType |= PlcArgTypeEnum.Bit;
					fPlcArgModifier = PlcArgModifierEnum.Difd;
					fArg = OriginalRAB;
					return true;
				}
				return false;
			}
			if (pp0 == '@')
			{
				if (IsBit(RegAndBit) && ModifierEnable.Difu && TypeEnable.Bit)
				{
					fPlcArgType |= PlcArgTypeEnum.Bit;
					fPlcArgModifier = PlcArgModifierEnum.Difu;
					fArg = OriginalRAB;
					return true;
				}
				if (IsRegister(RegAndBit) && ModifierEnable.Indirect && TypeEnable.Register)
				{
					fPlcArgType |= PlcArgTypeEnum.Register;
					fPlcArgModifier = PlcArgModifierEnum.IndirectAddress;
					fArg = OriginalRAB;
					return true;
				}
				return false;
			}
			//default:
			fPlcArgModifier = PlcArgModifierEnum.None;
			if (TypeEnable.Bit && IsBit (RegAndBit))
			{
				fPlcArgType |= PlcArgTypeEnum.Bit;
				fArg = OriginalRAB;
				return true;
			}
			if (TypeEnable.Register && IsRegister (RegAndBit))
			{
				fPlcArgType |= PlcArgTypeEnum.Register;
				fArg = OriginalRAB;
				return true;
			}
			if (TypeEnable.Constant && IsConst (RegAndBit))
			{
				fPlcArgType |= PlcArgTypeEnum.Constant;
				fArg = OriginalRAB;
				return true;
			}
			return false;
		}
		/// <summary>
		/// On failure the fields may be partly overwritten; IsNewAddressOk is the variant that
		/// restores them.
		/// </summary>
		public bool SetAddress(ref string newAddr)
		{
			return SetAddressPrivate(ref newAddr);
		}

		/// <summary>
		/// Resolved on every read through the FindPhysicalName handler.
		/// </summary>
		public string PhysicalName
		{
			get
			{
				return FindPhysicalName(fArg);
			}
		}
		public string ArgComment
		{
			get
			{
				return FindSymbolComment(fArg);
			}
		}
		/// <summary>
		/// Fills seven slots. Slot 0 is the symbolic name; slots 1 and 2 are the physical name and
		/// comment of the part before ':' or ','; slots 3 and 4 cover the next part; slots 5 and 6
		/// cover an offset after a ':' part. So "0012:0100,#5" splits into "0012", ":0100" and
		/// ",#5", while "0012.03,#5" puts the offset in slots 3 and 4. Text equal to slot 0 is
		/// blanked, and a failed lookup leaves its slot empty.
		/// </summary>
		public BubbleTextStruct[] BubbleText
		{
			get
			{
				BubbleTextStruct t;
				t.BubbleText = string.Empty;
				t.FloatPossible = false;
				BubbleTextStruct[] Total = new BubbleTextStruct[] { t, t, t, t, t, t, t };

				if (SymbolicName != null)
				{
					Total[0].BubbleText = SymbolicName;
					string s1 = SymbolicName;
					string s2 = "";
					string s3 = "";
					string[] bits = SymbolicName.Split (new char [] {':'});
					if (bits.Length > 1)
					{
						s1 = bits[0];
						s2 = ":" + bits[1];
						bits = s2.Split (new char [] {','});
						if (bits.Length > 1)
						{
							s2 = bits[0];
							// s3 is still empty here, so it becomes "," plus the offset.
							s3 = s3 + "," + bits[1];
						}
					}
					else
					{
						bits = s1.Split (new char [] {','});
						if (bits.Length > 1)
						{
							s1 = bits[0];
							s2 = "," + bits[1];
						}
					}
					if (s1 != "")
					{
						try
						{
							Total[1].BubbleText = FindPhysicalName(s1);
							if (Total[1].BubbleText == Total[0].BubbleText)
								Total[1].BubbleText = string.Empty;
							Total[1].FloatPossible = true;
						}
						catch
						{
							//no physical name
						}
						try
						{
							Total[2].BubbleText = FindSymbolComment(s1);
							if (Total[2].BubbleText == Total[0].BubbleText)
								Total[2].BubbleText = string.Empty;
							Total[2].FloatPossible = false;
						}
						catch
						{
							//no symbol comment
						}
					}
					if (s2 != "")
					{
						try
						{
							Total[3].BubbleText = FindPhysicalName(s2.Substring(1));
							if (Total[3].BubbleText == Total[0].BubbleText)
								Total[3].BubbleText = string.Empty;
							Total[3].FloatPossible = false;
						}
						catch
						{
							//no physical name
						}
						try
						{
							Total[4].BubbleText = FindSymbolComment(s2.Substring(1));
							if (Total[4].BubbleText == Total[0].BubbleText)
								Total[4].BubbleText = string.Empty;
							Total[4].FloatPossible = false;
						}
						catch
						{
							//no symbol comment
						}
					}
					if (s3 != "")
					{
						try
						{
							Total[5].BubbleText = FindPhysicalName(s3.Substring(1));
							if (Total[5].BubbleText == Total[0].BubbleText)
								Total[5].BubbleText = string.Empty;
							Total[5].FloatPossible = false;
						}
						catch
						{
							//no physical name
						}
						try
						{
							Total[6].BubbleText = FindSymbolComment(s3.Substring(1));
							if (Total[6].BubbleText == Total[0].BubbleText)
								Total[6].BubbleText = string.Empty;
							Total[6].FloatPossible = false;
						}
						catch
						{
							//no symbol comment
						}
					}
				}
				return Total;
			}
		}
		/// <summary>
		/// Rebuilds the display text from the flags. A constant stored as "12" or as "#12" is shown
		/// as "#12" either way, a bit gets its '!', '%' or '@' prefix, an indirect register returns
		/// "@" plus the text at once, and an offset is appended after a comma.
		/// </summary>
		public string SymbolicName
		{
			get
			{
				if (PlcArgType == PlcArgTypeEnum.Auto)
					return "TEMP" + AutoArg;
				string outStr = fArg;
				if (IsType(PlcArgTypeEnum.Constant))
				{
					try
					{
						if (AllNum(fArg))
						{
							Convert.ToInt32 (fArg);
							outStr ="#"+fArg;
						}
						else
						{
							//plain symbolic const
							outStr = fArg;
						}
					}
					catch
					{
						outStr = fArg;
					}
				}
				if (IsType(PlcArgTypeEnum.Register))
				{
					if (PlcArgModifier == PlcArgModifierEnum.IndirectAddress)
						return "@" + fArg;
					else
						outStr = fArg;
				}
				if (IsType(PlcArgTypeEnum.Bit))
				{
					switch(PlcArgModifier)
					{
						case PlcArgModifierEnum.DirectQuery:
							outStr = "!"+fArg;
							break;
						case PlcArgModifierEnum.Difd:
							outStr = "%"+fArg;
							break;
						case PlcArgModifierEnum.Difu:
							outStr = "@"+fArg;
							break;
						default:
							outStr = fArg;
							break;
					}
				}

				if (IsType(PlcArgTypeEnum.Offset) || IsType(PlcArgTypeEnum.OffsetConst))
					outStr = outStr + ',' + fstrOffsetSimbolic;
				return outStr;
			}
		}

		/// <summary>
		/// Every flag combination fits in a byte, since all flags together total 255; Open reads
		/// the fields back in this order.
		/// </summary>
		public void Save(BinaryWriter bw)
		{
			bw.Write ((byte)fPlcArgType);
				bw.Write ((byte)fPlcArgModifier);
			bw.Write (fArg);
			bw.Write(fstrOffsetSimbolic);
		}

		public void Open(BinaryReader br, int fileVersion)
		{
			//			fPlcArgType
			if (fileVersion < 16)
			{
				switch (br.ReadByte())
				{
					case 0:
						fPlcArgType = PlcArgTypeEnum.Constant;
						break;
					case 1:
						fPlcArgType = PlcArgTypeEnum.Bit;
						break;
					case 2:
						fPlcArgType = PlcArgTypeEnum.Register;
						break;
					case 3:
						fPlcArgType = PlcArgTypeEnum.BitAndOffset;
						break;
					case 4:
						fPlcArgType = PlcArgTypeEnum.RegisterAndOffset;
						break;
					case 5:
						fPlcArgType = PlcArgTypeEnum.DoubleConstant;
						break;
					case 6:
						fPlcArgType = PlcArgTypeEnum.BitAndOffsetConst;
						break;
					case 7:
						fPlcArgType = PlcArgTypeEnum.RegisterAndOffsetConst;
						break;
				}
			}
			else
				fPlcArgType = (PlcArgTypeEnum)br.ReadByte();
			bool bCondition = IsType (PlcArgTypeEnum.DoubleConstant) || IsType(PlcArgTypeEnum.Bit) || IsType(PlcArgTypeEnum.Register);
			// A Constant bit read together with DoubleConstant, Bit or Register is cleared.
			if (IsType(PlcArgTypeEnum.Constant) & bCondition)
				fPlcArgType &= ~PlcArgTypeEnum.Constant;
				fPlcArgModifier = (PlcArgModifierEnum)br.ReadByte();
			fArg = br.ReadString();
			// Files below version 4 have no offset string, so the current offset text is kept.
			if (fileVersion >= 4)
				fstrOffsetSimbolic = br.ReadString();
		}

		#region operator (short) definition
		/// <summary>
		/// Parses the resolved name as a decimal Int16, so "0012" gives 12, while "0012.03" throws.
		/// </summary>
		public static explicit operator short (PlcArg pa)
		{
			return Convert.ToInt16 (pa.PhysicalName);
		}
		#endregion
	}
}
