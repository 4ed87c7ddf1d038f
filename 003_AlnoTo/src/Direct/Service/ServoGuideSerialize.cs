using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    class ServoGuideSerialize
    {
static uint M_ServoGStart = 90501;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_90501
{
public InterfaceConfig.sBuffData MethodID;
public InterfaceConfig.sParData Return_Head;
public byte Return_Data;
public void Init ()
{
// Alle Member initialisieren
MethodID.MethodID = M_ServoGStart;
MethodID.NumOfParams = 1;
Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
Return_Head.Length = 1;
Return_Data = 0;
}
}
public static void ServoGStart ()
{
s_90501 n_Data = new s_90501();
n_Data.Init();
VELRETORInternal.Interface.TransferData(ref n_Data);
}

static uint M_ServoGStop = 90502;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_90502
{
public InterfaceConfig.sBuffData MethodID;
public InterfaceConfig.sParData Return_Head;
public byte Return_Data;
public void Init ()
{
// Alle Member initialisieren
MethodID.MethodID = M_ServoGStop;
MethodID.NumOfParams = 1;
Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
Return_Head.Length = 1;
Return_Data = 0;
}
}
public static void ServoGStop ()
{
s_90502 n_Data = new s_90502();
n_Data.Init();
VELRETORInternal.Interface.TransferData(ref n_Data);
}

static uint M_ServoGGetNextPos = 90503;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_90503
{
public InterfaceConfig.sBuffData MethodID;
public InterfaceConfig.sParData servPos_Head;
public ServoGuide.ServoPos servPos_Data;
public InterfaceConfig.sParData Return_Head;
public byte Return_Data;
public void Init ()
{
// Alle Member initialisieren
MethodID.MethodID = M_ServoGGetNextPos;
MethodID.NumOfParams = 2;
servPos_Head.Dir = InterfaceConfig.eDataDir.d_in;
servPos_Head.Length = Marshal.SizeOf(typeof(ServoGuide.ServoPos));
Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
Return_Head.Length = 1;
Return_Data = 0;
}
}
public static byte ServoGGetNextPos (ref ServoGuide.ServoPos servPos)
{
s_90503 n_Data = new s_90503();
n_Data.Init();
n_Data.servPos_Data = servPos;
if (VELRETORInternal.Interface.TransferData(ref n_Data))
{
servPos = n_Data.servPos_Data;
return n_Data.Return_Data;
}
return 0;
}

static uint M_ServoAskDiff = 90504;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_90504
{
public InterfaceConfig.sBuffData MethodID;
public InterfaceConfig.sParData Return_Head;
public int Return_Data;
public void Init ()
{
// Alle Member initialisieren
MethodID.MethodID = M_ServoAskDiff;
MethodID.NumOfParams = 1;
Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
Return_Head.Length = 4;
Return_Data = 0;
}
}
public static int ServoAskDiff ()
{
s_90504 n_Data = new s_90504();
n_Data.Init();
if (VELRETORInternal.Interface.TransferData(ref n_Data))
{
return n_Data.Return_Data;
}
return 0;
}
}
}
