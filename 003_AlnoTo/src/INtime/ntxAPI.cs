/*
 * Gives managed code access to native ntx library functions for creating, starting, waiting for
 * and removing real-time processes, looking up objects by name, exchanging data through mailboxes
 * and queues, mapping shared memory, using semaphores, and querying node status, error text and
 * version. Each native function is imported twice: once from ntx.dll or ntxext.dll, and once from
 * ntx64.dll or ntxext64.dll. Each public wrapper picks one of the pair using the static Is64Bit
 * flag, which is set once from the pointer size of the running process. Handles travel as IntPtr,
 * and most calls report status as a 16-bit code that matches entxError or as a Boolean. Name
 * lookups first turn the name into null-terminated ASCII bytes. The two text-returning wrappers
 * allocate unmanaged buffers, call the native function, copy out the UTF-16 text and free the
 * buffers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace INtime
{
    /// <summary>
    /// Holds only static members: constants, marshalling structs, private imports and public
    /// wrappers. Callers go through the wrappers, so the choice between the 32-bit and 64-bit
    /// import is made in one place.
    /// </summary>
    static class ntxAPI
    {
        #region DLL Imports
        // Wait options
        public const Int32 NTX_WAIT_FOR_IOPROXY = 1;
        public const Int32 NTX_WAIT_FOR_IOSERVICE = 2;

        // Possible values for ntxProcAttribs.dwFlags
        public const UInt16 NTX_PROC_DEBUG = 1;          // Debugger can ptrach to process
        public const UInt16 NTX_PROC_EXECUTABLE_DS = 2;         // Process executable file is in data segment (LOADOFF)
        public const UInt16 NTX_PROC_SHOW_PROGRESS = 4;         // Debugger automatically shows loding progress
        public const UInt16 NTX_PROC_WAIT_FOR_INIT = 8;         // Wait for _imain() or main() to complete
        public const UInt16 NTX_PROC_WAIT_FOR_INIT_PARAM = 16;  // Same as NTX_PROC_WAIT_FOR_INIT but passes dwUser parameter in inherited mailbox when init completed
        public const UInt16 NTX_PROC_PIPE = 32;         // Create win32 stdin, stdout, and stderr pipes for non STION processes
        public const UInt16 NTX_PROC_STRICTRSL = 64;         // Strict RSL protocol will be enforced
        public const UInt16 NTX_PROC_SUSPEND = 128;        // Starts the process, suspended		
        public const UInt16 NTX_PROC_XM = 256;        // Attaches to XM to specfied realtime process during creation, if XM is configured at its location.
        public const UInt16 NTX_PROC_NOTXM = 512;        // Attaches to XD of specfied realtime process during creation

        // Possible types for NTXHANDLE
        public const UInt16 NTX_TYPE_RT_PROCESS = 1;
        public const UInt16 NTX_TYPE_RT_THREAD = 2;
        public const UInt16 NTX_TYPE_MAILBOX = 3;
        public const UInt16 NTX_TYPE_RT_SEMAPHORE = 4;
        public const UInt16 NTX_TYPE_REGION = 5;
        public const UInt16 NTX_TYPE_RT_SHARED_MEMORY = 6;
        public const UInt16 NTX_TYPE_EXTENSION = 7;
        public const UInt16 NTX_TYPE_PORT = 9;
        public const UInt16 NTX_TYPE_POOL = 10;
        public const UInt16 NTX_TYPE_HEAP = 10;
        public const UInt16 NTX_TYPE_SERVICE = 11;
        public const UInt16 NTX_TYPE_REFOBJ = 12;
        public const UInt16 NTX_TYPE_ALARM = 13;
        /// <summary>
        /// The queue and RSL type codes go past 255, so these constants and the GetType result need
        /// 16 bits.
        /// </summary>
        public const UInt16 NTX_TYPE_QUEUE = 513;
        public const UInt16 NTX_TYPE_RSL_OBJECT = 1281;
        public const UInt16 NTX_TYPE_RSL_REFERENCE = 1282;

        // "Returned by ntxGetType" when hObj is -1 or 0
        public const UInt16 NTX_ERROR = 0xFFFF;

        // Maximum size of events, resource, mailboxes. 
        public const UInt32 NTX_BAD_SIZE = 0xffffffff;   // ntxCreateRtEvent()

        // "Returned by ntxMapRtSharedMemoryEx when an error occur"
        public const UInt16 NTX_BAD_NTXSTATUS = 0xFFFF;

        // Defines for NTXHANDLE (4 Bits max, from bit 28 to 31)
        public const UInt32 NTX_MAP_WRITE = 0x00000004;
        /// <summary>
        /// Flags for the dwFlags argument of MapRtSharedMemoryEx. NTX_MAP_WRITE and
        /// NTX_MAP_UNALIGNED are distinct bits, so they can be combined with a bitwise OR.
        /// </summary>
        public const UInt32 NTX_MAP_UNALIGNED = 0x00010000;

        /// <summary>
        /// Passed by reference to the native process-creation call through the first
        /// CreateRtProcess overload. C# structs default to sequential layout, so the four 32-bit
        /// fields reach native code as 16 bytes in declaration order.
        /// </summary>
        public struct NTXPROCATTRIBS
        {
            /// <summary>
            /// Field order must match the native structure, because the marshaller copies the
            /// fields in the order they are declared.
            /// </summary>
            public UInt32 dwPoolMin,
                          dwPoolMax,
                          dwVsegSize,
                          dwObjDirSize;
        }
        /// <summary>
        /// Starts with the same four fields as NTXPROCATTRIBS and adds dwWaitForInit, so its first
        /// 16 bytes have the same layout.
        /// </summary>
        public struct NTXPROCATTRIBSEX
        {
            /// <summary>
            /// The fifth field, dwWaitForInit, sits at byte offset 16, right after the fields
            /// shared with NTXPROCATTRIBS.
            /// </summary>
            public UInt32 dwPoolMin,
                          dwPoolMax,
                          dwVsegSize,
                          dwObjDirSize,
                          dwWaitForInit;
        }

        /// <summary>
        /// Bound to the W entry point with CharSet.Unicode, so the file name and argument strings
        /// are marshalled as UTF-16.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess32(IntPtr hLoc, String pExecutableFile, String pProcessArguments, ref NTXPROCATTRIBS pProcessAttributes, UInt32 dwFlags);

        /// <summary>
        /// Same entry point and signature, bound to the 64-bit library. Only one of the pair is
        /// ever called in a given process.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess64(IntPtr hLoc, String pExecutableFile, String pProcessArguments, ref NTXPROCATTRIBS pProcessAttributes, UInt32 dwFlags);

        /// <summary>
        /// Second overload of the same entry point that takes the attributes as a raw pointer. This
        /// lets the CreateRtProcess overload without attributes pass IntPtr.Zero instead of a
        /// struct.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess32(IntPtr hLoc, String pExecutableFile, String pProcessArguments, IntPtr pProcessAttributes, UInt32 dwFlags);

        /// <summary>
        /// 64-bit counterpart of the raw-pointer overload above.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess64(IntPtr hLoc, String pExecutableFile, String pProcessArguments, IntPtr pProcessAttributes, UInt32 dwFlags);

        /// <summary>
        /// Bound to the ntxext library rather than ntx. phMbox is passed by reference, so a handle
        /// written by the native side comes back to the caller.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxStartRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxStartRtProcess32(IntPtr hProc, ref IntPtr phMbox);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxStartRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxStartRtProcess64(IntPtr hProc, ref IntPtr phMbox);

        /// <summary>
        /// pdwExitCode is passed by reference so the native call can return the exit code through
        /// it. The return value is a 16-bit status.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxWaitForRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxWaitForRtProcess32(IntPtr hProcess, Int32 msWait, ref UInt32 pdwExitCode);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxWaitForRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxWaitForRtProcess64(IntPtr hProcess, Int32 msWait, ref UInt32 pdwExitCode);

        /// <summary>
        /// Extended wait that takes a generic object handle and returns both a process handle
        /// (phProc) and an exit code through reference parameters.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxWaitForRtProcessEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxWaitForRtProcessEx32(IntPtr hObject, Int32 dwMilliseconds, ref IntPtr phProc, ref UInt32 pdwExitCode);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxWaitForRtProcessEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxWaitForRtProcessEx64(IntPtr hObject, Int32 dwMilliseconds, ref IntPtr phProc, ref UInt32 pdwExitCode);

        /// <summary>
        /// Terminate is bound to ntx.dll, while the delete call below is bound to ntxext.dll. Each
        /// import has a fixed library, and the wrappers choose only by bitness.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxTerminateRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxTerminateRtProcess32(IntPtr hRtProcess);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxTerminateRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxTerminateRtProcess64(IntPtr hRtProcess);

        /// <summary>
        /// Bound to the ntxext pair of libraries, like the start and wait calls.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxDeleteRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxDeleteRtProcess32(IntPtr hProcess);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxDeleteRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxDeleteRtProcess64(IntPtr hProcess);

        /// <summary>
        /// Laid out sequentially. hLocation is pointer-sized, so the offsets of every later field
        /// differ between 32-bit and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NTXNODEINFO
        {
            /// <summary>
            /// Four bytes in a 32-bit process and eight in a 64-bit one.
            /// </summary>
            public IntPtr hLocation;
            /// <summary>
            /// With the struct's Unicode CharSet this is an inline buffer of 64 UTF-16 characters,
            /// which is 128 bytes, not a pointer to a string.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public String nodeName;
            /// <summary>
            /// Four single-byte fields follow the name, so they occupy four consecutive bytes.
            /// </summary>
            public byte nodeId;
            public byte nodeClass;
            public byte nodeSubClass;
            public byte netIdType;
            /// <summary>
            /// An inline 16-byte field. GetRtNodeInfo allocates the array when it is null before
            /// making the call.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] netId;
        }

        /// <summary>
        /// The struct is passed by reference, so the native call fills the caller's NTXNODEINFO in
        /// place.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetRtNodeInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 GetRtNodeInfo32(IntPtr iLocation, ref NTXNODEINFO iNodeInfo);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetRtNodeInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 GetRtNodeInfo64(IntPtr iLocation, ref NTXNODEINFO iNodeInfo);

        /// <summary>
        /// Takes an object handle and returns the location handle it belongs to as an IntPtr.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetLocationOfRtObject", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetLocationOfRtObject32(IntPtr hObject);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetLocationOfRtObject", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetLocationOfRtObject64(IntPtr hObject);

        /// <summary>
        /// Holds a single value, equal to E_OK (0). A node counts as running when GetRtStatus
        /// returns E_OK; comparing against this member needs a cast, because it is a different enum
        /// type.
        /// </summary>
        public enum eRtNodeStatus : ushort
        {
            /// <summary>
            /// ntxGetRtStatus answers E_OK when the node's kernel runs.
            /// </summary>
            NTX_RT_NODE_RUNNING = (ushort)entxError.E_OK
        }

        /// <summary>
        /// Backed by ushort so raw 16-bit status codes can be cast straight into it, as GetRtStatus
        /// does. A code with no matching member still casts without error and prints as its number.
        /// </summary>
        public enum entxError : ushort
        {
            E_OK = 0,
            /// <summary>
            /// Members without an explicit value count up from the previous one. E_TIME is
            /// therefore 1 and E_NOT_CONFIGURED is 8, and 9 and 10 have no name here.
            /// </summary>
            E_TIME,
            E_MEM,
            E_BUSY,
            E_LIMIT,
            E_CONTEXT,
            E_EXIST,
            E_STATE,
            E_NOT_CONFIGURED,
            E_TRANSMISSION = 11,
            E_SLOT = 12,
            E_FEXIST = 32,
            E_FNEXIST = 33,
            /// <summary>
            /// Declaration order is not numeric order here: E_VMEM (240) is listed before
            /// E_CANCELLED (225). Only the values matter when casting.
            /// </summary>
            E_VMEM = 240,
            E_CANCELLED = 225,
            E_INVALID_ADDR = 226,
            E_NO_LOCAL_BUFFER = 227,
            /// <summary>
            /// The codes from here to E_LOCATION have bit 0x8000 set; the E_NTX_ group below uses
            /// the 0x1001 to 0x1100 range.
            /// </summary>
            E_TYPE = 0x8002,
            E_PARAM = 0x8004,
            E_BAD_CALL = 0x8005,
            E_PROTECTION = 0x800d,
            E_BAD_ADDR = 0x800f,
            E_STRING = 0x8084,
            E_PROTOCOL = 0x80e0,
            E_PORT_ID_USED = 0x80e1,
            E_NUC_BAD_BUF = 0x80e2,
            E_SEND_NOT_COMPLETE = 0x80e3,
            E_ALIGNMENT = 0x80f1,
            E_LOCATION = 0x8F02,        // Location is not responding to INtime    
            /// <summary>
            /// These codes lie between 0x1001 and 0x1100, below the 0x8000 range of the codes
            /// above.
            /// </summary>
            E_NTX_INTERNAL_ERROR = 0x1001,
            E_NTX_COMM_FAILURE = 0x1002,
            E_NTX_KERNEL_FAILURE = 0x1003,
            E_NTX_DSM_INTERNAL_ERROR = 0x1004,
            E_NOT_AN_NTX_ERROR = 0x1100,
            /// <summary>
            /// A second name for 0. With two members sharing a value, ToString on 0 may return
            /// either name, so compare values rather than names.
            /// </summary>
            NTX_ERR_NONE = E_OK

        };

        /// <summary>
        /// Declared as returning entxError directly. Because the enum is ushort-backed, the native
        /// 16-bit result is read as an enum value with no cast needed.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxStartLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StartLocalRtNode32(IntPtr hLocation);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxStartLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StartLocalRtNode64(IntPtr hLocation);

        /// <summary>
        /// Same pattern as the start call: the 16-bit result comes back typed as entxError.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxStopLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StopLocalRtNode32(IntPtr hLocation);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxStopLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StopLocalRtNode64(IntPtr hLocation);

        /// <summary>
        /// Returns a raw UInt16. GetRtStatus casts it to entxError for the caller.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetRtStatus", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 GetRtStatus32(IntPtr hLocation);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetRtStatus", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 GetRtStatus64(IntPtr hLocation);

        /// <summary>
        /// Takes a location, a flags value (NTX_WAIT_FOR_IOPROXY or NTX_WAIT_FOR_IOSERVICE) and a
        /// timeout in milliseconds.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxWaitForIoService", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError WaitForIoService32(IntPtr hLoc, Int32 dwFlags, Int32 dwMilliseconds);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxWaitForIoService", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError WaitForIoService64(IntPtr hLoc, Int32 dwFlags, Int32 dwMilliseconds);

        /// <summary>
        /// The buffer is a raw IntPtr, so the wrapper owns its allocation and release. The int
        /// result is passed back to the caller unchanged.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxLoadRtErrorStringW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int LoadRtErrorString32(UInt16 Status, IntPtr lpBuffer, int nBufferMax);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxLoadRtErrorStringW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int LoadRtErrorString64(UInt16 Status, IntPtr lpBuffer, int nBufferMax);

        /// <summary>
        /// Takes the name as a managed String. The lookup imports further down instead receive
        /// ASCII bytes built by ToAsciiZ.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetLocationByName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetLocationByName32(String strName);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetLocationByName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetLocationByName64(String strName);

        /// <summary>
        /// Returns a process handle for the given location as an IntPtr.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetRootRtProcess", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetRootRtProcess32(IntPtr hLoc);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetRootRtProcess", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetRootRtProcess64(IntPtr hLoc);


        /// <summary>
        /// These are static readonly rather than const because IntPtr values cannot be C#
        /// constants. NTX_LOCAL and NTX_NULL_NTXHANDLE are both 0.
        /// </summary>
        public static readonly IntPtr NTX_LOCAL = (IntPtr)0;
        /// <summary>
        /// -2 becomes an all-ones-but-last-bit pointer value, which is 32 bits wide or 64 bits wide
        /// depending on the process.
        /// </summary>
        public static readonly IntPtr NTX_ALL_LOCAL_LOCATIONS = (IntPtr)(-2);
        /// <summary>
        /// NTX_UNDEFINED_LOCATION and NTX_BAD_NTXHANDLE are both -1, so a comparison cannot tell
        /// them apart by value alone.
        /// </summary>
        public static readonly IntPtr NTX_UNDEFINED_LOCATION = (IntPtr)(-1);
        public static readonly IntPtr NTX_NULL_NTXHANDLE = (IntPtr)0;
        public static readonly IntPtr NTX_BAD_NTXHANDLE = (IntPtr)(-1);

        /// <summary>
        /// The name is a byte array passed as a pointer to its first byte. The caller must
        /// therefore supply the terminating zero, which ToAsciiZ adds.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxLookupNtxhandle", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupNtxhandle32(IntPtr hProc, byte[] pName, int time);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxLookupNtxhandle", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupNtxhandle64(IntPtr hProc, byte[] pName, int time);

        /// <summary>
        /// The result is meant to be compared with the NTX_TYPE_* constants or with NTX_ERROR.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxGetType32(IntPtr hObj);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxGetType64(IntPtr hObj);

        /// <summary>
        /// Same byte-array name convention as the handle lookup, but the timeout here is unsigned.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxLookupRtQueueHandle", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupRtQueueHandle32(IntPtr hLoc, byte[] QueueName, UInt32 dwMilliseconds);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxLookupRtQueueHandle", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupRtQueueHandle64(IntPtr hLoc, byte[] QueueName, UInt32 dwMilliseconds);

        /// <summary>
        /// Eight UInt32 fields, which is 32 bytes in both 32-bit and 64-bit processes, since none
        /// of the fields is pointer-sized.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MSG_DESCRIPTOR
        {
            /// <summary>
            /// All fields are fixed-width unsigned 32-bit values; their order must match the native
            /// descriptor because the struct is laid out sequentially.
            /// </summary>
            public UInt32 location, msgId, reserved1, dwUserParam;
            public UInt32 length, data, reserved, reserved2;
        };

        /// <summary>
        /// The descriptor is filled by reference and the message size is written back through
        /// pMsgSize. The Boolean result is marshalled as a 4-byte BOOL, where any nonzero value
        /// means true.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxReceiveRtDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxReceiveRtDataMessage32(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, UInt32 msgBufferSize, UInt32 msWait, ref UInt32 pMsgSize);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxReceiveRtDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxReceiveRtDataMessage64(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, UInt32 msgBufferSize, UInt32 msWait, ref UInt32 pMsgSize);


        /// <summary>
        /// Deletes a mailbox by handle and returns a 16-bit status.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxDeleteRtMailbox", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxDeleteRtMailbox32(IntPtr hMailbox);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxDeleteRtMailbox", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxDeleteRtMailbox64(IntPtr hMailbox);

        /// <summary>
        /// The message is a raw pointer, so the caller must keep the memory it points to valid for
        /// the whole call.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxSendRtShortDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxSendRtShortDataMessage32(IntPtr hQueue, IntPtr pMsg, UInt32 dwMsgLength);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxSendRtShortDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxSendRtShortDataMessage64(IntPtr hQueue, IntPtr pMsg, UInt32 dwMsgLength);

        /// <summary>
        /// Like the short send, but it also takes a timeout (msWait).
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxSendRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxSendRtLongDataMessage32(IntPtr hQueue, IntPtr msg, UInt32 msgLength, UInt32 msWait);

        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxSendRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxSendRtLongDataMessage64(IntPtr hQueue, IntPtr msg, UInt32 msgLength, UInt32 msWait);

        /// <summary>
        /// The Boolean-returning queue calls return no status code of their own, so this call is
        /// the place to read a numeric code as entxError.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetLastRtError", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError ntxGetLastRtError32();

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetLastRtError", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError ntxGetLastRtError64();

        /// <summary>
        /// The caller supplies the buffer and its length. The descriptor and the received size are
        /// written back through the reference parameters.
        /// </summary>
        [DllImport("ntxext.dll", EntryPoint = "ntxGetRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxGetRtLongDataMessage32(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, IntPtr msgBuffer, UInt32 msgBufferLength, ref UInt32 msgSize);
        /// <summary>
        /// 64-bit counterpart taken from ntxext64.dll.
        /// </summary>
        [DllImport("ntxext64.dll", EntryPoint = "ntxGetRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean ntxGetRtLongDataMessage64(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, IntPtr msgBuffer, UInt32 msgBufferLength, ref UInt32 msgSize);

        /// <summary>
        /// The length is a ushort, so a single call can pass at most 65535 bytes.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxSendRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxSendRtData32(IntPtr hMailbox, IntPtr pMessage, ushort wActualLength);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxSendRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxSendRtData64(IntPtr hMailbox, IntPtr pMessage, ushort wActualLength);

        /// <summary>
        /// This call takes no buffer length, only a pointer and a timeout. The caller sizes the
        /// buffer at pMessage.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxReceiveRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxReceiveRtData32(IntPtr hMailbox, IntPtr pMessage, Int32 dwMilliseconds);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxReceiveRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxReceiveRtData64(IntPtr hMailbox, IntPtr pMessage, Int32 dwMilliseconds);

        /// <summary>
        /// Takes a segment handle plus NTX_MAP_* flags and returns an IntPtr.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxMapRtSharedMemoryEx", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxMapRtSharedMemoryEx32(IntPtr hSegment, UInt32 dwFlags);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxMapRtSharedMemoryEx", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxMapRtSharedMemoryEx64(IntPtr hSegment, UInt32 dwFlags);

        /// <summary>
        /// Counterpart of the map call; it returns a 16-bit status.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxUnmapRtSharedMemory", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxUnmapRtSharedMemory32(IntPtr hSegment);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxUnmapRtSharedMemory", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxUnmapRtSharedMemory64(IntPtr hSegment);

        /// <summary>
        /// Takes an initial count, a maximum count and flags for a semaphore at the given location,
        /// and returns its handle.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxCreateRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtSemaphore32(IntPtr hLoc, UInt32 dwInitCount, UInt32 dwMaxCount, UInt32 dwFlags);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxCreateRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtSemaphore64(IntPtr hLoc, UInt32 dwInitCount, UInt32 dwMaxCount, UInt32 dwFlags);

        /// <summary>
        /// wUnits is 16 bits, so one call can release at most 65535 units.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxReleaseRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxReleaseRtSemaphore32(IntPtr hSemaphore, UInt16 wUnits);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxReleaseRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxReleaseRtSemaphore64(IntPtr hSemaphore, UInt16 wUnits);

        /// <summary>
        /// The timeout parameter is declared as 16 bits here, so the values the wrapper can pass
        /// range from 0 to 65535.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxWaitForRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxWaitForRtSemaphore32(IntPtr hSemaphore, UInt16 wUnits, UInt16 dwMilliseconds);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxWaitForRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 ntxWaitForRtSemaphore64(IntPtr hSemaphore, UInt16 wUnits, UInt16 dwMilliseconds);

        /// <summary>
        /// Takes no arguments and returns a 32-bit version number.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetINtimeVersionNumber", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ntxGetINtimeVersionNumber32();

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetINtimeVersionNumber", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ntxGetINtimeVersionNumber64();

        /// <summary>
        /// Each text buffer is paired with its size, and the buffers are raw pointers filled as
        /// UTF-16 through the W entry point.
        /// </summary>
        [DllImport("ntx.dll", EntryPoint = "ntxGetINtimeVersionW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ntxGetINtimeVersion32(IntPtr productVersion, int versionSize, IntPtr updateVersion, int updateSize);

        /// <summary>
        /// 64-bit counterpart taken from ntx64.dll.
        /// </summary>
        [DllImport("ntx64.dll", EntryPoint = "ntxGetINtimeVersionW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 ntxGetINtimeVersion64(IntPtr productVersion, int versionSize, IntPtr updateVersion, int updateSize);

        /// <summary>
        /// Set once, when the class is first used. An 8-byte IntPtr means a 64-bit process, which
        /// selects the *64 imports; a 4-byte one selects the others. P/Invoke resolves a library on
        /// first call, so only the matching library is ever loaded.
        /// </summary>
        static bool Is64Bit = Marshal.SizeOf(typeof(IntPtr)) == 8;

        /// <summary>
        /// ProcessAttributes arrives by value and is then passed by reference, so anything the
        /// native side writes into it stays in this local copy and does not reach the caller.
        /// </summary>
        public static IntPtr CreateRtProcess(IntPtr hLoc, String ExecutableFile, String ProcessArguments, ntxAPI.NTXPROCATTRIBS ProcessAttributes, UInt32 dwFlags)
        {
            if (Is64Bit == true)
                return ntxCreateRtProcess64(hLoc, ExecutableFile, ProcessArguments, ref ProcessAttributes, dwFlags);
            else
                return ntxCreateRtProcess32(hLoc, ExecutableFile, ProcessArguments, ref ProcessAttributes, dwFlags);

        }

        /// <summary>
        /// For callers with no attributes: it passes IntPtr.Zero through the raw-pointer import
        /// overload.
        /// </summary>
        public static IntPtr CreateRtProcess(IntPtr hLoc, String ExecutableFile, String ProcessArguments, UInt32 dwFlags)
        {
            if (Is64Bit == true)
                return ntxCreateRtProcess64(hLoc, ExecutableFile, ProcessArguments, IntPtr.Zero, dwFlags);
            else
                return ntxCreateRtProcess32(hLoc, ExecutableFile, ProcessArguments, IntPtr.Zero, dwFlags);

        }
        /// <summary>
        /// The mailbox handle comes back through phMbox, and the 16-bit status is returned
        /// unchanged.
        /// </summary>
        public static UInt16 StartRtProcess(IntPtr hProc, ref IntPtr phMbox)
        {
            if (Is64Bit == true)
                return ntxStartRtProcess64(hProc, ref phMbox);
            else
                return ntxStartRtProcess32(hProc, ref phMbox);
        }
        /// <summary>
        /// Waits up to msWait milliseconds and writes the exit code through pdwExitCode. The status
        /// is returned unchanged.
        /// </summary>
        public static UInt16 WaitForRtProcess(IntPtr hProcess, Int32 msWait, ref UInt32 pdwExitCode)
        {
            if (Is64Bit == true)
                return ntxWaitForRtProcess64(hProcess, msWait, ref pdwExitCode);
            else
                return ntxWaitForRtProcess32(hProcess, msWait, ref pdwExitCode);
        }
        /// <summary>
        /// Returns the process handle in phProc and the exit code in pdwExitCode; both are written
        /// by reference.
        /// </summary>
        public static UInt16 WaitForRtProcessEx(IntPtr hObject, Int32 dwMilliseconds, ref IntPtr phProc, ref UInt32 pdwExitCode)
        {
            if (Is64Bit == true)
                return ntxWaitForRtProcessEx64(hObject, dwMilliseconds, ref phProc, ref pdwExitCode);
            else
                return ntxWaitForRtProcessEx32(hObject, dwMilliseconds, ref phProc, ref pdwExitCode);
        }
        /// <summary>
        /// Passes the handle through and returns the native status unchanged.
        /// </summary>
        public static UInt16 TerminateRtProcess(IntPtr hRtProcess)
        {
            if (Is64Bit == true)
                return ntxTerminateRtProcess64(hRtProcess);
            else
                return ntxTerminateRtProcess32(hRtProcess);
        }
        /// <summary>
        /// Uses the ntxext pair of libraries, unlike TerminateRtProcess, which uses the ntx pair.
        /// </summary>
        public static UInt16 DeleteRtProcess(IntPtr hProcess)
        {
            if(Is64Bit == true)
                return ntxDeleteRtProcess64(hProcess);
            else
                return ntxDeleteRtProcess32(hProcess);
        }

        /// <summary>
        /// A caller can pass a default-constructed NTXNODEINFO. netId is allocated here, while
        /// nodeName may stay null for the call.
        /// </summary>
        public static UInt16 GetRtNodeInfo(IntPtr iLocation, ref NTXNODEINFO iNodeInfo)
        {
            // The struct is passed by ref, so netId and the node info the native call fills in
            // reach the caller.
            if(iNodeInfo.netId == null)
                iNodeInfo.netId = new byte[16];
            if (Is64Bit == true)
                return GetRtNodeInfo64(iLocation, ref iNodeInfo);
            else
                return GetRtNodeInfo32(iLocation, ref iNodeInfo);
        }

        /// <summary>
        /// Returns the location handle from the native call without checking it.
        /// </summary>
        public static IntPtr GetLocationOfRtObject(IntPtr hObject)
        {
            if (Is64Bit == true)
                return GetLocationOfRtObject64(hObject);
            else
                return GetLocationOfRtObject32(hObject);
        }

        /// <summary>
        /// The result is already typed as entxError, so it is returned with no cast.
        /// </summary>
        public static entxError StartLocalRtNode(IntPtr hLocation)
        {
            if (Is64Bit == true)
                return StartLocalRtNode64(hLocation);
            else
                return StartLocalRtNode32(hLocation);
        }

        /// <summary>
        /// Same shape as StartLocalRtNode.
        /// </summary>
        public static entxError StopLocalRtNode(IntPtr hLocation)
        {
            if (Is64Bit == true)
                return StopLocalRtNode64(hLocation);
            else
                return StopLocalRtNode32(hLocation);
        }

        /// <summary>
        /// Casts the raw 16-bit status to entxError. For example, 0 becomes E_OK, which is the
        /// value eRtNodeStatus.NTX_RT_NODE_RUNNING stands for.
        /// </summary>
        public static entxError GetRtStatus(IntPtr hLocation)
        {
            if (Is64Bit == true)
                return (entxError)GetRtStatus64(hLocation);
            else
                return (entxError)GetRtStatus32(hLocation);
        }

        /// <summary>
        /// Passes the flags and timeout straight through; no validation is done here.
        /// </summary>
        public static entxError WaitForIoService(IntPtr hLoc, Int32 dwFlags, Int32 dwMilliseconds)
        {
            if (Is64Bit == true)
                return WaitForIoService64(hLoc, dwFlags, dwMilliseconds);
            else
                return WaitForIoService32(hLoc, dwFlags, dwMilliseconds);
        }

        /// <summary>
        /// Allocates an unmanaged buffer, has the native call write the message text into it,
        /// copies the text into oString and frees the buffer. The native int result is returned
        /// unchanged.
        /// </summary>
        public static Int32 LoadRtErrorString(UInt16 Status, ref String oString)
        {
            // Initial value that is always overwritten by one of the two branches below.
            Int32 e = 0;
            // The size passed to the native call is 200 characters, as in GetINtimeVersion, so
            // the buffer takes 200 * 2 bytes; the text is then read from it as UTF-16.
            var ptr = Marshal.AllocHGlobal(200 * 2);
            if (Is64Bit == true)
                e = LoadRtErrorString64(Status, ptr, 200);
            else
                e = LoadRtErrorString32(Status, ptr, 200);

            // PtrToStringUni reads UTF-16 characters up to the first null character, so it relies
            // on the native call terminating the text.
            oString = Marshal.PtrToStringUni(ptr);
            // The buffer is freed only after the copy, because oString must hold managed text
            // before the memory is released.
            Marshal.FreeHGlobal(ptr);

            return e;
        }

        /// <summary>
        /// The String is passed as is; unlike the byte-array lookups, no ASCII conversion happens
        /// here.
        /// </summary>
        public static IntPtr GetLocationByName(String strName)
        {
            if(Is64Bit == true)
                return ntxGetLocationByName64(strName);
            else
                return ntxGetLocationByName32(strName);
        }

        /// <summary>
        /// Passes the location through and returns the native process handle.
        /// </summary>
        public static IntPtr GetRootRtProcess(IntPtr hLoc)
        {
            if (Is64Bit == true)
                return ntxGetRootRtProcess64(hLoc);
            else
                return ntxGetRootRtProcess32(hLoc);
        }


        /// <summary>
        /// Converts the name with ToAsciiZ before the call. A null name throws in the conversion
        /// before any native call is made.
        /// </summary>
        public static IntPtr LookupNtxhandle(IntPtr hProc, String strName, Int32 time)
        {
            if(Is64Bit)
                return ntxLookupNtxhandle64(hProc, ToAsciiZ(strName), time);
            else
                return ntxLookupNtxhandle32(hProc, ToAsciiZ(strName), time);
        }

        /// <summary>
        /// Builds a null-terminated ASCII byte array. For example, "AB" becomes {0x41, 0x42, 0x00}.
        /// Characters outside ASCII become '?' under Encoding.ASCII, and a null string throws
        /// ArgumentNullException.
        /// </summary>
        private static byte[] ToAsciiZ(String s)
        {
            var b = Encoding.ASCII.GetBytes(s);
            // Array.Resize copies the bytes into a new array one element longer. The new last
            // element defaults to 0, which serves as the terminator.
            Array.Resize(ref b, b.Length + 1);
            return b;
        }

        /// <summary>
        /// Returns the native type code for comparison with the NTX_TYPE_* constants or NTX_ERROR.
        /// </summary>
        public static UInt16 GetType(IntPtr hObj)
        {
            if(Is64Bit)
                return ntxGetType64(hObj);
            else
                return ntxGetType32(hObj);
        }

        /// <summary>
        /// Same name conversion as LookupNtxhandle, with an unsigned timeout.
        /// </summary>
        public static IntPtr LookupRtQueueHandle(IntPtr hLoc, String QueueName, UInt32 dwMilliseconds)
        {
            if(Is64Bit)
                return ntxLookupRtQueueHandle64(hLoc, ToAsciiZ(QueueName), dwMilliseconds);
            else
                return ntxLookupRtQueueHandle32(hLoc, ToAsciiZ(QueueName), dwMilliseconds);
        }

        /// <summary>
        /// Returns the native Boolean. The descriptor and the message size come back through the
        /// reference parameters.
        /// </summary>
        public static Boolean ReceiveRtDataMessage(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, UInt32 msgBufferSize, UInt32 msWait, ref UInt32 pMsgSize)
        {
            if(Is64Bit)
                return ntxReceiveRtDataMessage64(hQueue, ref msgDesc, msgBufferSize, msWait, ref pMsgSize);
            else
                return ntxReceiveRtDataMessage32(hQueue, ref msgDesc, msgBufferSize, msWait, ref pMsgSize);
        }

        /// <summary>
        /// Returns the native 16-bit status unchanged.
        /// </summary>
        public static UInt16 DeleteRtMailbox(IntPtr hMailbox)
        {
            if(Is64Bit)
                return ntxDeleteRtMailbox64(hMailbox);
            else
                return ntxDeleteRtMailbox32(hMailbox);
        }

        /// <summary>
        /// The caller owns the memory at pMsg and dwMsgLength gives its length in the call.
        /// </summary>
        public static Boolean SendRtShortDataMessage(IntPtr hQueue, IntPtr pMsg, UInt32 dwMsgLength)
        {
            if(Is64Bit)
                return ntxSendRtShortDataMessage64(hQueue, pMsg, dwMsgLength);
            else
                return ntxSendRtShortDataMessage32(hQueue, pMsg, dwMsgLength);
        }

        /// <summary>
        /// Same as the short send but with a timeout.
        /// </summary>
        public static Boolean SendRtLongDataMessage(IntPtr hQueue, IntPtr msg, UInt32 msgLength, UInt32 msWait)
        {
            if(Is64Bit)
                return ntxSendRtLongDataMessage64(hQueue, msg, msgLength, msWait);
            else
                return ntxSendRtLongDataMessage32(hQueue, msg, msgLength, msWait);
        }

        /// <summary>
        /// Returns the error code as entxError; unnamed codes still come through as their numeric
        /// value.
        /// </summary>
        public static entxError GetLastRtError()
        {
            if(Is64Bit)
                return ntxGetLastRtError64();
            else
                return ntxGetLastRtError32();
        }

        /// <summary>
        /// The caller allocates msgBuffer and states its length; msgSize and the descriptor are
        /// written back.
        /// </summary>
        public static Boolean GetRtLongDataMessage(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, IntPtr msgBuffer, UInt32 msgBufferLength, ref UInt32 msgSize)
        {
            if(Is64Bit)
                return ntxGetRtLongDataMessage64(hQueue, ref msgDesc, msgBuffer, msgBufferLength, ref msgSize);
            else
                return ntxGetRtLongDataMessage32(hQueue, ref msgDesc, msgBuffer, msgBufferLength, ref msgSize);
        }

        /// <summary>
        /// The ushort length caps a single message at 65535 bytes.
        /// </summary>
        public static UInt16 SendRtData(IntPtr hMailbox, IntPtr pMessage, UInt16 wActualLength)
        {
            if(Is64Bit)
                return ntxSendRtData64(hMailbox, pMessage, wActualLength);
            else
                return ntxSendRtData32(hMailbox, pMessage, wActualLength);
        }

        /// <summary>
        /// Returns the native 16-bit result; the data lands in the caller's buffer at pMessage.
        /// </summary>
        public static UInt16 ReceiveRtData(IntPtr hMailbox, IntPtr pMessage, Int32 dwMilliseconds)
        {
            if(Is64Bit)
                return ntxReceiveRtData64(hMailbox, pMessage, dwMilliseconds);
            else
                return ntxReceiveRtData32(hMailbox, pMessage, dwMilliseconds);
        }

        /// <summary>
        /// The returned IntPtr is passed straight back, with no check against any error value.
        /// </summary>
        public static IntPtr MapRtSharedMemoryEx(IntPtr hSegment, UInt32 dwFlags)
        {
            if(Is64Bit)
                return ntxMapRtSharedMemoryEx64(hSegment, dwFlags);
            else
                return ntxMapRtSharedMemoryEx32(hSegment, dwFlags);
        }

        /// <summary>
        /// Returns the native 16-bit status unchanged.
        /// </summary>
        public static UInt16 UnmapRtSharedMemory(IntPtr hSegment)
        {
            if(Is64Bit)
                return ntxUnmapRtSharedMemory64(hSegment);
            else
                return ntxUnmapRtSharedMemory32(hSegment);
        }

        /// <summary>
        /// Returns the new semaphore handle without checking it.
        /// </summary>
        public static IntPtr CreateRtSemaphore(IntPtr hLoc, UInt32 dwInitCount, UInt32 dwMaxCount, UInt32 dwFlags)
        {
            if(Is64Bit)
                return ntxCreateRtSemaphore64(hLoc, dwInitCount, dwMaxCount, dwFlags);
            else
                return ntxCreateRtSemaphore32(hLoc, dwInitCount, dwMaxCount, dwFlags);
        }

        /// <summary>
        /// Returns the native 16-bit status unchanged.
        /// </summary>
        public static UInt16 ReleaseRtSemaphore(IntPtr hSemaphore, UInt16 wUnits)
        {
            if(Is64Bit)
                return ntxReleaseRtSemaphore64(hSemaphore, wUnits);
            else
                return ntxReleaseRtSemaphore32(hSemaphore, wUnits);
        }

        /// <summary>
        /// Both the unit count and the timeout are 16-bit values on this path.
        /// </summary>
        public static UInt16 WaitForRtSemaphore(IntPtr hSemaphore, UInt16 wUnits, UInt16 dwMilliseconds)
        {
            if(Is64Bit)
                return ntxWaitForRtSemaphore64(hSemaphore, wUnits, dwMilliseconds);
            else
                return ntxWaitForRtSemaphore32(hSemaphore, wUnits, dwMilliseconds);
        }

        /// <summary>
        /// Returns the native 32-bit version number unchanged.
        /// </summary>
        public static UInt32 GetINtimeVersionNumber()
        {
            if(Is64Bit)
                return ntxGetINtimeVersionNumber64();
            else
                return ntxGetINtimeVersionNumber32();
        }

        /// <summary>
        /// Fills two 32-character UTF-16 buffers through the native call. The two strings are
        /// assigned only when the call returns 0; on any other result both ref arguments keep the
        /// values the caller passed in.
        /// </summary>
        public static UInt32 GetINtimeVersion(ref String productVersion, ref String updateVersion)
        {
            // s counts characters and is what the native call receives; each UTF-16 character
            // takes 2 bytes, so 32 characters need a 64-byte allocation.
            int s = 32;
            var ptr = Marshal.AllocHGlobal(s*2);
            int s2 = 32;
            var ptr2 = Marshal.AllocHGlobal(s2*2);
            UInt32 ret = 0;
            if(Is64Bit)
                ret = ntxGetINtimeVersion64(ptr, s, ptr2, s2);
            else
                ret = ntxGetINtimeVersion32(ptr, s, ptr2, s2);

            // A result of 0 is treated as success; only then are the buffers read.
            if (ret == 0)
            {
                productVersion = Marshal.PtrToStringUni(ptr);
                updateVersion = Marshal.PtrToStringUni(ptr2);
            }
            // Both buffers are freed on every path after the call, whether or not the strings were
            // copied.
            Marshal.FreeHGlobal(ptr);
            Marshal.FreeHGlobal(ptr2);
            return ret;
        }
        #endregion
    }
}
