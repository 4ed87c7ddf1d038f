using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace TelmeDor
{
	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom
	}

	public enum TextAlignH
	{
		Left,
		Center,
		Right
	}

	public enum AudioByClick
	{
		None,							
		Up,
		Down,
		Both,
	}

	public enum VELRETORMessageBoxButtons
	{
		OK,
		OKCancel,
		AbortRetryIgnore,
		YesNoCancel,
		YesNo,
		RetryCancel,
		YesNoAll,	
		OKAbort
	}

	/// <summary>
	/// Values match System.Windows.Forms.MessageBoxDefaultButton, so casting between the two keeps
	/// the chosen button.
	/// </summary>
	public enum VELRETORMessageBoxDefaultButton
	{
		Button1 = 0,
		Button2 = 256,	
		Button3 = 512	
	}

	/// <summary>
	/// Values match System.Windows.Forms.MessageBoxIcon, so casting between the two keeps the icon.
	/// </summary>
	public enum VELRETORMessageBoxIcon
	{
		None = 0,
		Hand = 16,		
		Question = 32,	
		Exclamation = 48,	
		Asterisk = 64,
		Warning = Exclamation
	}

	/// <summary>
	/// All three fields share the same four bytes, so writing one reinterprets the bits rather than
	/// converting; ival = -1 reads back as uval 4294967295.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 4)]
	public struct Par
	{
		[FieldOffset(0)] public int ival;
		[FieldOffset(0)] public uint uval;
		[FieldOffset(0)] public float sval; // = real
	}

	public enum CellType
	{
		Label,						// Csak szöveg.
		TextBox,					// Normál számérték beírásra.
		CheckBox,					// A listás valamelyikére "igen",nem állítás.
		ComboBox,					// A listás valamelyikének kiválasztása.
		CheckLabel,					// Checkbox und Markierung.
		LabelString,				// Text only; typing a letter moves on to the next column of another type.
		StaticText = Label,
		EditBox = TextBox,
		Text_Enum = CheckBox
	}

	/// <summary>
	/// After None (-1), members number from 0 in order, so inserting or reordering shifts every
	/// later value.
	/// </summary>
	public enum FormClassEnum
	{																
		None = -1,
		FPos,
		FMix,
		FFST,
		FSbl,
		FText,
		FTextView,
		FGraph,
		FSolidGraph,
		FMop,
		FEdit,
		FWoff2,
		FWoff,
		FToffMill,
		FToffTurn,
		FToolProp,
		FVar33,
		FVar100,
		FVar500,
		FWoffTable,
		FCount,
		FDir,			
		FPLCButtons,
		FVarAll,
		FSio,
		FToffTurn2,
		FSpindle,
		BackGround,
		StatusForm,
		SideForm,
		FRun,
		FHelp,
		FOpen,
		FCalc,
		FVelo,
		FDxf,
		FPhase,
		FSioFull,
		FSettigs,
		FToolTimer,
		FMyVELRETOR,
		FProbe,
		FProbe1,
		FProbe2,
		FProbe3,
		FEditNew,
		FMSSQL,		// For Connect MSSQL Server
		FEnergyM,	// For Energy Monitoring Diagram
		FGrinding,	// For Grinding Length Diagram
		FPlcConst,	// For PlcJob Constant value Maintain
		FPowerOnline, // Energy monitoring online Diagram
		FPowerOffline,  // Energy monitoring offline Diagram
		FHtml,	   
		FRemote,
		FEmail,
		FMacroDialog,
		FProbeTool,
		FCNCsim,
		FPalette,
		FDrillDeep,
		FToolSimple,
		SolveRoHMI,
		FUsersExe,
		FTio,
		FToff,
		Mon,		// PLC editor and monitor
		// Names other forms give the classes above.
		EDITOR = FEdit,
		EDITOR_WND = FEditNew,
		DirectoryWnd = FDir,
		FIOTEST = FSio,
		P_FSYMIOTEST = FSio,
		S_FSYMIO = FSio,
		AnalPickPlc = FSio,
		FullSymPlc = FSioFull,
	}

	public delegate int EventNewWindowExDelegate(
					FormClassEnum iFormClass,
					int iChannelIndex,
					string iComment,
					int param1,
					int param2,
					VELRETORFormPanelBase iFatherForm);

	public struct FData
	{
		public double abcisszadata;				// Célértékek.
		public double ordinatadata;				// Értékek.
	}

	public struct OpenList
	{
		public string fileName;
		public int rowNumber;
		public int repeatNumber;
		public int charNumber;
		public int charNumberCall;
		public int bracketLevel;
	}

	public struct ViewerStruct
	{
		public string strLine;
		public int iCharNumber;
		public int iLineLength;
		public bool IsBracket;
		public List<BracketList> BracketList;
	}

	public struct BracketList
	{
		public bool OpenBracket;
		public int iCharNumber;
	}

	/// <summary>
	/// Each non-zero value is a distinct single bit.
	/// </summary>
	public enum DataButtonState
	{
		None = 0,
		ButtonUp = 2,
		ButtonDownMiddle = 4,
		ButtonDown = 8
	}

}
