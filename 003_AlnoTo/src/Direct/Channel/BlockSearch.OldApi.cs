using System;
using System.Runtime.InteropServices;


namespace AlnoTo.Direct.Channel
{
    public partial class BlockSearch
    {

        // stellt Blocksuche für den Wiederanlauf ein
        //  ch ist der logische Kanalindex
        //  aut ist der logische Automatenindex
        //  program ist der Dateiname
        //  charnumber ist der NC-Satz, in dem gesucht wird
        //  linelength ist die Zeilenlänge von charnumber
        //  iternumber ist die Iterationsnummer desNC-satzes
        //  Rückgabe der Blocksuchtypen, siehe Klasse BlockSearch
        public static byte SetProgramSearch(byte ch, int aut, string program, int charnumber, ushort linelength, byte iternumber)
        {
            // The serializer returns int; only the low byte survives this cast, so a result above
            // 255 arrives truncated.
            return (byte)BlockSearchSerialize.SetProgramSearch(ch, aut, program, charnumber, linelength, iternumber);
        }

        // stellt den aktuellen Suchtype ein
        //  ch ist der logische Kanalindex
        //  aut ist der logische Automatenindex
        //  searchstate ist der gewünschte Blocksuchmodus, ( NotActive, WithProtok, WithoutProtok, Reorgani, SupportMode )
        //  Rückgabe 1 für ID
        //  ansonsten ist Fehler-Nr. .. siehe Message.bas
        public static int SetProgramSearchState(byte ch, int aut, byte searchstate)
        {
            // Returns 0 when the transfer itself fails, which callers cannot tell apart from a
            // controller error code of 0.
            return BlockSearchSerialize.SetProgramSearchState(ch, aut, searchstate);
        }

        // gibt den aktuellen Suchtype zurück
        // ch ist der logische Kanalindex
        // aut ist der logische Automatenindex
        // searchstate ist der aktuelle Blocksuchmodus, ( NotActive, WithProtok, WithoutProtok, Reorgani )
        // Rückgabe 1 für ID
        // ansonsten ist Fehler-Nr. .. siehe Message.bas
        public static int GetProgramSearchState(byte ch, int aut, ref byte searchstate)
        {
            // On a failed transfer searchstate keeps the value passed in, because it is only
            // written back after a successful transfer.
            return BlockSearchSerialize.GetProgramSearchState(ch, aut, ref  searchstate);
        }


        // stellt die NC-Sätze für den Wiederanlauf ein
        //  ch ist der logische Kanalindex
        //  blocks ist die Serie der NC-Sätze, die bei der Blocksuche angefahren werden
        // Rückgabe weiterer Sätze z.B. bei Nibbling-Operationen
        public static char SetProgramSearchRetsBlocks(byte ch, string blocks, string blocksPos, bool end)
        {
            // Returns character 0 when the transfer fails.
            return BlockSearchSerialize.SetProgramSearchRetsBlocks(ch, blocks, blocksPos, end);
        }

        // gibt die für Blocksuche notwendigen Daten zurück
        //  ch ist der logische Kanalindex
        //  SrchData ist die Datenstruktur
        // Rückgabe fehlernummer
        public static byte GetProgramSearchMST(byte ch, ref ChSearchDatas SrchData)
        {
            // SrchData is passed by ref, so the data filled in by the serializer reaches the caller.
            return BlockSearchSerialize.GetProgramSearchMST(ch, ref SrchData);
        }
        // gibt die Daten der Spindel SpPhyIndex zurück
        //  ch ist der logische Kanalindex
        //  SpPhyIndex ist die phys. Spindelnummer  
        //  SpindleData ist die Datenstruktur
        // Rückgabe fehlernummer
        public static byte GetProgramSearchSpindleData(byte ch, int SpPhyIndex, ref ChSearchSpData SpindleData)
        {
            // SpindleData is passed by ref, so the data read back reaches the caller's struct.
            return BlockSearchSerialize.GetProgramSearchSpindleData(ch, SpPhyIndex, ref SpindleData);
        }

        // gibt die Daten der Trajektorie zurück
        //  ch ist der logische Kanalindex
        //  Remain ist die Datenstruktur
        // Rückgabe fehlernummer
        public static byte GetProgramSearchRemainPath(byte ch, ref ChSearchRemainPath Remain)
        {
            // Remain is passed by ref, so the filled path data reaches the caller.
            return BlockSearchSerialize.GetProgramSearchRemainPath(ch, ref Remain);
        }

