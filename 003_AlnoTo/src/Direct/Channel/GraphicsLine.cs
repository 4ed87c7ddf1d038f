namespace AlnoTo.Direct.Channel {
    // GraphicsLine contains the structs and functions for the measurement of the tool and tool movements
    public class GraphicsLine {
        public enum enumGraphState : byte {
            GrClearAuto = 0,
            GrG40, // corresponds to GrDrilling
            GrG53,
            GrParallel,
            GrNoLimit,
            GrDisableSrch,
            GrUnfold,
            GrIENerr,
            /// <summary>
            /// Explicit 10 leaves value 8 unused; GrScopeModeAct and GrScopeModeDual follow as 11
            /// and 12.
            /// </summary>
            GrScopeMode = 10,
            GrScopeModeAct,
            GrScopeModeDual,
        }

        // sGCodeType as struct instead of masked uint
        // structure layout
        // 0000000000       : code    12 bits
        // 0000000000  bit  12: indicates tool movement in traverse mode 

        // 0000000000  bit  13: indicates end of graph
        // 0000000000  bit  14: indicates HHU command or JOG
        // 0000000000  bit  15: indicates TEST
        // 0000000000  bit  16: indicates G40
        // 0000000000  bit  17: indicates rotary axis traverse (count)
        // 0000000000  bit  18: this record is used for debugging messages

        // 0000000000  bit  19: reduced error information (linearized search)
        // 0000000000  bit  20: error information (linear search)

        // 0000000000  bit  21-30: reduced error information on nibbling cutting edge (nibbling difference angle)
        public struct sGCodeType {
            /// <summary>
            /// The low 12 bits hold the G code number (0..4095); the higher bits are single flags.
            /// </summary>
            private const int GraphVectMask_Gcode = 4095; //0x00000FFF;
            private const int GraphVectMask_IsJogMode = 4096; //0x00001000;
            private const int GraphVectMask_IsGraphEndPoint = 8192; //0x00002000;
            private const int GraphVectMask_IsCommandCode = 16384; //0x00004000;
            private const int GraphVectMask_IsTestMode = 32768; //0x00008000;
            private const int GraphVectMask_IsG40Mode = 65536; //0x00010000;
            private const int GraphVectMask_IsRotAxMovPos = 131072; //0x00020000;
            private const int GraphVectMask_IsErrMode = 262144; //0x00040000;
            private const int GraphVectMask_IsScopeMode = 524288; //0x00080000;
            private const int GraphVectMask_IsScopeModeCom = 1048576; //0x00100000;
            private const int GraphVectMask_IsScopeModeDual = 2097152; //0x00200000;
            private const int GraphVectMask_IsRefMode = 4194304; //0x00400000;

            private uint fCode;

            public ushort Gcode {
                get {
                    return (ushort)(fCode & (uint)GraphVectMask_Gcode);
                }
                set {
                    // Clears only the code bits and then ORs in the new value masked to 12 bits,
                    // so flag bits survive; e.g. a value of 4097 is stored as 1.
                    fCode &= ~(uint)GraphVectMask_Gcode;
                    fCode |= (ushort)(value & GraphVectMask_Gcode);
                }
            }

            public bool IsJogMode {
                get {
                    return (fCode & (uint)GraphVectMask_IsJogMode) != 0;
                }
            }

            public bool IsGraphEndPoint {
                get {
                    return (fCode & (uint)GraphVectMask_IsGraphEndPoint) != 0;
                }
            }

            public bool IsCommandCode {
                get {
                    return (fCode & (uint)GraphVectMask_IsCommandCode) != 0;
                }
            }

            public bool IsTestMode {
                get {
                    return (fCode & (uint)GraphVectMask_IsTestMode) != 0;
                }
            }

            public bool IsG40Mode {
                get {
                    return (fCode & (uint)GraphVectMask_IsG40Mode) != 0;
                }
            }

            public bool IsRotAxMovPos {
                get {
                    return (fCode & (uint)GraphVectMask_IsRotAxMovPos) != 0;
                }
            }

            public bool IsErrMode {
                get {
                    return (fCode & (uint)GraphVectMask_IsErrMode) != 0;
                }
            }


            public bool IsScopeMode {
                get {
                    return (fCode & (uint)GraphVectMask_IsScopeMode) != 0;
                }
            }

            public bool IsScopeModeCom {
                get {
                    return (fCode & (uint)GraphVectMask_IsScopeModeCom) != 0;
                }
            }

            public bool IsScopeModeDual {
                get {
                    return (fCode & (uint)GraphVectMask_IsScopeModeDual) != 0;
                }
            }

            public bool IsRefMode {
                get {
                    return (fCode & (uint)GraphVectMask_IsRefMode) != 0;
                }
            }

            public static explicit operator uint(sGCodeType iCodeData) {
                return iCodeData.fCode;
            }
            /// <summary>
            /// Implicit, so a raw uint from the controller can be assigned directly; the bits are
            /// kept unchanged.
            /// </summary>
            public static implicit operator sGCodeType(uint iData) {
                return new sGCodeType() { fCode = iData };
            }

            public static explicit operator int(sGCodeType iCodeData) {
                return (int)iCodeData.fCode;
            }
            /// <summary>
            /// A negative int is reinterpreted bit for bit, so a set sign bit becomes bit 31 of
            /// fCode.
            /// </summary>
            public static implicit operator sGCodeType(int iData) {
                return new sGCodeType() { fCode = (uint)iData };
            }
        }

        // graphic data of vector
        // Structare ist dupliziert für NCTCAD 
        public struct CGraphVector {
            public float X;
            public float Y;
            public float Z;
            public float ToolDirX;
            public float ToolDirY;
            public float ToolDirZ;
            public sGCodeType Code;
            // tool radius
            public int Tool;
            // (puf) (Anzahl Takte / 3,57 = 280nsec)
            public uint Counter;
            // (pufErrGr)
            public int FilePointer;
            // (pufNoiLe)
            public ushort Offset;
            // level 
            public sbyte Level;
        }

        // ******** public functions ************

        // retrieves the vector graphics from the measurement function 
        // this function reads out the entire contents of the static puffers 
        // ioVects : number of vectors requested, on return the received number of vectors 
        // Coords : contains measured vectors 
        public static byte GetGraphVector(int ch, ref int ioVects, ref CGraphVector[] Coords) {
            // In client mode the whole array goes through the remote client; otherwise vectors are
            // fetched one at a time from the local DLL.
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GetCGraphVector(ch, ref ioVects, ref Coords);
            } else {
                byte ret = 0;
                // Coords must hold at least ioVects elements, otherwise indexing throws.
                for (int i = 0; i < ioVects; i++) {
                    ret = GraphicsLineDLL.GetCGraphVector(ch, ref Coords[i]);
                    // A return of 0 means no more vectors; ioVects is reduced to the number
                    // actually read.
                    if (ret == 0) {
                        ioVects = i;
                        break;
                    }
                }
                // Returns 1 if at least one vector was read; with ioVects 0 on entry the loop
                // never runs and 0 is returned.
                if (ioVects > 0) {
                    return 1;
                } else {
                    return 0;
                }
            }
        }

        // Funktion zum Abrufen der Vektorgraphik aus der Messfunktion 
        // ch : logische Kanalnummer (1...n) 
        // oCoords : enthält vermessene Vektoren 
        // Rückgabewert: Vektor des aktuellen Speichers Graphik-Puffers -> Land 
        public static int GetGraphActVect(int iChIdx, ref CGraphVector oCoords) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GetGraphActVect(iChIdx, ref oCoords);
            } else {
                return GraphicsLineDLL.GetGraphActVect(iChIdx, ref oCoords);
            }
        }

        // creates measurement function for puff 
        // ch : logische Kanalnummer (1...n) 
        public static byte ClearGraphPuff(int ch) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.ClearGraphPuff(ch);
            } else {
                return GraphicsLineDLL.ClearGraphPuff(ch);
            }
        }


        // Graphik-Puffer: Abstand des aktuellen Key's zu Push-Pointer in Byte
        public static byte GetGrapPuffDistance(int ch, ref int distance, ref bool wasclear, ref ulong fullpush) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GetGrapPuffDistance(ch, ref distance, ref wasclear, ref fullpush);
            } else {
                return GraphicsLineDLL.GetGrapPuffDistance(ch, ref distance, ref wasclear, ref fullpush);
            }
        }

        // *********** static functions for setting options/graphic puffer ************

        // Graphik-Puffer: Goto auf erstes Element
        // ch : logische Kanalnummer (1...n) 
        public static byte GotoFirstPuffItem(int ch) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GotoFirstPuffItem(ch);
            } else {
                return GraphicsLineDLL.GotoFirstPuffItem(ch);
            }
        }

        // sets graphics option
        // ch : logical channel number (1...n) 
        // index : graphics option type 
        // setstate: 1--> option on 0--> option off 
        // Optiontyp
        // GrCklearAuto = 0,        // Automatic clear after programm start
        // GrG40, // corresponds to GrDrilling      // only show motions with G40
        // GrG53,                       // do nothing with G53 motions
        // GrParallel,                 // GRAFIK parallel
        public static byte SetGraphStates(int ch, enumGraphState index, bool setstate) {
            // The index is passed straight through, so the receiver must accept every
            // enumGraphState value, including the gap at 8.
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.SetGraphStates(ch, index, setstate);
            } else {
                return GraphicsLineDLL.SetGraphStates(ch, index, setstate);
            }
        }

        // gets the graphics option 
        // ch : logische Kanalnummer (1...n) 
        // index : index for graphics option
        // getstate: 1--> option on 0--> option off 
        public static byte GetGraphStates(int ch, enumGraphState index, ref bool getstate) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GetGraphStates(ch, index, ref getstate);
            } else {
                return GraphicsLineDLL.GetGraphStates(ch, index, ref getstate);
            }
        }

        // sets the axis mask for the graphic 
        // ch : logical channel number (1...n) 
        // setXmask : bitmask for Axis X
        // setYmask : bitmask for Axis Y
        // setZmask : bitmask for Axis Z
        public static byte SetGraphAxisMask(int ch, int setXmask, int setYmask, int setZmask) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.SetGraphAxisMask(ch, setXmask, setYmask, setZmask);
            } else {
                return GraphicsLineDLL.SetGraphAxisMask(ch, setXmask, setYmask, setZmask);
            }
        }

        // gets the axis mask for the graphic 
        // ch : logical channel number (1...n) 
        // getXmask : bitmask for Axis X
        // getYmask : bitmask for Axis Y
        // getZmask : bitmask for Axis Z
        public static byte GetGraphAxisMask(int ch, ref int getXmask, ref int getYmask, ref int getZmask) {
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GetGraphAxisMask(ch, ref getXmask, ref getYmask, ref getZmask);
            } else {
                return GraphicsLineDLL.GetGraphAxisMask(ch, ref getXmask, ref getYmask, ref getZmask);
            }
        }

        // gets the Gcode information of actual motion 
        // ch : logical channel number (1...n) 
        // gcode : Default 0 (<>0) Rapid Color now valid  
        //  else not valid 
        public static bool GetGraphActColor(int ch, ref short gcode) {
            // The gcode is only valid when true is returned.
            if (Config.HMIClientMode) {
                return GraphicsLineSerialize.GetGraphActColor(ch, ref gcode);
            } else {
                return GraphicsLineDLL.GetGraphActColor(ch, ref gcode);
            }
        }
    }
}
