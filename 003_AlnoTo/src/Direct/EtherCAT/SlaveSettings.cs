using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
/// <summary>
/// A facade over the fieldbus slave configuration. Every call checks Config.HMIClientMode at the
/// moment it is made, so a mode switch takes effect on the next call. Each call then goes either to
/// the serialized client channel or straight to NCTrtlib.dll.
/// </summary>
public class SlaveSettings{
		public struct SlaveEntryData{
			public UInt16 Index;
			public Byte SubIndex;
			public Byte IndexGroup;
			
			public Int32 type;
			public Int32 typeIdx;
			public UInt32 typeAddr;
			
			public UInt16 targetBitIdx;
			public UInt32 bitLength;
			public UInt16 sourceBitIdx;
			public Byte ConDataRdy;

			/// <summary>
			/// A fixed constant, not computed from the fields. The default sequential layout pads
			/// these fields, so this value and Marshal.SizeOf can differ; keep it in step with what
			/// the runtime and the client channel expect.
			/// </summary>
			public Int32 Sizeof{
				get {return 32; }
			}
		}
	
		/// <summary>
		/// The slave structure to entrySize of slave
		/// </summary>
		public struct SlaveEntry{ 
			public UInt16 PdoIndex;
			public UInt16 Index;
			public Byte SubIndex;
			public UInt32 BitLength;
			public UInt16 SMBitShift;

			/// <summary>
			/// Equals the packed sum of the field sizes: 2 + 2 + 1 + 4 + 2 = 11 bytes. The struct
			/// carries no Pack attribute, so its marshaled size can be larger than this.
			/// </summary>
			public int Sizeof{
				get {return 11; }
			}
		};

		public struct FileHndlStatus{
			public FileCmd ActCmd;
			public FileState State;
			public Byte StatePer;
			public Byte FilePer;

			/// <summary>
			/// Four one-byte fields, 1 + 1 + 1 + 1 = 4 bytes. The two enums are byte-based, so they
			/// add no padding.
			/// </summary>
			public Int32 Sizeof{
				get {return 4; }
			}
		}

		/// <summary>
		/// The byte base type keeps the command one byte wide, both in FileHndlStatus and as a
		/// native argument.
		/// </summary>
		public enum FileCmd:byte{
			Ready = 0,
			ECATDefOpen = 6,
			ECATDefSave = 7,
			ECATDefDelete = 8,
			Info =100
		}

		/// <summary>
		/// Zero means Error, so a status struct that has never been filled reads as Error, not
		/// Ready. Values from 10 up are specific file failures.
		/// </summary>
		public enum FileState : byte{
			Error = 0,
			Init = 1,
			Request = 2,
			Work = 3,
			Ready = 4,

			FileNotFound = 10,
			OpenErr = 11,
			ReadErr = 12,
			WriteErr = 13,
			ChkSumErr = 14,
			CreateErr = 15,
			ChkWriteErr = 16,
			CloseErr = 17
		}

		/// <summary>
		/// Set Fmmu for EtherCat Slave on a specific index and set ProcData for pdo communication from HMI
		/// </summary>
		/// <param name="data"> 
		/// structure which fmmu will be set.\n
		/// logcial start address          		4Byte
		/// Size                            	2Byte
		/// Logical start bit               	1Byte
		/// Logical end bit	                	1Byte
		/// Physical start address       	  	2Byte
		/// Physical start bit	            	1Byte.
		/// Type                            	1Byte
		/// Activate                        	1Byte
		/// </param>
		/// <param name="fmid"> number of used fmmu</param>
		/// <param name="slidx"> slave index</param>
		/// <param name="iType">Input(1) or Output(2)</param>

