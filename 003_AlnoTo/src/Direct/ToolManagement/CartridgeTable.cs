/*
 * Gives the program one entry point to the cartridge table, whose rows link a cartridge and pocket
 * to a tool row, by forwarding every call to one of two backends. Each method of CartridgeTable
 * reads Config.HMIClientMode at call time and passes its arguments unchanged to
 * CartridgeTableSerialize when it is true, or to the native NCTrtTool.dll through
 * CartridgeTableDLL when it is false. Return values and ref outputs come back from whichever
 * backend was chosen, with no translation. Callers therefore never pick a backend themselves, and
 * the two backends must keep matching signatures for every call.
 */
namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Holds no state of its own: the mode flag decides the backend on each call, so changing
    /// Config.HMIClientMode at run time redirects later calls without any reset.
    /// </summary>
    public class CartridgeTable
    {
        /// <summary>
        /// These are static readonly rather than const, so they cannot serve as case labels in a
        /// switch or as attribute arguments. Their byte type matches sCartTransfer.ToolOverlap, the
        /// field they are compared against.
        /// </summary>
        public static readonly byte TOOL_OVERLAP_MINUSMINUS = 3;
        public static readonly byte TOOL_OVERLAP_MINUS = 1;
        public static readonly byte TOOL_OVERLAP_NONE = 0;
        public static readonly byte TOOL_OVERLAP_PLUSMINUS = 9;
        public static readonly byte TOOL_OVERLAP_PLUS = 8;
        public static readonly byte TOOL_OVERLAP_PLUSPLUS = 12;

        /// <summary>
        /// Because the flag is tested here and not cached, the native library is touched only if a
        /// call runs while HMIClientMode is false. A client that stays in that mode never needs
        /// NCTrtTool.dll present.
        /// </summary>
        public static int getCartridgeTableLength() 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeTableLength();
            else
                return CartridgeTableDLL.getCartridgeTableLength();
        }

        public static int getCartridgeLength(int n) 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeLength(n);
            else
                return CartridgeTableDLL.getCartridgeLength(n);
        }

        public static int getCartridgeSpSbyLength()
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeSpSbyLength();
            else
                return CartridgeTableDLL.getCartridgeSpSbyLength();
        }
        public static int getCartridgeStartOfSpCart() 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeStartOfSpCart();
            else
                return CartridgeTableDLL.getCartridgeStartOfSpCart();
        }

        public static int getCartridgeRow_RowId(int n) 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_RowId(n);
            else
                return CartridgeTableDLL.getCartridgeRow_RowId(n);
        }

        public static int getCartridgeRow_CartridgeId(int n) 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_CartridgeId(n);
            else
                return CartridgeTableDLL.getCartridgeRow_CartridgeId(n);
        }

        public static int getCartridgeRow_PocketId(int n) 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_PocketId(n);
            else
                return CartridgeTableDLL.getCartridgeRow_PocketId(n);
        }

        public static int getCartridgeRow_ToolRowId(int n) 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_ToolRowId(n);
            else
                return CartridgeTableDLL.getCartridgeRow_ToolRowId(n);
        }

        /// <summary>
        /// Both indices are ref rather than out, so callers must initialise them before the call.
        /// The backend writes the range found for iCartridge into them, and the int result comes
        /// back separately.
        /// </summary>
        public static int getCartridgeRow_CartIndex( int iCartridge, ref int oStartIndex, ref int oEndIndex) {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_CartIndex(iCartridge, ref oStartIndex,  ref oEndIndex);
            else
                return CartridgeTableDLL.getCartridgeRow_CartIndex(iCartridge, ref oStartIndex,  ref oEndIndex);
        }

        public static int getCartridgeRow_OSizePlace( int iCartID, int n, int iWidth) 
        {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_OSizePlace(iCartID, n, iWidth);
            else
                return CartridgeTableDLL.getCartridgeRow_OSizePlace(iCartID, n, iWidth);
        }

        /// <summary>
        /// The two sizes are sbyte, so they can be negative and are limited to -128..127. The
        /// native declaration passes them as signed 8-bit values.
        /// </summary>
        public static int getCartridgeRow_OSizePlaceChain(
            int iCartID, int iPot, sbyte iLeftSize, sbyte iRightSize) {

            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_OSizePlaceChain(iCartID,  iPot, iLeftSize,  iRightSize);
            else
                return CartridgeTableDLL.getCartridgeRow_OSizePlaceChain(iCartID,  iPot, iLeftSize,  iRightSize);
        }

        /// <summary>
        /// Native code fills this struct through a ref pointer. As a C# struct with no layout
        /// attribute it is laid out sequentially, so the field order and types here must match the
        /// native struct byte for byte. Reordering fields or widening ToolOverlap would corrupt
        /// every value read back.
        /// </summary>
        public struct sCartTransfer {
            public int RowId;
            public int CartId;
            public int PotId;
            public byte ToolOverlap;
        }
        /// <summary>
        /// The native routine is named getCartridgeRow_AllData, unlike this wrapper, because
        /// DllImport takes the exported symbol from the extern method's own name. iGetOversizePlace
        /// is passed through unchanged.
        /// </summary>
        public static int get_AllData(int iCartIntIdx, ref sCartTransfer oData, bool iGetOversizePlace)
        {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.get_AllData(iCartIntIdx, ref oData, iGetOversizePlace);
            else
                return CartridgeTableDLL.getCartridgeRow_AllData(iCartIntIdx, ref oData, iGetOversizePlace);
        }

        /// <summary>
        /// Fills four outputs in one call. These are the cartridge row, the tool row as a
        /// ToolTable.sRowTransfer, and one byte each for left and right width. Both structs cross
        /// to native code by reference, so ToolTable.sRowTransfer is bound to the same layout rule
        /// as sCartTransfer.
        /// </summary>
        public static int get_AllToolData(
            int iCartIntIdx, 
            ref sCartTransfer oCartData, 
            ref ToolTable.sRowTransfer oToolData, 
            ref byte oWidthLeft, 
            ref byte oWidthRight, 
            bool iGetOversizePlace) 
        {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.get_AllToolData(iCartIntIdx, ref oCartData, ref oToolData, ref oWidthLeft, ref oWidthRight, iGetOversizePlace);
            else
                return CartridgeTableDLL.getCartridgeRow_AllToolData(iCartIntIdx, ref oCartData, ref oToolData, ref oWidthLeft, ref oWidthRight, iGetOversizePlace);
        }

        /// <summary>
        /// UseMutex is only forwarded; whether a lock is taken is decided by the backend. The
        /// setters for PocketId and ToolRowId below follow the same pattern.
        /// </summary>
        public static int setCartridgeRow_CartridgeId(int n, int data, bool UseMutex) {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.setCartridgeRow_CartridgeId(n, data, UseMutex);
            else
                return CartridgeTableDLL.setCartridgeRow_CartridgeId(n, data, UseMutex);
        }

        public static int setCartridgeRow_PocketId(int n, int data, bool UseMutex) {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.setCartridgeRow_PocketId(n, data, UseMutex);
            else
                return CartridgeTableDLL.setCartridgeRow_PocketId(n, data, UseMutex);
        }

        public static int setCartridgeRow_ToolRowId(int n, int data, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.setCartridgeRow_ToolRowId(n, data, UseMutex);
            else
                return CartridgeTableDLL.setCartridgeRow_ToolRowId(n, data, UseMutex);
        }

        /// <summary>
        /// Takes no arguments and forwards straight to the backend's table reinitialisation. The
        /// int result is returned to the caller as is.
        /// </summary>
        public static int setCartridgeRow_ReIntiTable()
        {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.setCartridgeRow_ReIntiTable();
            else
                return CartridgeTableDLL.setCartridgeRow_ReIntiTable();
        }

        /// <summary>
        /// Adds one tool to a cartridge pocket in a single backend call, taking the cartridge id,
        /// pot id and tool row id together.
        /// </summary>
        public static int setCartridgeRow_InsertTool(int iCartridgeId, int iPotId, int iToolRowId, bool UseMutex)
        {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.setCartridgeRow_InsertTool(iCartridgeId, iPotId, iToolRowId, UseMutex);
            else
                return CartridgeTableDLL.setCartridgeRow_InsertTool(iCartridgeId, iPotId, iToolRowId, UseMutex);
        }

        /// <summary>
        /// Finds a tool by cartridge and pot, not by row index n as most getters above do.
        /// </summary>
        public static int getCartridgeRow_ToolId(int iCartridge, int iPot) {
            if (Config.HMIClientMode)
                return CartridgeTableSerialize.getCartridgeRow_ToolId(iCartridge, iPot);
            else
                return CartridgeTableDLL.getCartridgeRow_ToolId(iCartridge, iPot);
        }

    }
    /// <summary>
    /// With no access modifier this top-level class is internal, so code outside the assembly
    /// reaches the native table only through CartridgeTable.
    /// </summary>
    class CartridgeTableDLL
    {
        /// <summary>
        /// Cdecl means the caller clears the arguments from the stack. SetLastError lets
        /// Marshal.GetLastWin32Error read the native error code right after a call. The library is
        /// loaded on first use, so a missing DLL only raises DllNotFoundException when a method is
        /// actually called.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeTableLength();

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeLength(int n);

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeSpSbyLength();

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeStartOfSpCart();

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_RowId( int n);

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_CartridgeId( int n);

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_PocketId( int n);

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_ToolRowId( int n);

        /// <summary>
        /// The two ref ints are marshalled as pointers to 32-bit integers that the native code
        /// writes through.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_CartIndex( int iCartridge, ref int oStartIndex, ref int oEndIndex);

        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_OSizePlace( int iCartID, int n, int iWidth);

        /// <summary>
        /// Without MarshalAs U1, a bool would be marshalled as a four-byte Win32 BOOL. U1 sends it
        /// as a single byte, which must match the native parameter type. Every bool parameter in
        /// this class uses it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_AllData(int iCartIntIdx, ref CartridgeTable.sCartTransfer oData,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool iGetOversizePlace);


        /// <summary>
        /// Passes the two structs and two bytes as pointers, so the native side writes straight
        /// into the caller's variables.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_AllToolData(
            int iCartIntIdx, 
            ref CartridgeTable.sCartTransfer oCartData, 
            ref ToolTable.sRowTransfer oToolData, 
            ref byte oWidthLeft, 
            ref byte oWidthRight,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool iGetOversizePlace);

        /// <summary>
        /// The row index n selects the row, and data is the new cartridge id. The mutex flag is
        /// marshalled as one byte like the other bools.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int setCartridgeRow_CartridgeId(int n, int data, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseMutex);


        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int setCartridgeRow_PocketId(int n, int data,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseMutex);


        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int setCartridgeRow_ToolRowId(int n, int data,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseMutex);


        /// <summary>
        /// Takes no parameters, so only its name and calling convention have to match the export.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int setCartridgeRow_ReIntiTable();


        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int setCartridgeRow_InsertTool(int iCartridgeId, int iPotId, int iToolRowId,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseMutex);


        /// <summary>
        /// Has no EntryPoint, so the export must be named exactly getCartridgeRow_ToolId.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true)]
        public static extern int getCartridgeRow_ToolId(int iCartridge, int iPot);


        /// <summary>
        /// Each sbyte crosses as a signed 8-bit value. Widening either parameter here would need
        /// the same change in the native signature.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int getCartridgeRow_OSizePlaceChain(
            int iCartID, int iPot, sbyte iLeftSize, sbyte iRightSize);
    }
}
