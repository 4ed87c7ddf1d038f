/*
 * Pings an IPv4 host through the Windows ICMP helper API and formats the results like the ping
 * command. Ping opens an ICMP handle, sends four echo requests with a 32-character payload, TTL
 * 255 and a 30 ms timeout, and builds one line per reply plus counts and trip times. The summary
 * is then put ahead of the reply lines before the handle is closed.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace TelmeDor
{
	public static class myPing
	{
		/// <summary>
		/// Sequential layout keeps the fields in the order of the native structures so marshaling
		/// maps each one.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct ICMP_OPTIONS
		{
			public byte    Ttl;
			public byte    Tos;
			public byte    Flags;
			public byte    OptionsSize;
			public IntPtr OptionsData;
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct ICMP_ECHO_REPLY
		{
			public Int32         Address;
			public Int32         Status;
			public Int32         RoundTripTime;
			public Int16         DataSize;
			public Int16         Reserved;
			public IntPtr        DataPtr;
			public ICMP_OPTIONS  Options;
			/// <summary>
			/// Fixed inline buffer that counts toward Marshal.SizeOf(Reply), the reply size given
			/// to IcmpSendEcho.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 250)]
			public String        Data;
		}		
		[DllImport("iphlpapi.dll", SetLastError=true)]
		private static extern IntPtr IcmpCreateFile();
		[DllImport("iphlpapi.dll", SetLastError=true)]
		private static extern bool IcmpCloseHandle(IntPtr handle);
		[DllImport("iphlpapi.dll", SetLastError=true)]
		private static extern Int32 IcmpSendEcho(
			IntPtr icmpHandle,
			Int32 destinationAddress,
			String requestData, 
			Int32 requestSize, 
			ref ICMP_OPTIONS requestOptions,
			ref ICMP_ECHO_REPLY replyBuffer,
			Int32 replySize, 
			Int32 timeout);

		/// <summary>
		/// The incoming value of output becomes a heading before the summary; the return value
		/// comes from the last IcmpSendEcho call.
		/// </summary>
		public static int Ping(IPAddress IP,ref String output)
		{
			IntPtr				    Handle       = IntPtr.Zero;
			Int32					 IPAddress     = 0;
  		  ICMP_OPTIONS		 Options       = new ICMP_OPTIONS();
		  ICMP_ECHO_REPLY   Reply         = new ICMP_ECHO_REPLY();
		  int               ret           = -1;
		  int[]             results       = new int[4];
		  String				    Equals		 = "=";
		  String           tmpoutput	 = output;
		  int				SuccessCount   = 0;
		  int				FailCount      = 0;
		  int				FailPercent    = 0;
		  int				MinTripTime	 = 9999999;
		  int				MaxTripTime	 = 0;
		  int				AvgTripTime	 = 0;

		  output         = "";
	      Handle		   = IcmpCreateFile();
		  // BitConverter reads the address bytes in stored order, so the int keeps network byte
		  // order in memory.
		  IPAddress      = BitConverter.ToInt32(IP.GetAddressBytes(), 0);
	      String data    = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";


		  Options.Ttl    = 255;

		  for (int i=0;i<results.Length;i++)
          {
			// A fresh reply each attempt keeps earlier values from carrying over.
			Reply          = new ICMP_ECHO_REPLY();
			ret            = IcmpSendEcho(Handle, IPAddress, data, data.Length, ref Options, ref Reply, Marshal.SizeOf(Reply), 30);

            results[i]     = ret;

			if(Reply.RoundTripTime < 1)
				Equals = "<1";
			else
				Equals = "=" + Reply.RoundTripTime;
            
			// A reply TTL of zero is reported as unreachable.
			if(Reply.Options.Ttl > 0)
				output = output + "Reply from "  + IP + ": echo size=" + data.Length + " time" + Equals + "ms TTL=" +Reply.Options.Ttl+ "\r\n";
			else
				output = output + "Reply from "  + IP + ": echo size=" + data.Length + " Destination host unreachable\r\n";
			if(results[i]>0)
				SuccessCount ++;
			if(results[i]<1)
				FailCount    ++;
			if(MinTripTime>Reply.RoundTripTime)
				MinTripTime = Reply.RoundTripTime;
			if(MaxTripTime<Reply.RoundTripTime)
				MaxTripTime = Reply.RoundTripTime;

			AvgTripTime	  +=Reply.RoundTripTime;
  		  }
		  // Integer division over four attempts, e.g. 10+12+11+13=46 gives 11.
		  AvgTripTime/=results.Length;
		  // One failure of four gives 100*1/4 = 25 percent.
		  if(FailCount>0)
			FailPercent = 100* FailCount/results.Length;
		  else
			FailPercent = 0;
		  tmpoutput = tmpoutput+" Sent = 4, Received = "+SuccessCount+", Lost = "+FailCount+" ("+FailPercent+"% loss)\r\n";
		  tmpoutput = tmpoutput+" Minimum trip times = "+MinTripTime+"ms, Maximum = "+MaxTripTime+"ms, Average = "+AvgTripTime+"ms\r\n";
		  output	= tmpoutput+output;
		  IcmpCloseHandle(Handle);
		  return ret;
		}
	}
}
