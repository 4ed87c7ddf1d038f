/*
 * Reads one entry of a native linked list of address and mask strings. Each entry is 40 bytes in a
 * 32-bit process and 48 in a 64-bit one. An entry is either copied from a pointer or viewed inside
 * a parent record's buffer at an offset. Next copies the entry that its first pointer slot points
 * to and returns null when that pointer is zero.
 */
using System;
using System.Runtime.InteropServices;

namespace TelmeDor
{
  public class IP_ADDR_STRING : SelfMarshalledStruct
  {
    /// <summary>
    /// On 64-bit the entry grows by 8 bytes, not 4: the 8-byte pointer, two 16-byte strings and a
    /// 4-byte context make 44 bytes, padded to 48.
    /// </summary>
    private static int offs=Marshal.SizeOf(typeof(IntPtr))==8?4:0;

    public IP_ADDR_STRING() : base (40+offs*2) {}
    public IP_ADDR_STRING(byte[] data, int offset) : base (data,offset){}

    public IP_ADDR_STRING(IntPtr pData, int offset) : base (40+offs*2) 
    {
      if(Marshal.SizeOf(typeof(IntPtr))==8)
        Marshal.Copy(new IntPtr(pData.ToInt64()+offset),data,0,40+offs*2);
      else
        Marshal.Copy(new IntPtr(pData.ToInt32()+offset),data,0,40+offs*2);
    }

    public IP_ADDR_STRING Next
    {
      get
      {
        if(Marshal.SizeOf(typeof(IntPtr))==8)
        {
          if(GetInt64(0)==0)
            return null;
          else
            return new IP_ADDR_STRING(new IntPtr(GetInt64(0)),0);                    
        }
        else
        {
          if(GetInt32(0)==0)
            return null;
          else
            return new IP_ADDR_STRING(new IntPtr(GetInt32(0)),0);                  
        }            
      }      
    }

    /// <summary>
    /// Adding baseOffset keeps these views correct when this entry is itself a view inside a parent
    /// buffer; the mask starts 16 bytes after the address, at 8 and 24 on 64-bit.
    /// </summary>
    public IP_ADDRESS_STRING IpAddress{get{return new IP_ADDRESS_STRING(data,baseOffset+4+offs);}}
    public IP_ADDRESS_STRING IpMask{get{return new IP_ADDRESS_STRING(data,baseOffset+20+offs);}}
    public uint Context{get{return GetUInt32(36+offs);}set{Set(typeof(uint),36+offs,value);}}
  }
}