        // Interpreterdaten
        public static int GetProgramIntdData(byte ch, int iItemIndex, bool iLastToolChange, ref string oFileName, ref int oFilePtrIntd, ref int oIntdLineLen, ref byte oIterNum)
        {
            // The serializer works on an int iteration number; it is widened here and cut back to
            // a byte afterwards, so values above 255 lose their high bits.
            int iterNum = oIterNum;
            int iRetVal = BlockSearchSerialize.GetProgramIntdData(ch, iItemIndex, iLastToolChange, ref oFileName, ref oFilePtrIntd, ref oIntdLineLen, ref iterNum);
            // Written back even when the transfer fails, in which case the serializer leaves
            // iterNum unchanged and the caller gets its own value back.
            oIterNum = (byte)iterNum;
            return iRetVal;
        }



        // bei der Addition all dieser Bits können verschiedene Suchtypen angegeben werden
        //   bitwise ablegen

        public enum SearchType : int
        {
            /// <summary>
            /// The flags occupy the top three bits of an int, so they can be ORed with a value held
            /// in the lower bits.
            /// </summary>
            Normal = 0x0000000,
            StopRun = 0x40000000,
            Momentary = 0x20000000,
            /// <summary>
            /// 0x80000000 does not fit in a positive int; unchecked turns it into the sign bit,
            /// which makes Auxiliary negative.
            /// </summary>
            Auxiliary = unchecked((int)0x80000000),
        }

        // Typ der Blocksuche / State for reference retracting
        public enum BlockSearchType : byte
        {
            /// <summary>
            /// The numeric order is what gets sent as the searchstate byte, so reordering members
            /// changes the protocol.
            /// </summary>
            NotActive,      // no Program Search
            WithProtok,     // Program Search with auto protocol Simulation (cycle)
            WithoutProtok,  // Program Search without auto protocol Simulation (cycle)
            Reorgani,       // before autostart for retracting with further modifications
            SupportMode,    // for SVBG Support-Aktivierung aus Pgm-TestNavi
        }


        // structures

        // struct for M/S/T-Funktions
        [Serializable]
        public struct ChSearchDatas
        {
            // Mfunction-word *
            public Byte Mwordbits;
            public void SetSwitchOnD()
            {
                Mwordbits |= (byte)(MWordBits.SwitchOnD);
            }
            public void SetSwitchOnF()
            {
                Mwordbits |= (byte)(MWordBits.SwitchOnF);
            }
            public void SetOutputOn()
            {
                Mwordbits |= (byte)(MWordBits.OutputOn);
            }
            public void SetOutputOff()
            {
                Mwordbits |= (byte)(MWordBits.OutputOff);
            }
            public void SetSwitchOff()
            {
                Mwordbits |= (byte)(MWordBits.SwitchOff);
            }
            public void SetOutputOnUp()
            {
                Mwordbits |= (byte)(MWordBits.OutputOnUp);
            }
            public void SetOutputOffUp()
            {
                Mwordbits |= (byte)(MWordBits.OutputOffUp);
            }
            public void SetSyncWithPos()
            {
                // SyncWithPos is 0x100, outside the byte range; unchecked truncation yields 0, so
                // this call never sets any bit in Mwordbits.
                Mwordbits |= unchecked((byte)(MWordBits.SyncWithPos));
            }

            public void ResetSwitchOnD()
            {
                // XOR with 0xFF inverts the flag's bit within the low byte, giving a mask that
                // clears only that bit, e.g. SwitchOnF 0x02 becomes 0xFD.
                Mwordbits &= (byte)((int)MWordBits.SwitchOnD ^ 0xFF);
            }
            public void ResetSwitchOnF()
            {
                Mwordbits &= (byte)((int)MWordBits.SwitchOnF ^ 0xFF);
            }
            public void ResetOutputOn()
            {
                Mwordbits &= (byte)((int)MWordBits.OutputOn ^ 0xFF);
            }
            public void ResetOutputOff()
            {
                Mwordbits &= (byte)((int)MWordBits.OutputOff ^ 0xFF);
            }
            public void ResetSwitchOff()
            {
                Mwordbits &= (byte)((int)MWordBits.SwitchOff ^ 0xFF);
            }
            public void ResetOutputOnUp()
            {
                Mwordbits &= (byte)((int)MWordBits.OutputOnUp ^ 0xFF);
            }
            public void ResetOutputOffUp()
            {
                Mwordbits &= (byte)((int)MWordBits.OutputOffUp ^ 0xFF);
            }
            public void ResetSyncWithPos()
            {
                // 0x100 ^ 0xFF is 0x1FF, which truncates to 0xFF, so this AND leaves Mwordbits
                // unchanged.
                Mwordbits &= unchecked((byte)((int)MWordBits.SyncWithPos ^ 0xFF));
            }

