/*
 * Wraps each pattern-table operation as a fixed-layout message and sends it through
 * VELRETORInternal.Interface.TransferData. Each operation has a private struct: a method-ID header
 * first, then pairs of a parameter header (direction and byte length) and the data field it
 * describes. Each public wrapper creates a fresh struct, calls Init to set the ID, parameter count
 * and headers, copies its arguments into the data fields, and transfers the struct by ref. Output
 * and return fields are read back only when the transfer returns true. Otherwise a fixed fallback
 * is returned: 0 for most calls and -1 for getPattern_allTable.
 */
using System.Runtime.InteropServices;


namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Holds only static wrappers, and each builds its own struct. No message state carries over
    /// from one call to the next, and the calls need no particular order.
    /// </summary>
    class PatternTableSerialize
    {
        /* The serialisation methods and structures are required for transparent access to the directnc extenstion in case of client-server applications */
		/* PatternTable::getPattern */
        private static uint M_getPattern_all = 80201;
        
        /// <summary>
        /// Sequential layout keeps fields in declaration order, so each _Head header sits directly
        /// before the data it describes. Reordering, adding or removing fields changes the message
        /// the other side receives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80201
        {
            /// <summary>
            /// Leading header carrying the method ID and the number of parameter headers that
            /// follow it.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// Each header's Length must equal the size of the field after it: 4 for an int, 1 for
            /// a byte.
            /// </summary>
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData oLeftSize_Head;
            public byte oLeftSize_Data;
            public InterfaceConfig.sParData oRightSize_Head;
            public byte oRightSize_Data;
            public InterfaceConfig.sParData oUpperSize_Head;
            public byte oUpperSize_Data;
            public InterfaceConfig.sParData oLowerSize_Head;
            public byte oLowerSize_Data;
            public InterfaceConfig.sParData oFigureType_Head;
            public byte oFigureType_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            /// <summary>
            /// Sets the fixed parts of the message and must run before the data fields are filled
            /// and the struct is transferred.
            /// </summary>
            public void Init()
            {
                this.MethodID.MethodID = M_getPattern_all;
                // NumOfParams counts every parameter header, the return included: one input, five
                // outputs and one return make 7.
                this.MethodID.NumOfParams = 7;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The index i is the only input and takes 4 bytes as an int.
                this.i_Head.Length = 4;
                // The five size and figure outputs are marked d_out, so the caller copies back
                // the values the transfer writes into these fields when it succeeds.
                this.oLeftSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oLeftSize_Head.Length = 1;
                this.oRightSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oRightSize_Head.Length = 1;
                this.oUpperSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oUpperSize_Head.Length = 1;
                this.oLowerSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oLowerSize_Head.Length = 1;
                this.oFigureType_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oFigureType_Head.Length = 1;
                // The d_ret header marks the return slot. Return_Data starts at 0, so an untouched
                // return reads as 0.
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
		
		/* klorengroessen lesen */
        public static int getPattern_all(int i,ref byte oLeftSize,ref byte oRightSize,ref byte oUpperSize,ref byte oLowerSize,ref byte oFigureType)
        {
            // A new struct per call gives zeroed headers, which Init then overwrites.
            s_80201 s_inst = new s_80201();
            s_inst.Init();
            s_inst.i_Data = i;
            // The caller's current values are copied in even though their headers are d_out. They
            // matter only if the transfer leaves them untouched, since they are read back after a
            // successful transfer.
            s_inst.oLeftSize_Data = oLeftSize;
            s_inst.oRightSize_Data = oRightSize;            
            s_inst.oUpperSize_Data = oUpperSize;
            s_inst.oLowerSize_Data = oLowerSize;
            s_inst.oFigureType_Data = oFigureType;

            // On true, all five outputs overwrite the caller's variables and the remote int is
            // returned.
            if (VELRETORInternal.Interface.TransferData<s_80201>(ref s_inst))
            {
                oLeftSize		= s_inst.oLeftSize_Data;
                oRightSize		= s_inst.oRightSize_Data;
                oUpperSize		= s_inst.oUpperSize_Data;
                oLowerSize		= s_inst.oLowerSize_Data;
                oFigureType		= s_inst.oFigureType_Data;
                return s_inst.Return_Data;
            }
			
			// On a failed transfer every ref argument keeps the value the caller passed in, and 0
			// is returned, the same as Init's default for Return_Data.
			return 0;
        }
		 
        
		/* linken Klotzrand lesen */
		private static uint M_getPattern_Left = 80202;
        
        /// <summary>
        /// Smallest read message: the index goes in and one signed byte comes back. NumOfParams is
        /// therefore 2, and Return_Head.Length is 1 to match sbyte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80202
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData Return_Head;
            public sbyte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_getPattern_Left;
                this.MethodID.NumOfParams = 2;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // A length of 1 matches the sbyte Return_Data. An int here would need 4, as in the
                // other structs.
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        };
		
		/* linken Klotzrand lesen */
        public static sbyte getPattern_Left(int i)
        {
			// Returns the remote sbyte on success. A failed transfer yields 0, the same value Init
			// leaves in Return_Data.
			s_80202 s_inst = new s_80202();
            s_inst.Init();
            s_inst.i_Data = i;

            if (VELRETORInternal.Interface.TransferData<s_80202>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
			return 0;
        }
	
		/* rechten Klotzrand lesen */
		private static uint M_getPattern_Right = 80203;
        
        /// <summary>
        /// Same layout as s_80202 and differs only in the method ID it sends.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80203
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData Return_Head;
            public sbyte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_getPattern_Right;
                this.MethodID.NumOfParams = 2;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        };
        
		/* rechten Klotzrand lesen */
        public static sbyte getPattern_Right(int i)
        {
			// Works like getPattern_Left with its own message. Failure also yields 0.
			s_80203 s_inst = new s_80203();
            s_inst.Init();
            s_inst.i_Data = i;

            if (VELRETORInternal.Interface.TransferData<s_80203>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
			return 0;
        }

		
		/* klorengroessen schreiben */
		private static uint M_setPattern_all = 80204;
        
        /// <summary>
        /// Write counterpart of s_80201: the same five byte values, here marked d_in, followed by a
        /// UseMutex flag and a 4-byte int return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80204
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData iLeftSize_Head;
            public byte iLeftSize_Data;
            public InterfaceConfig.sParData iRightSize_Head;
            public byte iRightSize_Data;
            public InterfaceConfig.sParData iUpperSize_Head;
            public byte iUpperSize_Data;
            public InterfaceConfig.sParData iLowerSize_Head;
            public byte iLowerSize_Data;
            public InterfaceConfig.sParData iFigureType_Head;
            public byte iFigureType_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            /// <summary>
            /// MarshalAs U1 makes the bool one byte wide, matching UseMutex_Head.Length of 1. The
            /// default bool marshaling is four bytes and would shift every later field.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_all;
                // Index, five values, UseMutex and return make 8 parameter headers.
                this.MethodID.NumOfParams = 8;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.iLeftSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iLeftSize_Head.Length = 1;
                this.iRightSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iRightSize_Head.Length = 1;
                this.iUpperSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iUpperSize_Head.Length = 1;            
                this.iLowerSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iLowerSize_Head.Length = 1;
                this.iFigureType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iFigureType_Head.Length = 1;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };

		/* klorengroessen schreiben */
        public static int setPattern_all(int i,byte iLeftSize,byte iRightSize,byte iUpperSize,byte iLowerSize,byte iFigureType, bool UseMutex)
        {
			// Copies all arguments into the d_in fields. None of them are read back, so only the
			// return value reports on the write.
			s_80204 s_inst = new s_80204();
            s_inst.Init();
            s_inst.i_Data = i;
            s_inst.iLeftSize_Data = iLeftSize;         
            s_inst.iRightSize_Data = iRightSize;     
            s_inst.iUpperSize_Data = iUpperSize;     
            s_inst.iLowerSize_Data = iLowerSize;     
            s_inst.iFigureType_Data = iFigureType;   
            // UseMutex is only forwarded in the message. This code does not act on it.
            s_inst.UseMutex_Data = UseMutex;
            if (VELRETORInternal.Interface.TransferData<s_80204>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            // A failed transfer returns 0, the same as Init's default for Return_Data.
            return 0;
        }

		/* linken Klotzrand schreiben */
		
		private static uint M_setPattern_Left = 80205;
        
        /// <summary>
        /// Single-value write message: index, one byte, the UseMutex flag and an int return, so
        /// NumOfParams is 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80205
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData iLeftSize_Head;
            public byte iLeftSize_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            /// <summary>
            /// One-byte bool, as in s_80204, so the layout matches the length of 1 in
            /// UseMutex_Head.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_Left;
                this.MethodID.NumOfParams = 4;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.iLeftSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iLeftSize_Head.Length = 1;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
		
		/* linken Klotzrand schreiben */
        public static int setPattern_Left(int i,byte iLeftSize, bool UseMutex)
        {
			// Fills only the index, the one value and the flag. The other values of the entry are
			// not part of this message.
			s_80205 s_inst = new s_80205();
            s_inst.Init();
            s_inst.i_Data = i;
            s_inst.iLeftSize_Data = iLeftSize;        
            s_inst.UseMutex_Data = UseMutex;       
            if (VELRETORInternal.Interface.TransferData<s_80205>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
	
		/* rechten Klotzrand schreiben */
		private static uint M_setPattern_Right = 80206;
        
        /// <summary>
        /// Same shape as s_80205. Only the method ID and the name of the byte field differ.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80206
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData iRightSize_Head;
            public byte iRightSize_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_Right;
                this.MethodID.NumOfParams = 4;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.iRightSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iRightSize_Head.Length = 1;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };

		/* rechten Klotzrand schreiben */
        public static int setPattern_Right(int i,byte iRightSize, bool UseMutex)
        {
			// Returns the remote int after a successful transfer, and 0 otherwise.
			s_80206 s_inst = new s_80206();
            s_inst.Init();
            s_inst.i_Data = i;
            s_inst.iRightSize_Data = iRightSize;      
            s_inst.UseMutex_Data = UseMutex;      
            if (VELRETORInternal.Interface.TransferData<s_80206>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
		
        /* oberen Klotzrand schreiben */
		private static uint M_setPattern_Upper = 80207;
        
        /// <summary>
        /// Same shape as s_80205, sending M_setPattern_Upper.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80207
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData iUpperSize_Head;
            public byte iUpperSize_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_Upper;
                this.MethodID.NumOfParams = 4;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.iUpperSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iUpperSize_Head.Length = 1;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
        
        /* oberen Klotzrand schreiben */
        public static int setPattern_Upper(int i,byte iUpperSize, bool UseMutex)
        {
			// Same flow as setPattern_Left: fill, transfer, and return the remote int or 0.
			s_80207 s_inst = new s_80207();
            s_inst.Init();
            s_inst.i_Data = i;
            s_inst.iUpperSize_Data = iUpperSize;   
            s_inst.UseMutex_Data = UseMutex;          
            if (VELRETORInternal.Interface.TransferData<s_80207>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
	
        /* unteren Klotzrand schreiben */
		private static uint M_setPattern_Lower = 80208;
        
        /// <summary>
        /// Same shape as s_80205, sending M_setPattern_Lower.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80208
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData iLowerSize_Head;
            public byte iLowerSize_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_Lower;
                this.MethodID.NumOfParams = 4;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.iLowerSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iLowerSize_Head.Length = 1;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
        
        /* unteren Klotzrand schreiben */
        public static int setPattern_Lower(int i,byte iLowerSize, bool UseMutex)
        {
			// Returns 0 when the transfer fails, like the other single-value writers.
			s_80208 s_inst = new s_80208();
            s_inst.Init();
            s_inst.i_Data = i;
            s_inst.iLowerSize_Data = iLowerSize;            
            s_inst.UseMutex_Data = UseMutex;
            
            if (VELRETORInternal.Interface.TransferData<s_80208>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
	
		
		/* Klotzgeometrie schreiben */
		private static uint M_setPattern_Figure = 80209;
        
        /// <summary>
        /// Same shape as s_80205. iFigure_Data is described by iFigureType_Head, because headers
        /// and data pair by position, not by name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80209
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData iFigureType_Head;
            public byte iFigure_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_Figure;
                this.MethodID.NumOfParams = 4;
                this.i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.i_Head.Length = 4;
                this.iFigureType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iFigureType_Head.Length = 1;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
        
		/* Klotzgeometrie schreiben */
        public static int setPattern_Figure(int i,byte iFigure, bool UseMutex)
        {
			// Writes only the figure byte for entry i, together with the flag, and returns the
			// remote int or 0.
			s_80209 s_inst = new s_80209();
            s_inst.Init();
            s_inst.i_Data = i;
            s_inst.iFigure_Data = iFigure;         
            s_inst.UseMutex_Data = UseMutex;      
            if (VELRETORInternal.Interface.TransferData<s_80209>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
	
		
		/// <summary>
		/// Method ID for the table-length query.
		/// </summary>
		private static uint M_getPattern_TableLength = 80210;
        
        /// <summary>
        /// No inputs: the message is just the method ID and a 4-byte return, so NumOfParams is 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80210
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_getPattern_TableLength;
                this.MethodID.NumOfParams = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
        
        /// <summary>
        /// Returns the remote int on success, and 0 when the transfer fails.
        /// </summary>
        public static int getPattern_TableLength()
        {
			s_80210 s_inst = new s_80210();
            s_inst.Init();
            if (VELRETORInternal.Interface.TransferData<s_80210>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
	
		/// <summary>
		/// Method ID for the table initialisation call.
		/// </summary>
		private static uint M_setPattern_InitTable = 80211;
        
        /// <summary>
        /// Same shape as s_80210, with no inputs and an int return. Only the method ID differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80211
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_setPattern_InitTable;
                this.MethodID.NumOfParams = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        };
        
        /// <summary>
        /// Sends no arguments and returns the remote int, or 0 on failure.
        /// </summary>
        public static int setPattern_InitTable()
        {
			s_80211 s_inst = new s_80211();
            s_inst.Init();
            if (VELRETORInternal.Interface.TransferData<s_80211>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
	
		
		/// <summary>
		/// Method ID for the matrix-cartridge query.
		/// </summary>
		private static uint M_getMatrixCartridgeUsed = 80212;
        
        /// <summary>
        /// Returns a single byte, so Return_Head.Length is 1 rather than 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80212
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_getMatrixCartridgeUsed;
                this.MethodID.NumOfParams = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        };
        
		/// <summary>
		/// Returns the remote byte on success, and 0 otherwise.
		/// </summary>
		public static byte getMatrixCartridgeUsed()
        {
			s_80212 s_inst = new s_80212();
            s_inst.Init();
            if (VELRETORInternal.Interface.TransferData<s_80212>(ref s_inst))
            {
                return s_inst.Return_Data;
            }
            return 0;
        }
		
		/// <summary>
		/// Method ID for reading a block of table entries in one message.
		/// </summary>
		private static uint M_getPattern_allTable = 80213;
        
        /// <summary>
        /// Block read: StartIdx goes in, NumbOfPatterns travels both ways, then an array of entries
        /// comes out, then the return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_80213
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData StartIdx_Head;
            public int StartIdx;
            public InterfaceConfig.sParData NumbOfPatterns_Head;
            public int NumbOfPatterns;
            public InterfaceConfig.sParData TableData_Head;
            /// <summary>
            /// ByValArray with SizeConst 20 embeds exactly 20 sPatternTrans elements inline. The
            /// marshalled message reserves room for 20 entries whatever count is requested.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public PatternTable.sPatternTrans[] TableData;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_getPattern_allTable;
                this.MethodID.NumOfParams = 4;
                this.StartIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.StartIdx_Head.Length = 4;
                // d_inout: the requested count is sent, and the value present after the transfer
                // replaces the caller's count.
                this.NumbOfPatterns_Head.Dir = InterfaceConfig.eDataDir.d_inout;
                this.NumbOfPatterns_Head.Length = 4;
                this.TableData_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.TableData_Head.Length = 200;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                // Return_Data starts at -1 rather than 0, the same value the wrapper returns when
                // the transfer fails.
                this.Return_Data = -1;
            }
        };
        
        /// <summary>
        /// Reads entries starting at iStartIdx. The count travels in both directions, and the
        /// entries come back as a new array reference.
        /// </summary>
        public static int getPattern_allTable(int iStartIdx, ref int ioNumbOfPatterns, ref PatternTable.sPatternTrans[] oTableData)
        {
			s_80213 s_inst = new s_80213();
            s_inst.Init();
            s_inst.StartIdx = iStartIdx;
            // The caller's requested count goes into the message. TableData is left unset and only
            // read back.
            s_inst.NumbOfPatterns = ioNumbOfPatterns;
            if (VELRETORInternal.Interface.TransferData<s_80213>(ref s_inst))
            {
                // After success, the caller's count holds the value from the message, which can
                // differ from the one requested.
                ioNumbOfPatterns = s_inst.NumbOfPatterns;
                // oTableData is replaced by the struct's array reference, not filled element by
                // element.
                oTableData = s_inst.TableData;
                // The sbyte cast keeps only the low byte as a signed value, so the result lies in
                // -128..127. For example, 255 in Return_Data comes back as -1, while 5 stays 5.
                return (sbyte)s_inst.Return_Data;
            }
            // On failure ioNumbOfPatterns and oTableData are left as passed in, and -1 is
            // returned.
            return -1;
        }
    }
}
