/*
 * Overlays iVal and four byte fields on one four-byte block to read or write its raw bytes.
 */
using System.Runtime.InteropServices;

namespace TelmeDor;

[StructLayout(LayoutKind.Explicit)]
public class IntConverterParam
{
    [FieldOffset(0)]
    public int iVal;
    /// <summary>
    /// Highest offset, so the most significant byte on little-endian hardware.
    /// </summary>
    [FieldOffset(3)]
    public byte First;
    [FieldOffset(2)]
    public byte Second;
    [FieldOffset(1)]
    public byte Third;
    [FieldOffset(0)]
    public byte Fourth;
}