		public static Byte SetFmmu(ref Byte[] data, Int32 fmid, Int32 slidx, Byte iType){
			// In client mode the whole request goes over the serialized channel, and no unmanaged
			// memory is used.
			if (Config.HMIClientMode){
				return SlaveSettingsSerialize.SetFmmu(ref data, fmid, slidx, iType);
			}else{
				// The native call reads from and writes back into this unmanaged copy, so it must
				// be exactly data.Length bytes; a null array throws here before anything is
				// allocated.
				IntPtr ID = Marshal.AllocHGlobal(data.Length);

				Marshal.Copy(data, 0, ID, data.Length);
				Byte rB = SlaveSettingsDLL.SetFmmu(ID, fmid, slidx, iType);
				// Copying back is what makes data an in/out buffer: the caller sees whatever the
				// runtime wrote into the structure. Without this step the ref array would keep
				// only the values that were sent.
				Marshal.Copy(ID, data, 0, data.Length);
				// Freed only after the copy back. If the native call throws, this line is skipped
				// and the block is not released.
				Marshal.FreeHGlobal(ID);
				return rB;
			}
		}

		/// <summary>
		/// Get Fmmu for EtherCat Slave on a specific index and set ProcData for pdo communication from HMI
		/// </summary>
		/// <param name="data"> 
		/// structure which fmmu will be get.\n
		/// logcial start address          		4Byte
		/// Size                            	2Byte
		/// Logical start bit               	1Byte
		/// Logical end bit	                	1Byte
		/// Physical start address       	  	2Byte
		/// Physical start bit	            	1Byte.
		/// Type                            	1Byte
		/// Activate                        	1Byte
		/// </param>
		/// <param name="fmid"> number of used fmmu</param>
		/// <param name="slidx"> slave index</param>
		/// <param name="oType">oType of fmmu (Scheduler.NCTr_PDO, Scheduler.SYS_Idle)</param>
		public static Byte GetFmmu(Int32 slidx, Int32 fmid, ref Byte [] data, ref Byte oType){
			if (Config.HMIClientMode){
				return SlaveSettingsSerialize.GetFmmu(slidx, fmid, ref data, ref oType);
			}else{
				// Same copy-in, copy-out pattern as SetFmmu. The buffer is seeded with the
				// caller's bytes, so its length fixes how many bytes GetFmmu may fill.
				IntPtr ID = Marshal.AllocHGlobal(data.Length);
				
				Marshal.Copy(data, 0, ID, data.Length);
				Byte rB = SlaveSettingsDLL.GetFmmu(slidx, fmid, ID, ref oType);
				Marshal.Copy(ID, data, 0, data.Length);
				Marshal.FreeHGlobal(ID);
				return rB;
			}
		}

		/// <summary>
		/// Set Sm for EtherCat Slave on a specific index and set ProcData and Mailbox data
		/// </summary>
		/// <param name="data"> 
		/// structure which sm will be set.\n
		/// logcial start address         		2Byte
		/// Size                           		2Byte
		/// Control byte                 	   	1Byte
		/// Status byte		              		1Byte
		/// Activate			               	1Byte.
		/// </param>
		/// <param name="smid"> number of used sm</param>
		/// <param name="slidx"> slave index</param>

		public static Byte SetSm(ref Byte[] data, Int32 smid, Int32 slidx, Int32 fmmu){
			if (Config.HMIClientMode){
				return SlaveSettingsSerialize.SetSm(ref data, smid, slidx, fmmu);
			}else{
				IntPtr ID = Marshal.AllocHGlobal(data.Length);

				Marshal.Copy(data, 0, ID, data.Length);
				// SetSm takes a raw byte block, while SetSM takes separate fields. The two names
				// differ only in case and bind to different native entry points.
				Byte rB = SlaveSettingsDLL.SetSm(ID, smid, slidx, fmmu);
				Marshal.Copy(ID, data, 0, data.Length);
				Marshal.FreeHGlobal(ID);
				return rB;
			}
		}

		/// <summary>
		/// Passes the entry's type, index, sync manager number and address to the runtime
		/// unchanged. The return byte comes straight from whichever side handled the call.
		/// </summary>
		public static Byte SetEntry(Int32 type, Int32 idx, UInt32 idxAddr, UInt32 smNum, UInt32 addr, Int32 slave){
			if (Config.HMIClientMode){
				return SlaveSettingsSerialize.SetEntry(type, idx, idxAddr, smNum, addr, slave);
			}else{
				return SlaveSettingsDLL.SetEntry(type, idx, idxAddr, smNum, addr, slave);
			}
		}