            // Miscelleaneous function (M-Function) 
            public short M;

            // Auxiliary function (S-Function) 
            public double S;

            // Tool (T-Index) 
            public short T;
        }


        // specific client function /server function
        // struct for M/S/T-Funktions
        [Serializable]
        public struct ChSearchDatasOld
        {
            // Mfunction-word *
            public Byte Mwordbits;

            // Miscelleaneous function (M-Function) 
            public short M;

            // Auxiliary function (S-Function) 
            public double S;

            // Tool (T-Index) 
            public short T;
        }
        /// <summary>
        /// Copies the old layout into the current struct, calls the reader, and copies the result
        /// back, so both layouts share one transfer path.
        /// </summary>
        public static byte GetProgramSearchMST(byte ch, ref ChSearchDatasOld SrchData)
        {
            ChSearchDatas pSrchData = new ChSearchDatas
            {
                Mwordbits = SrchData.Mwordbits,
                M = SrchData.M,
                S = SrchData.S,
                T = SrchData.T
            };
            // The called overload fills pSrchData by ref; the copy-back below hands the result
            // to the caller's SrchData.
            byte iRetVal = GetProgramSearchMST(ch, ref pSrchData);
            SrchData.Mwordbits = pSrchData.Mwordbits;
            SrchData.M = pSrchData.M;
            SrchData.S = pSrchData.S;
            SrchData.T= pSrchData.T;
            return iRetVal;
        }
        //Lowbyte Bit:
        // SwitchOnD	1    
        // SwitchOnF	2   
        // OutputOn	4    
        // OutputOff	8    
        // OutputOnCon	16       
        // OutputOnUp	32   
        // OutputOffUp	64   
        // SwitchOff	128  
        [Flags]
        public enum MWordBits : ushort
        {
            /// <summary>
            /// Bit values are fixed by the controller word; this layout puts OutputOnCon at 0x10
            /// and shifts OutputOnUp, OutputOffUp and SwitchOff up one bit compared to
            /// BlockSearchOld.MWordBits.
            /// </summary>
            SwitchOnD = 0x01,
            SwitchOnF = 0x02,
            OutputOn = 0x04,
            OutputOff = 0x08,
            OutputOnCon = 0x10,
            OutputOnUp = 0x20,
            OutputOffUp = 0x40,
            SwitchOff = 0x80,
            /// <summary>
            /// The only flag above the low byte, so it cannot be stored in the byte Mwordbits.
            /// </summary>
            SyncWithPos = 0x100
        }

        /// <summary>
        /// Spindle search state; members take the default values 0, 1 and 2 in declaration order.
        /// </summary>
        public enum BlockSearchSpSts : byte
        {
            Off,
            DrivingToSense,
            SatteliteData,
        }

        // struct for Spindel informations
        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct ChSearchSpData
        {
            // brutto S-Wert (ist mit S-Faktoren bereit mutipliziert))
            public double ProgrammDrehzahl { get; set; }

            // Drehzahl (f. C-Achsen-Mode)
            public double ProgrammNCDrehzahl { get; set; }

            // Drehzahlbegrenzung (f. C-Achsen-Mode)
            public double ProgrammNCMaxDrehzahl { get; set; }

            // Schnittgeschwindigkeit (min ) ( Umrechnung auf Spindel ist mit Spindelfaktoren bereif mutipliziert )
            public double ProgrammSchnittgeschw { get; set; }

            // Aktueller Gang 
            public byte GetriebeStufe { get; set; }

            // Winkelposition auf Sicherem Wert auf Satelliten-Spindel
            public double SatelliteCStart { get; set; }
            /// <summary>
            /// Last field in the sequential layout; adding fields changes the size the controller
            /// has to match.
            /// </summary>
            public BlockSearchSpSts BlockSearchSp { get; set; }
        }

