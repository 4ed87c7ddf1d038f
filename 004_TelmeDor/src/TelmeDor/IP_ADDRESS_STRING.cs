/*
 * Holds the 16-byte text field of an address or mask, copied from unmanaged memory or viewed
 * inside a parent's buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace TelmeDor
{
  public class IP_ADDRESS_STRING : SelfMarshalledStruct
  {
    public IP_ADDRESS_STRING() : base (16) {}
    public IP_ADDRESS_STRING(byte[] data, int offset) : base (data,offset){}

    public IP_ADDRESS_STRING(IntPtr pData, int offset) : base (16) 
    {
      if(Marshal.SizeOf(typeof(IntPtr))==8)
        Marshal.Copy(new IntPtr(pData.ToInt64()+offset),data,0,16);
      else
        Marshal.Copy(new IntPtr(pData.ToInt32()+offset),data,0,16);
    }

    /// <summary>
    /// Reads at most 15 characters, so the sixteenth byte is left for the terminator.
    /// </summary>
    public string String{get{return GetStringAscii(0,15);}set{Set(typeof(string),0,value);}}
  }
}
