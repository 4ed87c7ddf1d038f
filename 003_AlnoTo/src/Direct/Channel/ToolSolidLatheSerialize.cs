/*
 * Wraps numbered remote calls that read and write the parameters of a lathe solid tool, each
 * addressed by a channel index and an offset index. Each public method builds a fixed-layout
 * struct, calls one of its Init variants to fill in the method ID, the parameter count and the
 * direction and length header of each parameter, copies its inputs into the data fields, and
 * passes the struct by ref to VELRETORInternal.Interface.TransferData. After a successful transfer
 * it copies the output fields into the caller's ref parameters and returns Return_Data. If
 * TransferData returns false, the method returns -1 and leaves the outputs unchanged. A getter and
 * its setter share one struct and differ only in the method ID and in whether the value header is
 * marked d_out or d_in.
 */
namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Holds no instance state, and all public members are static. The static method ID table below
    /// is the only data shared between calls, and the nested structs read it inside their Init
    /// methods.
    /// </summary>
    class ToolSolidLatheSerialize
    {
        /// <summary>
        /// Method IDs come in pairs: an odd number for the getter and the next even number for the
        /// matching setter, from 71701/71702 for the whole record to 71723/71724 for LengthExtraE.
        /// The nested struct names quote the range of IDs they carry. These fields are static but
        /// not readonly, so assigning to one changes the ID that every later call of that kind
        /// sends.
        /// </summary>
        static uint M_GetToolSolidLathe_AllData = 71701;
        static uint M_SetToolSolidLathe_AllData = 71702;
        static uint M_GetToolSolidLathe_Type = 71703;
        static uint M_SetToolSolidLathe_Type = 71704;
        static uint M_GetToolSolidLathe_Dir = 71705;
        static uint M_SetToolSolidLathe_Dir = 71706;
        static uint M_GetToolSolidLathe_TypeSub = 71707;
        static uint M_SetToolSolidLathe_TypeSub = 71708;
        static uint M_GetToolSolidLathe_Thickness = 71709;
        static uint M_SetToolSolidLathe_Thickness = 71710;
        static uint M_GetToolSolidLathe_Diameter = 71711;
        static uint M_SetToolSolidLathe_Diameter = 71712;
        static uint M_GetToolSolidLathe_FormAngle = 71713;
        static uint M_SetToolSolidLathe_FormAngle = 71714;
        static uint M_GetToolSolidLathe_CutWidth = 71715;
        static uint M_SetToolSolidLathe_CutWidth = 71716;
        static uint M_GetToolSolidLathe_CutLength = 71717;
        static uint M_SetToolSolidLathe_CutLength = 71718;
        static uint M_GetToolSolidLathe_LengthExtraC = 71719;
        static uint M_SetToolSolidLathe_LengthExtraC = 71720;
        static uint M_GetToolSolidLathe_LengthExtraD = 71721;
        static uint M_SetToolSolidLathe_LengthExtraD = 71722;
        static uint M_GetToolSolidLathe_LengthExtraE = 71723;
        static uint M_SetToolSolidLathe_LengthExtraE = 71724;
        /// <summary>
        /// Stands alone, with no getter partner, and is used only by the s_71725 struct and
        /// SetImport.
        /// </summary>
        static uint M_SetToolSolidLathe_ImportStartStop = 71725;

        /// <summary>
        /// Carries the get/set call for the tool type enum, IDs 71703 and 71704. Sequential layout
        /// keeps the fields in declared order, so each parameter is a header followed directly by
        /// its data. Reordering, inserting or removing fields changes the block that TransferData
        /// receives.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_71703_71704
        {
            /// <summary>
            /// Receives the method ID and the parameter count. NumOfParams counts only the
            /// parameters that have a header, never this entry itself.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// Every parameter has the same form: a header with its direction and byte length,
            /// followed by the data field it describes.
            /// </summary>
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// Takes the enum type directly. Init declares its length as sizeof(int), so it fills
            /// one int-sized slot.
            /// </summary>
            public ToolSolid.eToolSolidType Value_Data;
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// Init presets this to -1 before every transfer. A caller therefore sees -1 here
            /// unless the transfer writes another value.
            /// </summary>
            public int Return_Data;

            /// <summary>
            /// Init must run first because it resets Value_Head.Dir to d_in. The direction is
            /// switched to d_out afterwards, so the value comes back from the call.
            /// </summary>
            public void InitGetType()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_Type;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            /// <summary>
            /// Behaves like InitGetType but uses the odd-plus-one setter ID, and the value stays an
            /// input.
            /// </summary>
            public void InitSetType()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_Type;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            /// <summary>
            /// Shared header setup. It sets everything except the method ID, so a buffer used with
            /// only Init would still carry a zero MethodID from construction.
            /// </summary>
            void Init()
            {
                // Four counts chIndex, offsetIndex, Value and Return, which are the four
                // parameters that have headers.
                MethodID.NumOfParams = 4;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = sizeof(int);
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(int);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Value defaults to an input here. The public Init wrappers decide the final
                // direction.
                Value_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(bool);
                // -1 is the same value the public methods return when TransferData fails, so both
                // outcomes look alike to a caller.
                Return_Data = -1;
            }
        };
        /// <summary>
        /// Same layout and call sequence as s_71703_71704, but Value_Data holds the
        /// ToolSolidLathe.eSolidToolDir enum, for IDs 71705 and 71706.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_71705_71706
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// Still declared as an int-sized slot in Init, just like the tool type enum.
            /// </summary>
            public ToolSolidLathe.eSolidToolDir Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            /// <summary>
            /// Example: the resulting buffer carries MethodID 71705 with Value_Head.Dir set to
            /// d_out, so only chIndex and offsetIndex go in as inputs.
            /// </summary>
            public void InitGetToolDir()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_Dir;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetToolDir()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_Dir;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            /// <summary>
            /// Same as the Init in the previous struct. The headers are kept separate per struct
            /// because each struct has its own Value_Data type.
            /// </summary>
            void Init()
            {
                MethodID.NumOfParams = 4;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = sizeof(int);
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(int);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(bool);
                Return_Data = -1;
            }
        };
        /// <summary>
        /// Carries the sub-type as a plain int, for IDs 71707 and 71708. Its layout otherwise
        /// matches the two enum structs.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_71707_71708
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// A raw int with no enum. Any int the caller passes is copied as-is.
            /// </summary>
            public int Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void InitGetToolTypeSub()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_TypeSub;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetToolTypeSub()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_TypeSub;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            void Init()
            {
                MethodID.NumOfParams = 4;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = sizeof(int);
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(int);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Value_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(bool);
                Return_Data = -1;
            }
        };


        /// <summary>
        /// One struct serves every double-valued quantity, IDs 71709 to 71724: thickness, diameter,
        /// form angle, cut width, cut length and the three extra lengths. Only the method ID and
        /// the direction of Value_Head differ between its Init methods.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_71709_71724
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// An eight-byte double, matching the sizeof(double) length that Init writes into
            /// Value_Head.
            /// </summary>
            public double Value_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            /// <summary>
            /// Each Init pair below follows one pattern: call Init, put in the ID, then mark
            /// Value_Head d_out for a get or d_in for a set.
            /// </summary>
            public void InitGetThickness()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_Thickness;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetThickness()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_Thickness;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            public void InitGetCutLength()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_CutLength;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetCutLength()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_CutLength;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            public void InitGetCutWidth()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_CutWidth;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetCutWidth()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_CutWidth;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            public void InitGetFormAngle()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_FormAngle;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetFormAngle()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_FormAngle;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            /// <summary>
            /// Example: InitGetDiameter leaves MethodID 71711, NumOfParams 4 and Value_Head set to
            /// d_out with length 8. InitSetDiameter differs only in MethodID 71712 and d_in.
            /// </summary>
            public void InitGetDiameter()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_Diameter;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetDiameter()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_Diameter;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            public void InitGetLengthExtraC()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_LengthExtraC;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetLengthExtraC()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_LengthExtraC;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            public void InitGetLengthExtraD()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_LengthExtraD;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetLengthExtraD()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_LengthExtraD;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            public void InitGetLengthExtraE()
            {
                Init();
                MethodID.MethodID = M_GetToolSolidLathe_LengthExtraE;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
            }
            public void InitSetLengthExtraE()
            {
                Init();
                MethodID.MethodID = M_SetToolSolidLathe_LengthExtraE;
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
            /// <summary>
            /// Matches the integer structs' Init except that the value length is sizeof(double), 8
            /// bytes instead of 4.
            /// </summary>
            void Init()
            {
                MethodID.NumOfParams = 4;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = sizeof(int);
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(int);
                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Must stay in step with the double Value_Data field. A wrong length would
                // misdescribe the slot that follows the header.
                Value_Head.Length = sizeof(double);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(bool);
                Return_Data = -1;
            }
        };

        /// <summary>
        /// Carries the whole record in one call, IDs 71701 and 71702. It has eleven value
        /// parameters, laid out in the order tool type, direction, sub-type, then eight doubles.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_71701_71702
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData chIndex_Head;
            public int chIndex_Data;
            public InterfaceConfig.sParData offsetIndex_Head;
            public int offsetIndex_Data;
            /// <summary>
            /// As in the single-value structs, each header sits directly before its data field. The
            /// order of these fields is the order of parameters in the call.
            /// </summary>
            public InterfaceConfig.sParData ToolType_Head;
            public ToolSolid.eToolSolidType ToolType;
            public InterfaceConfig.sParData ToolDir_Head;
            public ToolSolidLathe.eSolidToolDir ToolDir;
            public InterfaceConfig.sParData ToolTypeSub_Head;
            public int ToolTypeSub;
            public InterfaceConfig.sParData Thickness_Head;
            public double Thickness;
            public InterfaceConfig.sParData Diameter_Head;
            public double Diameter;
            public InterfaceConfig.sParData FormAngle_Head;
            public double FormAngle;
            public InterfaceConfig.sParData CutWidth_Head;
            public double CutWidth;
            public InterfaceConfig.sParData CutLength_Head;
            public double CutLength;
            public InterfaceConfig.sParData LengthC_Head;
            public double LengthC;
            public InterfaceConfig.sParData LengthD_Head;
            public double LengthD;
            public InterfaceConfig.sParData LengthE_Head;
            public double LengthE;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            /// <summary>
            /// Unlike the other structs, this Init already selects the getter ID and marks all
            /// eleven values as d_out. InitGetAll therefore needs nothing more.
            /// </summary>
            void Init()
            {
                MethodID.MethodID = M_GetToolSolidLathe_AllData;
                // Fourteen equals chIndex plus offsetIndex plus the eleven values plus Return.
                MethodID.NumOfParams = 14;
                chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIndex_Head.Length = sizeof(int);
                offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offsetIndex_Head.Length = sizeof(int);
                ToolType_Head.Dir = InterfaceConfig.eDataDir.d_out;
                ToolType_Head.Length = sizeof(int);
                ToolDir_Head.Dir = InterfaceConfig.eDataDir.d_out;
                ToolDir_Head.Length = sizeof(int);
                ToolTypeSub_Head.Dir = InterfaceConfig.eDataDir.d_out;
                ToolTypeSub_Head.Length = sizeof(int);
                Thickness_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Thickness_Head.Length = sizeof(double);
                Diameter_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Diameter_Head.Length = sizeof(double);
                FormAngle_Head.Dir = InterfaceConfig.eDataDir.d_out;
                FormAngle_Head.Length = sizeof(double);
                CutWidth_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CutWidth_Head.Length = sizeof(double);
                CutLength_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CutLength_Head.Length = sizeof(double);
                LengthC_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LengthC_Head.Length = sizeof(double);
                LengthD_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LengthD_Head.Length = sizeof(double);
                LengthE_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LengthE_Head.Length = sizeof(double);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(bool);
                Return_Data = -1;
            }
            /// <summary>
            /// The getter form is just the default that Init sets up.
            /// </summary>
            public void InitGetAll()
            {
                Init();
            }
            /// <summary>
            /// Starts from the getter setup, then overrides the ID and turns all eleven value
            /// headers into inputs. The lengths set by Init carry over unchanged.
            /// </summary>
            public void InitSetAll()
            {
                Init();
                // Has to come after Init, because Init writes the getter ID 71701.
                MethodID.MethodID = M_SetToolSolidLathe_AllData;
                ToolType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ToolDir_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ToolTypeSub_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Thickness_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Diameter_Head.Dir = InterfaceConfig.eDataDir.d_in;
                FormAngle_Head.Dir = InterfaceConfig.eDataDir.d_in;
                CutWidth_Head.Dir = InterfaceConfig.eDataDir.d_in;
                CutLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                LengthC_Head.Dir = InterfaceConfig.eDataDir.d_in;
                LengthD_Head.Dir = InterfaceConfig.eDataDir.d_in;
                LengthE_Head.Dir = InterfaceConfig.eDataDir.d_in;
            }
        };
        /// <summary>
        /// Buffer for the single import start/stop call, ID 71725. It has no channel or offset
        /// index, only one flag and the return value.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_71725
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Stop_Head;
            /// <summary>
            /// Marshals the bool as one unsigned byte. This matches the header length of
            /// sizeof(bool), which is 1 in C#.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool Stop_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;


            /// <summary>
            /// Public, unlike the private Init of the other structs, because there is only one form
            /// of this call.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetToolSolidLathe_ImportStartStop;
                // Two counts the Stop flag and Return.
                MethodID.NumOfParams = 2;
                Stop_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Stop_Head.Length = sizeof(bool);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(bool);
                Return_Data = -1;
            }
        };

        /// <summary>
        /// Reads the tool type of the tool addressed by chIndex and offsetIndex. Value is written
        /// only after a successful transfer.
        /// </summary>
        public static int GetType(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value)
        {
            // A new struct starts with every field zeroed, so the headers are valid only once the
            // Init call below has run.
            s_71703_71704 Buff = new s_71703_71704();
            // Must run before the data fields are filled. Init does not touch chIndex_Data or
            // offsetIndex_Data, but it sets every header these fields depend on.
            Buff.InitGetType();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            // Passes the buffer by ref so the transfer works on this same struct. On failure the
            // method returns -1 at once, and the ref output keeps the caller's prior value.
            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            // The value comes from Value_Data after the transfer. The code relies on the call
            // filling the d_out field.
            Value = Buff.Value_Data;
            // Returns the status that the call put into the buffer. It stays at the preset -1 if
            // the transfer leaves it unchanged.
            return Buff.Return_Data;
        }
        /// <summary>
        /// Writes a new tool type. Unlike the getter, it copies Value into the buffer before the
        /// transfer and reads nothing back except Return_Data.
        /// </summary>
        public static int SetType(int chIndex, int offsetIndex, ToolSolid.eToolSolidType Value)
        {
            s_71703_71704 Buff = new s_71703_71704();
            Buff.InitSetType();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            // Filled before TransferData because InitSetType marked this parameter d_in.
            Buff.Value_Data = Value;

            // A false transfer gives -1, the same as the preset Return_Data, so the caller cannot
            // tell these two cases apart by the return value.
            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Same get sequence as GetType, applied to the tool direction enum with MethodID 71705.
        /// </summary>
        public static int GetToolDir(int chIndex, int offsetIndex, ref ToolSolidLathe.eSolidToolDir Value)
        {
            s_71705_71706 Buff = new s_71705_71706();
            Buff.InitGetToolDir();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            Value = Buff.Value_Data;
            return Buff.Return_Data;
        }
        /// <summary>
        /// Same set sequence as SetType, sending the direction enum with MethodID 71706.
        /// </summary>
        public static int SetToolDir(int chIndex, int offsetIndex, ToolSolidLathe.eSolidToolDir Value)
        {
            s_71705_71706 Buff = new s_71705_71706();
            Buff.InitSetToolDir();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Reads the sub-type as a plain int through MethodID 71707.
        /// </summary>
        public static int GetToolTypeSub(int chIndex, int offsetIndex, ref int Value)
        {
            s_71707_71708 Buff = new s_71707_71708();
            Buff.InitGetToolTypeSub();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            Value = Buff.Value_Data;
            return Buff.Return_Data;
        }
        /// <summary>
        /// Sends any int sub-type through MethodID 71708. This method does not check its range.
        /// </summary>
        public static int SetToolTypeSub(int chIndex, int offsetIndex, int Value)
        {
            s_71707_71708 Buff = new s_71707_71708();
            Buff.InitSetToolTypeSub();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// The first of the double getters. Each one differs from the others only in the InitGet
        /// call that chooses its method ID.
        /// </summary>
        public static int GetThickness(int chIndex, int offsetIndex, ref double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetThickness();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            Value = Buff.Value_Data;
            return Buff.Return_Data;
        }
        /// <summary>
        /// The matching double setter. The value is copied into Value_Data before the transfer.
        /// </summary>
        public static int SetThickness(int chIndex, int offsetIndex, double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetThickness();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Reads the diameter through MethodID 71711. Value changes only on a successful transfer.
        /// </summary>
        public static int GetDiameter(int chIndex, int offsetIndex, ref double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetDiameter();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            Value = Buff.Value_Data;
            return Buff.Return_Data;
        }
        public static int SetDiameter(int chIndex, int offsetIndex, double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetDiameter();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Same get pattern as the other doubles. Here the output parameter is named oValue, and
        /// the call uses MethodID 71715.
        /// </summary>
        public static int GetCutWidth(int chIndex, int offsetIndex, ref double oValue)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetCutWidth();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            oValue = Buff.Value_Data;
            return Buff.Return_Data;
        }
        /// <summary>
        /// Sends iValue as the cut width through MethodID 71716.
        /// </summary>
        public static int SetCutWidth(int chIndex, int offsetIndex, double iValue)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetCutWidth();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = iValue;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Reads the cut length through MethodID 71717, using the shared double struct.
        /// </summary>
        public static int GetCutLength(int chIndex, int offsetIndex, ref double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetCutLength();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            Value = Buff.Value_Data;
            return Buff.Return_Data;
        }
        public static int SetCutLength(int chIndex, int offsetIndex, double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetCutLength();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Reads the form angle through MethodID 71713. The angle is passed as a raw double with no
        /// unit conversion.
        /// </summary>
        public static int GetFormAngle(int chIndex, int offsetIndex, ref double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetFormAngle();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            Value = Buff.Value_Data;
            return Buff.Return_Data;
        }
        public static int SetFormAngle(int chIndex, int offsetIndex, double Value)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetFormAngle();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// The output parameter oNoseRadWear receives the LengthExtraC value, MethodID 71719. The
        /// code applies no meaning other than copying Value_Data.
        /// </summary>
        public static int GetLengthExtraC(int chIndex, int offsetIndex, ref double oNoseRadWear)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetLengthExtraC();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            oNoseRadWear = Buff.Value_Data;
            return Buff.Return_Data;
        }
        /// <summary>
        /// Sends iNoseRadWear as the LengthExtraC value, MethodID 71720.
        /// </summary>
        public static int SetLengthExtraC(int chIndex, int offsetIndex, double iNoseRadWear)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetLengthExtraC();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = iNoseRadWear;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Same as GetLengthExtraC but with MethodID 71721 for LengthExtraD.
        /// </summary>
        public static int GetLengthExtraD(int chIndex, int offsetIndex, ref double oNoseRadWear)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetLengthExtraD();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            oNoseRadWear = Buff.Value_Data;
            return Buff.Return_Data;
        }
        public static int SetLengthExtraD(int chIndex, int offsetIndex, double iNoseRadWear)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetLengthExtraD();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = iNoseRadWear;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Same as GetLengthExtraC but with MethodID 71723 for LengthExtraE.
        /// </summary>
        public static int GetLengthExtraE(int chIndex, int offsetIndex, ref double oNoseRadWear)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitGetLengthExtraE();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            oNoseRadWear = Buff.Value_Data;
            return Buff.Return_Data;
        }
        /// <summary>
        /// Sends the LengthExtraE value through MethodID 71724. It is the last of the paired IDs.
        /// </summary>
        public static int SetLengthExtraE(int chIndex, int offsetIndex, double iNoseRadWear)
        {
            s_71709_71724 Buff = new s_71709_71724();
            Buff.InitSetLengthExtraE();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.Value_Data = iNoseRadWear;

            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }

        /// <summary>
        /// Reads all eleven values in one transfer instead of eleven separate calls. The parameter
        /// order does not follow the struct order exactly: cut width comes before cut length in
        /// both.
        /// </summary>
        public static int GetAllData(int chIndex, int offsetIndex,
            ref ToolSolid.eToolSolidType oToolType, ref ToolSolidLathe.eSolidToolDir oToolDir, ref int oToolSubType,
            ref double oThickness, ref double oDiameter, ref double oFormAngle,
            ref double oCutWidth, ref double oCutLength,
            ref double oExtraC, ref double oExtraD, ref double oAngleBottom)
        {
            s_71701_71702 Buff = new s_71701_71702();
            // Gives MethodID 71701, with every value header marked d_out.
            Buff.InitGetAll();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;

            // On failure none of the eleven outputs is assigned, so the caller's variables keep
            // their earlier values.
            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            // Each output is matched to its buffer field by name, not by position, so the order of
            // these assignments does not matter.
            oToolType = Buff.ToolType;
            oToolDir = Buff.ToolDir;
            oToolSubType = Buff.ToolTypeSub;
            oThickness = Buff.Thickness;
            oDiameter = Buff.Diameter;
            oCutLength = Buff.CutLength;
            oCutWidth = Buff.CutWidth;
            oFormAngle = Buff.FormAngle;
            oExtraC = Buff.LengthC;
            oExtraD = Buff.LengthD;
            // oAngleBottom receives the LengthE field, which is the same slot that GetLengthExtraE
            // reads.
            oAngleBottom = Buff.LengthE;
            return Buff.Return_Data;
        }
        /// <summary>
        /// Writes all eleven values in one transfer. Every field is sent, so a value the caller
        /// does not mean to change still has to be supplied.
        /// </summary>
        public static int SetAllData(int chIndex, int offsetIndex,
            ToolSolid.eToolSolidType iToolType, ToolSolidLathe.eSolidToolDir iToolDir, int iToolSubType,
            double iThickness, double iInnerDia, double iFormAngle,
            double iCutWidth, double iCutLength,
            double iExtraC, double iExtraD, double iAngleBottom)
        {
            s_71701_71702 Buff = new s_71701_71702();
            // Gives MethodID 71702 with all value headers marked d_in, so every field assigned
            // below is an input.
            Buff.InitSetAll();

            Buff.chIndex_Data = chIndex;
            Buff.offsetIndex_Data = offsetIndex;
            Buff.ToolType = iToolType;
            Buff.ToolDir = iToolDir;
            Buff.ToolTypeSub = iToolSubType;
            Buff.Thickness = iThickness;
            // iInnerDia fills the Diameter slot, the same one that SetDiameter writes.
            Buff.Diameter = iInnerDia;
            Buff.CutLength = iCutLength;
            Buff.CutWidth = iCutWidth;
            Buff.FormAngle = iFormAngle;
            Buff.LengthC = iExtraC;
            Buff.LengthD = iExtraD;
            // iAngleBottom fills the LengthE slot, matching the way GetAllData maps oAngleBottom.
            Buff.LengthE = iAngleBottom;
            // All fields are filled before this point. The transfer sends the buffer as assembled,
            // and only Return_Data is read afterwards.
            if (!VELRETORInternal.Interface.TransferData(ref Buff))
                return -1;

            return Buff.Return_Data;
        }
        /// <summary>
        /// Sends a single flag with MethodID 71725. It carries no channel or offset index, so it
        /// does not address any particular tool.
        /// </summary>
        public static int SetImport(bool iStop)
        {
            s_71725 Buff = new s_71725();
            Buff.Init();

            // Set after Init because Init writes only headers, the method ID and Return_Data,
            // never this flag.
            Buff.Stop_Data = iStop;
            // Follows the same failure rule as every other method: a false transfer gives -1.
            if (!VELRETORInternal.Interface.TransferData(ref Buff)) return -1;

            // Returns the status from the call, or the preset -1 if the transfer did not overwrite
            // it.
            return Buff.Return_Data;
        }
    }
}