        /// <summary>
        /// Sequential layout, so field order defines the byte order expected by the controller.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct ChSearchRemainPathOld
        {
            /// <summary>
            /// ByValArray on a struct field does not give it an array layout; XYZArray is
            /// marshalled as three consecutive doubles.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray)]
            public XYZArray ToolToAutEndTorsion;
            [MarshalAs(UnmanagedType.ByValArray)]
            public XYZArray ActPosToolTorsion;
            public float ActFiberAngle { get; set; }
            public float ActSpindleRot { get; set; }
        }


        /// <summary>
        /// Three doubles with no explicit layout attribute; the default for a struct in C# is
        /// sequential.
        /// </summary>
        [Serializable]
        public struct XYZArray
        {
            public Double X { get; set; }
            public Double Y { get; set; }
            public Double Z { get; set; }
        }
    }

    // BlockSearch function are no longer supported specific client function / server function
    // => use BlockSearch Class
    [Obsolete]
    public class BlockSearchOld
    {
        // stellt Blocksuche für den Wiederanlauf ein
        //  ch ist der logische Kanalindex
        //  aut ist der logische Automatenindex
        //  program ist der Dateiname
        //  charnumber ist der NC-Satz, in dem gesucht wird
        //  linelength ist die Zeilenlänge von charnumber
        //  iternumber ist die Iterationsnummer desNC-satzes
        //  Rückgabe der Blocksuchtypen, siehe Klasse BlockSearch
        public static byte SetProgramSearch(byte ch, int aut, string program, int charnumber, ushort linelength, byte iternumber)
        {
            // The casts repeat the declared parameter types and change no values; this only
            // forwards to BlockSearch.
            return BlockSearch.SetProgramSearch((byte)ch, (int)aut, program, (int)charnumber, (ushort)linelength, (byte)iternumber);
        }

        // stellt den aktuellen Suchtype ein
        //  ch ist der logische Kanalindex
        //  aut ist der logische Automatenindex
        //  searchstate ist der gewünschte Blocksuchmodus, ( NotActive, WithProtok, WithoutProtok, Reorgani, SupportMode )
        //  Rückgabe 1 für ID
        //  ansonsten ist Fehler-Nr. .. siehe Message.bas
        public static int SetProgramSearchState(byte ch, int aut, byte searchstate)
        {
            return BlockSearch.SetProgramSearchState((byte)ch, (int)aut, (byte)searchstate);
        }

        // gibt den aktuellen Suchtype zurück
        // ch ist der logische Kanalindex
        // aut ist der logische Automatenindex
        // searchstate ist der aktuelle Blocksuchmodus, ( NotActive, WithProtok, WithoutProtok, Reorgani )
        // Rückgabe 1 für ID
        // ansonsten ist Fehler-Nr. .. siehe Message.bas
        public static int GetProgramSearchState(byte ch, int aut, ref byte searchstate)
        {
            return BlockSearch.GetProgramSearchState((byte)ch, (int)aut, ref  searchstate);
        }


        // stellt die NC-Sätze für den Wiederanlauf ein
        //  ch ist der logische Kanalindex
        //  blocks ist die Serie der NC-Sätze, die bei der Blocksuche angefahren werden
        // Rückgabe weiterer Sätze z.B. bei Nibbling-Operationen
        public static char SetProgramSearchRetsBlocks(byte ch, string blocks, string blocksPos, bool end)
        {
            return BlockSearch.SetProgramSearchRetsBlocks(ch, blocks, blocksPos, end);
        }

        // gibt die für Blocksuche notwendigen Daten zurück
        //  ch ist der logische Kanalindex
        //  SrchData ist die Datenstruktur
        // Rückgabe fehlernummer
        public static byte GetProgramSearchMST(byte ch, ref BlockSearch.ChSearchDatasOld SrchData)
        {
            // Forwards to the adapter that converts the old M/S/T layout into the current one.
            return BlockSearch.GetProgramSearchMST(ch, ref SrchData);
        }
        // gibt die Daten der Spindel SpPhyIndex zurück
        //  ch ist der logische Kanalindex
        //  SpPhyIndex ist die phys. Spindelnummer  
        //  SpindleData ist die Datenstruktur
        // Rückgabe fehlernummer
        public static byte GetProgramSearchSpindleData(byte ch, int SpPhyIndex, ref BlockSearch.ChSearchSpData SpindleData)
        {
            return BlockSearch.GetProgramSearchSpindleData(ch, SpPhyIndex, ref SpindleData);
        }