		/// <summary>
		/// No result is returned, so the caller cannot tell whether the time value was accepted.
		/// </summary>
		public static void SetTime(Int32 slave, Int32 idx, Int32 value){
			if (Config.HMIClientMode){
				SlaveSettingsSerialize.SetTime(slave, idx, value);
			}else{
				SlaveSettingsDLL.SetTime(slave, idx, value);
			}
		}

		public static void SetSlaveMode(Int32 idx, Byte data){
			if (Config.HMIClientMode){
				SlaveSettingsSerialize.SetSlaveMode(idx, data);
			}else{
				SlaveSettingsDLL.SetSlaveMode(idx, data);
			}
		}

		public static void SetEtherCATAddress(Int32 iSlid, UInt16 iAddr){
			// The slave address is written through the DC sync setter using selector 50. Changing
			// that number changes which setting the runtime updates, not just the address.
			SetDcSync(iSlid, 50, iAddr);
		}

		public static void SetDcSync(Int32 slid, Int32 idx, Int32 data){
			if (Config.HMIClientMode){
				SlaveSettingsSerialize.SetDcSync(slid, idx, data);
			}else{
				SlaveSettingsDLL.SetDcSync(slid, idx, data);
			}
		}

		/// <summary>
		/// Set Sync Manager from salve setting page
		/// </summary>
		/// <param name="iSlaveIdx"> Slave index</param>
		/// <param name="iSMIdx"> SM index</param>
		/// <param name="iFMMUIdx">Inout: UPDATE Map index (index for -1) Output - linked FMMU index</param>
		/// <param name="iStartAddr">Start address (not applicable with tag ADR_SYNC)</param>
		/// <param name="iDefSize"> SM size (not applilcable with tag NR_PDO, ADR_SCOUNTER</param>
		/// <param name="iControlByte"> Controll register byte, 3 mailbox in, 4 mailbox out,  (WORD_SWAP | BUFFER_MODE |  ONE_BUFFER_MODE)
		/// 							else certain value</param>	
		///	<param name="PDIStatus"> PDO sync manager status byte if 9 PDO sm else normal sm</param>
		/// <param name="iType"> data type[NCTr_PDO, ADR_SYNC, ADR_SCOUNTER, NULLSYNC, SYNCTYPE_EP, SYS_Idle]</param>
		public static Byte SetSM(int iSlaveIdx, int iSMIdx, int iFMMUIdx, ushort iStartAddr, ushort iDefSize, byte iControlByte, byte PDIStatus, byte iType){
			if (Config.HMIClientMode){
				return SlaveSettingsSerialize.SetSM(iSlaveIdx, iSMIdx, iFMMUIdx, iStartAddr, iDefSize, iControlByte, PDIStatus, iType);
			}else{
				return 	SlaveSettingsDLL.SetSM(iSlaveIdx, iSMIdx, iFMMUIdx, iStartAddr, iDefSize, iControlByte, PDIStatus, iType);
			}
		}

		/// <summary>
		/// Get Sync Manager value from salve setting page
		/// </summary>
		/// <param name="iSlaveIdx"> Slave index</param>
		/// <param name="iSMIdx"> SM index</param>
		/// <param name="oFMMUIdx"> FMMU index</param>
		/// <param name="oStartAddr">Start address (not applicable with tag ADR_SYNC)</param>
		/// <param name="oDefSize"> SM size (not applilcable with tag NR_PDO, ADR_SCOUNTER</param>
		/// <param name="oControlByte"> Controll register byte, 3 mailbox in, 4 mailbox out,  (WORD_SWAP | BUFFER_MODE |  ONE_BUFFER_MODE)
		/// 							else certain value</param>	
		///	<param name="oPDIStatus"> PDO sync manager status byte if 9 PDO sm else normal sm</param>
		/// <param name="ioType"> data type[NCTr_PDO, ADR_SYNC, ADR_SCOUNTER, NULLSYNC, SYNCTYPE_EP, SYS_Idle]</param>
		public static Byte GetSM(int iSlaveIdx, int iSMIdx, ref int oFMMUIdx, ref ushort oStartAddr, ref ushort oDefSize, ref byte oControlByte, ref byte oPDIStatus, ref byte ioType){
			if (Config.HMIClientMode){
				return SlaveSettingsSerialize.GetSM(iSlaveIdx, iSMIdx, ref oFMMUIdx, ref oStartAddr, ref oDefSize, ref oControlByte, ref oPDIStatus, ref ioType);
			}else{
				return 	SlaveSettingsDLL.GetSM(iSlaveIdx, iSMIdx, ref oFMMUIdx, ref oStartAddr, ref oDefSize, ref oControlByte, ref oPDIStatus, ref ioType);
			}
		}

