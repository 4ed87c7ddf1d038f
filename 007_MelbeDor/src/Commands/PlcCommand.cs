using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// One compiled ladder instruction. An element's CommandList and LogicalSchema create these;
    /// the compiler sums DeltaSp per rung, lists Mnemonic in the code view and calls
    /// InterpreterCode to write the binary record.
    /// </summary>
    public abstract class PlcCommand
    {
        #region opcodes
        // Values that the files give as literals (ADB 231..235, counters 112..120, CTRE 155..157,
        // CMP 141/142, DIFU 81/82, DIFD 91/92, shifts 171..199) stay in the command classes. The
        // named codes below are numbered from 300 in name order: they are not the machine's values.
        public const int ACOS = 300;
        public const int ALR = 301;
        public const int ALRF = 302;
        public const int ALWAYSON = 303;
        public const int ANDW_NON_CON_CON = 304;
        public const int ANDW_NON_CON_REG = 305;
        public const int ANDW_NON_REG_CON = 306;
        public const int ANDW_NON_REG_REG = 307;
        public const int ANDW_OTHER = 308;
        public const int AND_LD = 309;
        public const int ARTL = 310;
        public const int ARTR = 311;
        public const int ASHL = 312;
        public const int ASHR = 313;
        public const int ASIN = 314;
        public const int ATAN = 315;
        public const int BCD = 316;
        public const int BIN = 317;
        public const int CGE = 318;
        public const int CGT = 319;
        public const int CLE = 320;
        public const int CLT = 321;
        public const int CMPX = 322;
        public const int CNE = 323;
        public const int COS = 324;
        public const int CPR = 325;
        public const int CTL = 326;
        public const int CUSTOM = 327;
        public const int DCT = 328;
        public const int DEG = 329;
        public const int DRAIN = 330;
        public const int DVB_NON_CON_CON = 331;
        public const int DVB_NON_CON_REG = 332;
        public const int DVB_NON_REG_CON = 333;
        public const int DVB_NON_REG_REG = 334;
        public const int DVB_OTHER = 335;
        public const int EXP = 336;
        public const int FADD = 337;
        public const int FCMP = 338;
        public const int FDIV = 339;
        public const int FIX = 340;
        public const int FLEQ = 341;
        public const int FLGE = 342;
        public const int FLGT = 343;
        public const int FLLE = 344;
        public const int FLLT = 345;
        public const int FLNE = 346;
        public const int FLT = 347;
        public const int FMUL = 348;
        public const int FSHL = 349;
        public const int FSHR = 350;
        public const int FSUB = 351;
        public const int GPN = 352;
        public const int JME = 353;
        public const int JMP = 354;
        public const int KAMU = 355;
        public const int LD = 356;
        public const int LDNOT = 357;
        public const int LOG = 358;
        public const int MACR = 359;
        public const int MACW = 360;
        public const int MAXW = 361;
        public const int MESDBL = 362;
        public const int MLB = 363;
        public const int MOV = 364;
        public const int MOVETOOL = 365;
        public const int MOVE_COMMAND = 366;
        public const int MOVF = 367;
        public const int MRD = 368;
        public const int MSG = 369;
        public const int MSGF = 370;
        public const int MVN = 371;
        public const int MW = 372;
        public const int NEG = 373;
        public const int NEWADD = 374;
        public const int NEWAND = 375;
        public const int NEWCNT = 376;
        public const int NEWCNTR = 377;
        public const int NEWDIV = 378;
        public const int NEWMUL = 379;
        public const int NEWOR = 380;
        public const int NEWSUB = 381;
        public const int NEWTIMER = 382;
        public const int NEWXOR = 383;
        public const int ORW = 384;
        public const int OR_LD = 385;
        public const int OUT = 386;
        public const int OUTNOT = 387;
        public const int PWR = 388;
        public const int RAD = 389;
        public const int REGW = 390;
        public const int REM = 391;
        public const int REMF = 392;
        public const int RESET = 393;
        public const int RET = 394;
        public const int REVERSIBLE = 395;
        public const int RLNC = 396;
        public const int ROT = 397;
        public const int RRNC = 398;
        public const int SBB = 399;
        public const int SBN = 400;
        public const int SBS = 401;
        public const int SCHW = 402;
        public const int SCP = 403;
        public const int SECTION = 404;
        public const int SET = 405;
        public const int SHTR = 406;
        public const int SIN = 407;
        public const int SQRT = 408;
        public const int TAN = 409;
        public const int TIMER = 410;
        public const int TMD = 411;
        public const int TMR = 412;
        public const int TPULSE = 413;
        #endregion

        /// <summary>
        /// Address operand; null for the commands built from a line number only (AND LD, OR LD,
        /// KAMU).
        /// </summary>
        protected PlcArg fStringAddress;
        /// <summary>
        /// The element passes its result on to the element at its right.
        /// </summary>
        protected bool fTail;
        /// <summary>
        /// The differentiated (edge-triggered) form of the instruction.
        /// </summary>
        protected bool fIsDifferentiated;
        /// <summary>
        /// Change of the logic stack depth: +1 for a load, -1 for an output or a block join.
        /// </summary>
        protected int fDeltaSp;
        private int fLineNumber;
        private int fCommandNumber = -1;

        public PlcCommand(int nrLine)
        {
            fLineNumber = nrLine;
        }

        public PlcCommand(bool iTail, PlcArg addr, int nrLine)
        {
            fTail = iTail;
            fStringAddress = addr;
            fLineNumber = nrLine;
        }

        public int LineNumber { get { return fLineNumber; } }

        public int DeltaSp { get { return fDeltaSp; } }

        public bool Tail { get { return fTail; } }

        /// <summary>
        /// Number of the record written for this command; set after InterpreterCode.
        /// </summary>
        public int CommandNumber
        {
            get { return fCommandNumber; }
            set { fCommandNumber = value; }
        }

        /// <summary>
        /// Instruction name; each concrete command gives its own.
        /// </summary>
        public virtual string MnemonicCommandName { get { return ""; } }

        /// <summary>
        /// The command name and its address; commands without an address, or with the unset
        /// placeholder "0000.00" (DRAIN, END, RET, SEC), show the name alone.
        /// </summary>
        public virtual string Mnemonic
        {
            get
            {
                if ((object)fStringAddress == null || fStringAddress.SymbolicName == "0000.00")
                    return MnemonicCommandName;
                return MnemonicCommandName + " " + fStringAddress.SymbolicName;
            }
        }

        /// <summary>
        /// Writes the command's record; each concrete command chooses its code and calls CreateCode.
        /// </summary>
        public virtual void InterpreterCode(CommandArg ca)
        {
        }

        /// <summary>
        /// Writes a one-operand record: the address with its offset and the differentiated and
        /// tail flags; every other slot is zero or None.
        /// </summary>
        public virtual void CreateCode(CommandArg ca, int code)
        {
            ca.Save(code, this.fStringAddress.BinaryCodedAddress, this.fStringAddress.Mask, 0, this.fStringAddress.PlcArgType, this.fStringAddress.PlcArgModifier,
                0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None,
                0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None,
                    0, this.fIsDifferentiated, this.fStringAddress.Offset, 0, 0,
                    this.fStringAddress.DoubleConstant, 0, 0,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    this.fTail);
        }

        /// <summary>
        /// A right-hand command ends a rung (outputs, jumps, right-hand boxes).
        /// </summary>
        public virtual bool IsRightHandCommand { get { return false; } }

        /// <summary>
        /// Placeholder of the upper inputs of a box with several inputs; removed before the code
        /// is written.
        /// </summary>
        public virtual bool IsKamu { get { return false; } }

        /// <summary>
        /// True when the edge ends a rung: a right-hand command, or a command that gets a drain
        /// because it has no tail.
        /// </summary>
        public virtual bool DrainAndRightHand(Edge e)
        {
            return IsRightHandCommand || ((this as InsertDrainIfNoTailCmd) != null && !fTail);
        }

        /// <summary>
        /// Folds the next command into this one; null means the two stay separate.
        /// </summary>
        public virtual PlcCommand Merge(PlcCommand newLine)
        {
            return null;
        }

        /// <summary>
        /// Jump or subroutine number of jump-type commands; -1 for all others.
        /// </summary>
        public virtual int JumpNumber { get { return -1; } }

        /// <summary>
        /// Receives the index of the command a jump or subroutine call goes to.
        /// </summary>
        public virtual void SetWife(int w)
        {
        }
    }
}