        // gibt die Daten der Trajektorie zurück
        //  ch ist der logische Kanalindex
        //  Remain ist die Datenstruktur
        // Rückgabe fehlernummer
        public static byte GetProgramSearchRemainPath(byte ch, ref BlockSearch.ChSearchRemainPath Remain)
        {
            return BlockSearch.GetProgramSearchRemainPath(ch, ref Remain);
        }

        // Interpreterdaten
        public static int GetProgramIntdData(byte ch, int iItemIndex, bool iLastToolChange, ref string oFileName, ref int oFilePtrIntd, ref int oIntdLineLen, ref byte oIterNum)
        {
            // Inherits the byte truncation of the iteration number from BlockSearch.
            return BlockSearch.GetProgramIntdData(ch, iItemIndex, iLastToolChange, ref oFileName, ref oFilePtrIntd, ref oIntdLineLen, ref oIterNum);
        }



        // bei der Addition all dieser Bits können verschiedene Suchtypen angegeben werden
        //   bitwise ablegen
        // Typ des Anfahrweges
        public enum SearchType : int
        {
            /// <summary>
            /// Values are kept identical to BlockSearch.SearchType so both enums can be exchanged
            /// through their int values.
            /// </summary>
            Normal = 0x0000000,
            StopRun = 0x40000000,
            Momentary = 0x20000000,
            Auxiliary = unchecked((int)0x80000000),
        }

        // Typ der Blocksuche / State for reference retracting
        public enum BlockSearchType : byte
        {
            NotActive,      // no Program Search
            WithProtok,     // Program Search with auto protocol Simulation (cycle)
            WithoutProtok,  // Program Search without auto protocol Simulation (cycle)
            Reorgani,       // before autostart for retracting with further modifications
            SupportMode,    // for SVBG Support-Aktivierung aus Pgm-TestNavi
        }


        // structures

        // struct for M/S/T-Funktions
        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct ChSearchDatas
        {
            // Mfunction-word *
            public Byte Mwordbits;
            // Miscelleaneous function (M-Function) 
            public short M;

            // Auxiliary function (S-Function) 
            public double S;

            // Tool (T-Index) 
            public short T;
        }

        //Lowbyte Bit:
        // SwitchOnD	1    
        // SwitchOnF	2   
        // OutputOn	4    
        // OutputOff	8    
        // OutputOnUp	16   
        // OutputOffUp	32   
        // SwitchOff	64   
        public enum MWordBits : byte
        {
            /// <summary>
            /// These bit values differ from BlockSearch.MWordBits from OutputOnUp upwards; a value
            /// taken from one enum cannot be read with the other.
            /// </summary>
            SwitchOnD = 0x01,
            SwitchOnF = 0x02,
            OutputOn = 0x04,
            OutputOff = 0x08,
            OutputOnUp = 0x10,
            OutputOffUp = 0x20,
            SwitchOff = 0x40,
        }

        // struct for Spindel informations
        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct ChSearchSpData
        {
            // brutto S-Wert (ist mit S-Faktoren bereit mutipliziert))
            public double ProgrammDrehzahl { get; set; }

            // Drehzahl (f. C-Achsen-Mode)
            public double ProgrammNCDrehzahl { get; set; }

            // Drehzahlbegrenzung (f. C-Achsen-Mode)
            public double ProgrammNCMaxDrehzahl { get; set; }

            // Schnittgeschwindigkeit (min ) ( Umrechnung auf Spindel ist mit Spindelfaktoren bereif mutipliziert )
            public double ProgrammSchnittgeschw { get; set; }

            // Aktueller Gang 
            public byte GetriebeStufe { get; set; }

            // Blocksuchstatus der Satelliten-Spindel 
            public Boolean IsInBlockSRetract { get; set; }
        }

        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct ChSearchRemainPath
        {
            /// <summary>
            /// BlockSearch refers to this type as ChSearchRemainPath, so this layout is also what
            /// BlockSearchSerialize sends.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray)]
            public BlockSearch.XYZArray ToolToAutEndTorsion;
            [MarshalAs(UnmanagedType.ByValArray)]
            public BlockSearch.XYZArray ActPosToolTorsion;
            public float ActFiberAngle { get; set; }
            public float ActSpindleRot { get; set; }
        }

    }
}