	/// <summary>
	/// Passed by value to SetPDO and by ref to GetPDO. Field order and types must match the native
	/// structure.
	/// </summary>
	public struct SlavePDO{
			public int smIndex;
			public UInt16 index;
		}
	
	/// <summary>
	/// fill a structure with slave PDO settings (to the slave index and SM index)
	/// </summary>
	/// <param name="iSlaveIdx">Slave Index"</param>
	/// <param name="iPDOIdx"> SM index</param>
	/// <param name="iPDO"> structure which PDO will be set</param>
	public static Byte SetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, SlavePDO iPDO){		
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.SetPDO(iSlaveIdx, iPDOIdx, iPDO);
			}else{
				return 	SlaveSettingsDLL.SetPDO(iSlaveIdx, iPDOIdx, iPDO);
			}
		}

		/// <summary>
		/// read from selected PDO structure 
		/// </summary>
		/// <param name="iSlaveIdx">Slave Index</param>
		/// <param name="iPDOIdx">sm</param>
		/// <param name="oPDO">structure which PDO will be read</param>

		public static Byte GetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, ref SlavePDO oPDO){		
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.GetPDO(iSlaveIdx, iPDOIdx, ref oPDO);
			}else{
				return 	SlaveSettingsDLL.GetPDO(iSlaveIdx, iPDOIdx, ref oPDO);
			}
		}

		/// <summary>
		/// fill a structure with slave PDO Entry settings (to the slave index)
		/// </summary>
		/// <param name="iSlaveIdx">Slave Index"</param>
		/// <param name="iEnIdx"> Entru index</param>
		/// <param name="iEntry"> structure which PDO will be set</param>
		public static Byte SetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, SlaveEntry iEntry){			
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.SetPDOEntry(iSlaveIdx, iEnIdx, iEntry);
			}else{
				return 	SlaveSettingsDLL.SetPDOEntry(iSlaveIdx, iEnIdx, iEntry);
			}
		}

		/// <summary>
		/// read from selected PDO Entry structure
		/// </summary>
		/// <param name="iSlaveIdx">Slave Index</param>
		/// <param name="iEnIdx">Entry index</param>
		/// <param name="oEntry">structure which Entry will be read</param>
		public static Byte GetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveEntry oEntry){			
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.GetPDOEntry(iSlaveIdx, iEnIdx, ref oEntry);
			}else{
				return 	SlaveSettingsDLL.GetPDOEntry(iSlaveIdx, iEnIdx, ref oEntry);
			}
		}

		/// <summary>
		/// Set slave pdo entry for identification during configuration
		/// </summary>
		/// <param name="iSlaveIdx">Slave Index</param>
		/// <param name="iEnIdx">Entry index</param>
		/// <param name="iEntryData">configuration entry data</param>


		public static Byte SetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, SlaveEntryData iEntryData){
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.SetPDOEntryCon(iSlaveIdx, iEnIdx, iEntryData);
			}else{
				return 	SlaveSettingsDLL.SetPDOEntryCon(iSlaveIdx, iEnIdx, iEntryData);
			}
		}

		/// <summary>
		/// The read counterpart of SetPDOEntryCon. oEntryData is overwritten with the stored entry
		/// configuration.
		/// </summary>
		public static Byte GetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveEntryData oEntryData){
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.GetPDOEntryCon(iSlaveIdx, iEnIdx, ref oEntryData);
			}else{
				return 	SlaveSettingsDLL.GetPDOEntryCon(iSlaveIdx, iEnIdx, ref oEntryData);
			}
		}

		/// <summary>
		/// oFileReq receives the current command, state and progress bytes. Repeated calls with
		/// FileCmd.Ready or Info can be used to follow a running open, save or delete.
		/// </summary>
		public static Byte FileHndlReq(ref FileHndlStatus oFileReq, FileCmd iReqCmd){
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.FileHndlReq(ref oFileReq, iReqCmd);
			}else{
				return 	SlaveSettingsDLL.FileHndlReq(ref oFileReq , iReqCmd);
			}
		}

		/// <summary>
		/// Copies startup settings from the source slave to the destination slave; the argument
		/// order matters.
		/// </summary>
		public static Byte CopyStartup(Int32 srcSlid, Int32 dstSlid){
			if(Config.HMIClientMode){
				return SlaveSettingsSerialize.CopyStartup(srcSlid, dstSlid);
			}else{
				return 	SlaveSettingsDLL.CopyStartup(srcSlid, dstSlid);
			}
		}
	}

