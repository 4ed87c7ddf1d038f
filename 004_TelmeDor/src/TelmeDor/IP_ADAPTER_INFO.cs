/*
 * Wraps a byte copy of one native adapter-info record and reads its fields at fixed offsets that
 * shift with pointer width. A record is copied from unmanaged memory through a pointer, or viewed
 * in an existing buffer through the base class. Next follows the pointer in the first slot and
 * copies the record it points to, so walking the adapter list means reading Next until it returns
 * null. Embedded address lists are returned as IP_ADDR_STRING views over this record's buffer,
 * while CurrentIpAddress follows a pointer and copies its target.
 */
using System;
using System.Runtime.InteropServices;

namespace TelmeDor
{
  public class IP_ADAPTER_INFO : SelfMarshalledStruct
  {
    /// <summary>
    /// Record size in bytes: 640 in a 32-bit process, 704 in a 64-bit one.
    /// </summary>
    private static int maxlength=Marshal.SizeOf(typeof(IntPtr))==8?704:640;

    /// <summary>
    /// Extra bytes per pointer slot on 64-bit; later fields shift by a multiple of it, e.g.
    /// LeaseExpires moves from 636 to 636+60=696 (after the 8-byte LeaseObtained), ending at 704.
    /// </summary>
    private static int offs=Marshal.SizeOf(typeof(IntPtr))==8?4:0;

    public IP_ADAPTER_INFO() : base (maxlength) {}
    public IP_ADAPTER_INFO(byte[] data, int offset) : base (data,offset){}

    public IP_ADAPTER_INFO(IntPtr pData, int offset) : base (maxlength) 
    {
      if(Marshal.SizeOf(typeof(IntPtr))==8)
        Marshal.Copy(new IntPtr(pData.ToInt64()+offset),data,0,maxlength);
      else
        Marshal.Copy(new IntPtr(pData.ToInt32()+offset),data,0,maxlength);
    }

    public IP_ADAPTER_INFO Next
    {
      get
      {
        if(Marshal.SizeOf(typeof(IntPtr))==8)
        {
          // The first 4 or 8 bytes hold the pointer to the following record, and zero marks the
          // end of the list.
          if(GetInt64(0)==0)
            return null;
          else
            return new IP_ADAPTER_INFO(new IntPtr(GetInt64(0)),0);                    
        }
        else
        {
          if(GetInt32(0)==0)
            return null;
          else
            return new IP_ADAPTER_INFO(new IntPtr(GetInt32(0)),0);                  
        }            
      }
    }

    /// <summary>
    /// Every field after the leading pointer moves by one offs, so ComboIndex is at 4 in a 32-bit
    /// process and 8 in a 64-bit one.
    /// </summary>
    public uint ComboIndex{get{return GetUInt32(4+offs);}set{Set(typeof(uint),4+offs,value);}}
    public string AdapterName{get{return GetStringAscii(8+offs,260);}set{Set(typeof(string),8+offs,value);}}
    public string Description{get{return GetStringAscii(268+offs,132);}set{Set(typeof(string),268+offs,value);}}
    public uint AddressLength{get{return GetUInt32(400+offs);}set{Set(typeof(uint),400+offs,value);}}
    /// <summary>
    /// The address slot spans 8 bytes, from 404 up to Index at 412 (32-bit), and the returned slice
    /// is AddressLength bytes long.
    /// </summary>
    public byte[] Address{get{return GetSlice(404+offs,(int)AddressLength);}}
    public uint Index{get{return GetUInt32(412+offs);}set{Set(typeof(uint),412+offs,value);}}
    public uint Type{get{return GetUInt32(416+offs);}set{Set(typeof(uint),416+offs,value);}}
    public uint DhcpEnabled{get{return GetUInt32(420+offs);}set{Set(typeof(uint),420+offs,value);}}

    public IP_ADDR_STRING CurrentIpAddress
    {
      get
      {                
        // This pointer slot starts at 424 in a 32-bit process and at 424+8=432 in a 64-bit one; a
        // zero pointer gives null instead of a copied entry.
        IntPtr ptr=Marshal.SizeOf(typeof(IntPtr))==8?new IntPtr(GetInt64(424+offs*2)):new IntPtr(GetInt32(424+offs*2));
        if (ptr==IntPtr.Zero) return null;
        return new IP_ADDR_STRING(ptr,0);
      }
    }

    /// <summary>
    /// Each embedded IP_ADDR_STRING grows from 40 to 48 bytes on 64-bit, so each later offset adds
    /// 2*offs more: IpAddressList is at 440, GatewayList at 440+48=488 and DhcpServer at 536.
    /// </summary>
    public IP_ADDR_STRING IpAddressList{get{return new IP_ADDR_STRING(data,428+offs*3);}}
    public IP_ADDR_STRING GatewayList{get{return new IP_ADDR_STRING(data,468+offs*5);}}
    public IP_ADDR_STRING DhcpServer{get{return new IP_ADDR_STRING(data,508+offs*7);}}
    public int HaveWins{get{return GetInt32(548+offs*9);}set{Set(typeof(int),548+offs*9,value);}}
    /// <summary>
    /// On 64-bit, HaveWins ends at 588 and this entry starts at 552+40=592, the next 8-byte
    /// boundary.
    /// </summary>
    public IP_ADDR_STRING PrimaryWinsServer{get{return new IP_ADDR_STRING(data,552+offs*10);}}
    public IP_ADDR_STRING SecondaryWinsServer{get{return new IP_ADDR_STRING(data,592+offs*12);}}
    public uint LeaseObtained{get{return GetUInt32(632+offs*14);}set{Set(typeof(uint),632+offs*14,value);}}
    public uint LeaseExpires{get{return GetUInt32(636+offs*15);}set{Set(typeof(uint),636+offs*15,value);}}
  }
}
