/*
 * Reads and writes entries of a milling tool-offset table, addressed by a channel index and an
 * offset index, that hold L and R geometry and wear values, a Q value and a comment.
 * ToolCompMillDLL binds each operation to a cdecl export of NCTrtch.dll. ToolCompMillSerialize
 * offers the same operations through one sequential struct per method ID, in which every argument
 * follows a header giving its direction and byte length. Each serialized call runs Init, copies
 * the arguments in, calls TransferData, and copies results back only when the transfer succeeds. A
 * failed transfer yields -1, which is also the preset value of every Return_Data field.
 */
using System;
using System.Runtime.InteropServices;
namespace AlnoTo.Direct.Channel {
  /// <summary>
  /// Every import returns an int status from the native side. Getters take the value by ref so the
  /// native function writes straight into the caller's variable, while setters pass the value by
  /// copy.
  /// </summary>
  internal class ToolCompMillDLL {
    /// <summary>
    /// [In, Out] on the ref double means the caller's current value is also marshaled in, so a
    /// getter sees whatever the variable held before the call.
    /// </summary>
    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_LGeom")]
    public static extern int GetToolOffsetMill_LGeom( int chIndex, int offsetIndex, [In, Out] ref double Value );

    /// <summary>
    /// Setter pattern: the double goes across by value and the only thing returned is the int
    /// status.
    /// </summary>
    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="SetToolOffsetMill_LGeom")]
    public static extern int SetToolOffsetMill_LGeom( int chIndex, int offsetIndex, double Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_LWear")]
    public static extern int GetToolOffsetMill_LWear( int chIndex, int offsetIndex, [In, Out] ref double Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="SetToolOffsetMill_LWear")]
    public static extern int SetToolOffsetMill_LWear( int chIndex, int offsetIndex, double Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_RGeom")]
    public static extern int GetToolOffsetMill_RGeom( int chIndex, int offsetIndex, [In, Out] ref double Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="SetToolOffsetMill_RGeom")]
    public static extern int SetToolOffsetMill_RGeom( int chIndex, int offsetIndex, double Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_RWear")]
    public static extern int GetToolOffsetMill_RWear( int chIndex, int offsetIndex, [In, Out] ref double Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="SetToolOffsetMill_RWear")]
    public static extern int SetToolOffsetMill_RWear( int chIndex, int offsetIndex, double Value );

    /// <summary>
    /// The Q value travels as a four-byte int in the single-value getter and setter, unlike the
    /// combined read further down.
    /// </summary>
    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_QValue")]
    public static extern int GetToolOffsetMill_QValue( int chIndex, int offsetIndex, [In, Out] ref int Value );

    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="SetToolOffsetMill_QValue")]
    public static extern int SetToolOffsetMill_QValue( int chIndex, int offsetIndex, int Value );

    /// <summary>
    /// The comment comes back as a raw pointer, not a managed string; reading the text behind it is
    /// left to the caller.
    /// </summary>
    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_Comment")]
    public static extern int GetToolOffsetMill_Comment( int chIndex, int offsetIndex, [In, Out] ref IntPtr Value );

    /// <summary>
    /// LPWStr hands the native side a null-terminated UTF-16 copy of the managed string for the
    /// duration of the call.
    /// </summary>
    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="SetToolOffsetMill_Comment")]
    public static extern int SetToolOffsetMill_Comment( int chIndex, int offsetIndex, [In, MarshalAs(UnmanagedType.LPWStr)] string Value );

    /// <summary>
    /// One native call fills all five fields of an entry; here the Q value is a single byte rather
    /// than the int used by the Q-value getter and setter.
    /// </summary>
    [DllImport( "NCTrtch.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl, EntryPoint="GetToolOffsetMill_All")]
    public static extern int GetAll( int iChIndex, int iOffsetIndex, [In, Out] ref double oLGeom, [In, Out] ref double oLWear, [In, Out] ref double oRGeom, [In, Out] ref double oRWear, [In, Out] ref byte oQValue );

  };

  /// <summary>
  /// Server-side counterpart of ToolCompMillDLL. Each method packs its arguments into a fixed
  /// request struct, sends it through VELRETORInternal.Interface.TransferData and unpacks the reply. The signatures
  /// match the DLL imports so that either path can serve a call.
  /// </summary>
  internal class ToolCompMillSerialize {
    /// <summary>
    /// Each ID is written into the MethodID header by the Init of the struct whose name carries the
    /// same number, so the ID is all that tells the two directions of one field apart; two
    /// operations sharing an ID could not be told apart in the header.
    /// </summary>
    private static UInt32 M_GetToolOffsetMill_LGeom=71201;
    private static UInt32 M_SetToolOffsetMill_LGeom=71202;
    private static UInt32 M_GetToolOffsetMill_LWear=71203;
    private static UInt32 M_SetToolOffsetMill_LWear=71204;
    private static UInt32 M_GetToolOffsetMill_RGeom=71205;
    private static UInt32 M_SetToolOffsetMill_RGeom=71206;
    private static UInt32 M_GetToolOffsetMill_RWear=71207;
    private static UInt32 M_SetToolOffsetMill_RWear=71208;
    private static UInt32 M_GetToolOffsetMill_QValue=71209;
    private static UInt32 M_SetToolOffsetMill_QValue=71210;
    private static UInt32 M_GetToolOffsetMill_Comment=71211;
    private static UInt32 M_SetToolOffsetMill_Comment=71212;
    /// <summary>
    /// Used only by s_71213, whose field list differs from the twelve single-value structs.
    /// </summary>
    private static UInt32 M_GetToolOffsetMill_All=71213;

    /// <summary>
    /// Sequential layout keeps fields in declared order, so the byte image handed to TransferData
    /// is header, data, header, data; reordering or retyping a field changes that image and the
    /// lengths set in Init.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71201 {
      /// <summary>
      /// Leads the struct so the operation and its parameter count come before any parameter.
      /// </summary>
      public InterfaceConfig.sBuffData MethodID;

      /// <summary>
      /// Each parameter is a header immediately followed by its data; an int occupies 4 bytes,
      /// matching the length set in Init.
      /// </summary>
      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      /// <summary>
      /// The double occupies 8 bytes, which is the length Init records for this header.
      /// </summary>
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      /// <summary>
      /// The status comes last, after every parameter.
      /// </summary>
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      /// <summary>
      /// Init writes only the headers and the Return_Data preset and leaves the argument fields
      /// alone, so callers must run it before copying their arguments in.
      /// </summary>
      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_LGeom;
        // Four parameters: chIndex, offsetIndex, Value and the return status.
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        // Preset to -1 so the struct reports -1 unless the transfer writes a status back.
        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Same layout as s_71201 apart from the method ID; the setter that uses it reads back only
    /// Return_Data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71202 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_SetToolOffsetMill_LGeom;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Request layout for reading LWear; only the method ID differs from s_71201.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71203 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_LWear;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Request layout for writing LWear, laid out like the other double-valued setters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71204 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_SetToolOffsetMill_LWear;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Request layout for reading RGeom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71205 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_RGeom;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Request layout for writing RGeom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71206 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_SetToolOffsetMill_RGeom;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Request layout for reading RWear.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71207 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_RWear;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Request layout for writing RWear, the last of the eight double-valued structs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71208 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public double Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_SetToolOffsetMill_RWear;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 8;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Q-value request: the same shape as the double-valued structs, but Value is an int, so its
    /// header length drops from 8 to 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71209 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public int Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_QValue;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // Length 4 matches the int in Value_Data; it would have to change together with that
        // field's type.
        this.Value_Head.Length = 4;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Q-value setter layout, with the same 4-byte value as s_71209.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71210 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      public int Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_SetToolOffsetMill_QValue;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.Value_Head.Length = 4;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// The comment is carried inline as a fixed character buffer rather than as a pointer, so it
    /// travels inside the struct's own bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71211 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      /// <summary>
      /// With the struct's Unicode charset, ByValTStr reserves 512 UTF-16 characters inline; the
      /// marshaler stores at most 511 of text plus a terminating null and cuts anything longer.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
      public string  Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_Comment;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // 512 characters at 2 bytes each gives 1024 bytes, the size of the inline buffer; changing
        // SizeConst without this length would make the header disagree with the data.
        this.Value_Head.Length = 512 * 2;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Comment setter layout, identical to s_71211 apart from the method ID.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct s_71212 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData Value_Head;
      /// <summary>
      /// A comment longer than 511 characters is truncated by the marshaler before it is sent.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
      public string  Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_SetToolOffsetMill_Comment;
        this.MethodID.NumOfParams = 4;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // Must stay in step with SizeConst above, for the same reason as in s_71211.
        this.Value_Head.Length = 512 * 2;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
      }
    }

    /// <summary>
    /// Has no StructLayout attribute, but a C# struct is sequential by default, so declared field
    /// order still fixes the byte image.
    /// </summary>
    private struct s_71213 {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData chIndex_Head;
      public int chIndex_Data;
      public InterfaceConfig.sParData offsetIndex_Head;
      public int offsetIndex_Data;
      public InterfaceConfig.sParData LGeom_Head;
      public double LGeom;
      public InterfaceConfig.sParData LWear_Head;
      public double LWear;
      public InterfaceConfig.sParData RGeom_Head;
      public double RGeom;
      public InterfaceConfig.sParData RWear_Head;
      public double RWear;
      public InterfaceConfig.sParData QValue_Head;
      /// <summary>
      /// A single byte, so its header length is 1.
      /// </summary>
      public byte QValue;
      public InterfaceConfig.sParData Return_Head;
      public int  Return_Data;

      public void Init() {
        this.MethodID.MethodID = M_GetToolOffsetMill_All;
        // Eight parameters: chIndex, offsetIndex, the four doubles, QValue and the return status.
        this.MethodID.NumOfParams = 8;

        this.chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.chIndex_Head.Length = 4;
        this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        this.offsetIndex_Head.Length = 4;
        // The five result fields are marked d_out; only the two indices are inputs.
        this.LGeom_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.LGeom_Head.Length = 8;
        this.LWear_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.LWear_Head.Length = 8;
        this.RGeom_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.RGeom_Head.Length = 8;
        this.RWear_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.RWear_Head.Length = 8;
        this.QValue_Head.Dir = InterfaceConfig.eDataDir.d_out;
        this.QValue_Head.Length = 1;
        this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        this.Return_Head.Length = 1;

        this.Return_Data = -1;
        // The outputs start at zero, so a field the transfer does not write reaches the caller as
        // 0.
        this.LGeom = 0;
        this.LWear = 0;
        this.RGeom = 0;
        this.RWear = 0;
        this.QValue = 0;
      }
    }

    /// <summary>
    /// Value is sent in and copied back. If the transfer fails, the method returns -1 before the
    /// copy, so a caller passing 2.5 still holds 2.5 afterwards.
    /// </summary>
    public static int GetToolOffsetMill_LGeom(int chIndex, int offsetIndex, [In, Out] ref double Value) {
      s_71201 RetData = new s_71201();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      // TransferData takes the struct by ref, so any reply lands in the same struct that was sent.
      if (!VELRETORInternal.Interface.TransferData<s_71201>(ref RetData))
        return -1;

      // Reached only after a successful transfer.
      Value = RetData.Value_Data;

      // A -1 from a failed transfer and a -1 left in Return_Data look the same to the caller.
      return RetData.Return_Data;
    }

    /// <summary>
    /// Setter: Value is sent and nothing but the status is read back.
    /// </summary>
    public static int SetToolOffsetMill_LGeom(int chIndex, int offsetIndex, double Value) {
      s_71202 RetData = new s_71202();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      // On failure, -1 is returned without reading the struct again.
      if (!VELRETORInternal.Interface.TransferData<s_71202>(ref RetData))
        return -1;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Same sequence as the LGeom getter, under the LWear method ID.
    /// </summary>
    public static int GetToolOffsetMill_LWear(int chIndex, int offsetIndex, [In, Out] ref double Value) {
      s_71203 RetData = new s_71203();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71203>(ref RetData))
        return -1;

      Value = RetData.Value_Data;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Writes LWear; the result is only the status.
    /// </summary>
    public static int SetToolOffsetMill_LWear(int chIndex, int offsetIndex, double Value) {
      s_71204 RetData = new s_71204();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71204>(ref RetData))
        return -1;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Reads RGeom with the same copy-in, copy-back steps as the other getters.
    /// </summary>
    public static int GetToolOffsetMill_RGeom(int chIndex, int offsetIndex, [In, Out] ref double Value) {
      s_71205 RetData = new s_71205();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71205>(ref RetData))
        return -1;

      Value = RetData.Value_Data;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Writes RGeom.
    /// </summary>
    public static int SetToolOffsetMill_RGeom(int chIndex, int offsetIndex, double Value) {
      s_71206 RetData = new s_71206();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71206>(ref RetData))
        return -1;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Reads RWear; Value keeps its old content when the transfer fails.
    /// </summary>
    public static int GetToolOffsetMill_RWear(int chIndex, int offsetIndex, [In, Out] ref double Value) {
      s_71207 RetData = new s_71207();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71207>(ref RetData))
        return -1;

      Value = RetData.Value_Data;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Writes RWear.
    /// </summary>
    public static int SetToolOffsetMill_RWear(int chIndex, int offsetIndex, double Value) {
      s_71208 RetData = new s_71208();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71208>(ref RetData))
        return -1;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Q-value getter: the int is sent and returned through the 4-byte Value field.
    /// </summary>
    public static int GetToolOffsetMill_QValue(int chIndex, int offsetIndex, [In, Out] ref int Value) {
      s_71209 RetData = new s_71209();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71209>(ref RetData))
        return -1;

      // Copied back only when the transfer succeeded.
      Value = RetData.Value_Data;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Q-value setter, sending a 4-byte int.
    /// </summary>
    public static int SetToolOffsetMill_QValue(int chIndex, int offsetIndex, int Value) {
      s_71210 RetData = new s_71210();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71210>(ref RetData))
        return -1;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Unlike the native import, which hands back a pointer, this returns the text as a string. The
    /// incoming Value is never copied into the request; only the reply is read.
    /// </summary>
    public static int GetToolOffsetMill_Comment(int chIndex, int offsetIndex, [In, Out] ref string Value) {
      s_71211 RetData = new s_71211();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;

      if (!VELRETORInternal.Interface.TransferData<s_71211>(ref RetData))
        return -1;

      // The marshaler reads the inline buffer up to its first null, so the string holds at most
      // 511 characters.
      Value = RetData.Value_Data;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Sends the comment inline in the fixed buffer of s_71212.
    /// </summary>
    public static int SetToolOffsetMill_Comment(int chIndex, int offsetIndex, [In, MarshalAs(UnmanagedType.LPWStr)] string Value) {
      s_71212 RetData = new s_71212();		//.....Return value

      RetData.Init();
      RetData.chIndex_Data = chIndex;
      RetData.offsetIndex_Data = offsetIndex;
      // Text past 511 characters is dropped when the struct is marshaled.
      RetData.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_71212>(ref RetData))
        return -1;

      return RetData.Return_Data;
    }

    /// <summary>
    /// Reads all five fields of an entry in one round trip.
    /// </summary>
    public static int GetAll(int iChIndex, int iOffsetIndex, [In, Out] ref double oLGeom, [In, Out] ref double oLWear, [In, Out] ref double oRGeom, [In, Out] ref double oRWear, [In, Out] ref byte oQValue) {
      s_71213 RetData = new s_71213();		//.....Return value

      RetData.Init();
      // Only the two indices are copied in; the ref outputs are not sent.
      RetData.chIndex_Data = iChIndex;
      RetData.offsetIndex_Data = iOffsetIndex;

      if (!VELRETORInternal.Interface.TransferData<s_71213>(ref RetData))
        return -1;

      // All five outputs are assigned together after a successful transfer; on failure none of
      // them change.
      oLGeom = RetData.LGeom;
      oLWear = RetData.LWear;
      oRGeom = RetData.RGeom;
      oRWear = RetData.RWear;
      oQValue = RetData.QValue;

      // The status comes from the same reply that filled the outputs.
      return RetData.Return_Data;
    }

  };
};