/// <summary>
/// Raw bindings to the local runtime. All use Cdecl and SetLastError, so Marshal.GetLastWin32Error
/// is meaningful right after a call. Names without EntryPoint must match the exported symbols
/// exactly, including case.
/// </summary>
internal class SlaveSettingsDLL{
	

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetFmmu(IntPtr data, Int32 fmid, Int32 slidx , Byte iType);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetSm(IntPtr data, Int32 smid, Int32 slidx , Int32 fmmu);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetEntry(Int32 type,Int32 idx, UInt32 idxAddr, UInt32 smNum, UInt32 addr,  Int32 slave);

	/// <summary>
	/// The managed name differs from the export, so renaming this method does not affect binding;
	/// changing EntryPoint does.
	/// </summary>
	[DllImport("NCTrtlib.dll", EntryPoint = "SetECatTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern void SetTime(Int32 slave, Int32 idx, Int32 value);
		
	[DllImport("NCTrtlib.dll", EntryPoint = "ECatSlaveMode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern void SetSlaveMode(Int32 idx, Byte data);

	[DllImport("NCTrtlib.dll", EntryPoint = "ECatSetDcSync", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern void SetDcSync(Int32 slid, Int32 idx, Int32 data);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetSM(int iSlaveIdx, int iSMIdx, int iFMMUIdx, ushort iStartAddr, ushort iDefSize, byte iControlByte, byte PDOStatus, byte iType);
	
	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern byte GetSM(int iSlaveIdx, int iSMIdx, ref int oFMMUIdx, ref ushort oStartAddr, ref ushort oDefSize, ref byte oControlByte, ref byte PDOStatus, ref byte ioType);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetPDO(int iSlaveIdx, int iPDOIdx, SlaveSettings.SlavePDO iPDO);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte GetPDO(int iSlaveIdx, int iPDOIdx, ref SlaveSettings.SlavePDO oPDO);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetPDOEntry(int iSlaveIdx, int iEnIdx, SlaveSettings.SlaveEntry iEntry);
	
	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte GetPDOEntry(int iSlaveIdx, int iEnIdx, ref SlaveSettings.SlaveEntry oEntry);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte GetFmmu(int slidx , int fmid, IntPtr data, ref Byte oType);
	
	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte SetPDOEntryCon(int iSlaveIdx, int iEnIdx, SlaveSettings.SlaveEntryData iEntryData);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte GetPDOEntryCon(int iSlaveIdx, int iEnIdx, ref SlaveSettings.SlaveEntryData oEntryData);
		

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte FileHndlReq(ref SlaveSettings.FileHndlStatus oFileReq, SlaveSettings.FileCmd iReqCmd);

	[DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern Byte CopyStartup(Int32 srcSlid , Int32 dstSlid);
	}
}
