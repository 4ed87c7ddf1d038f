/*
 * Plays a sound asynchronously from a file path or from an in-memory byte buffer. It calls the
 * Windows CE coredll PlaySound or the desktop winmm PlaySound, depending on Config.GetPlatformCE.
 * Each Play stops the current sound and unpins the previous buffer before starting the new one.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TelmeDor
{
  public class Sound
  {
    public Sound(string fileName)
    {
      m_fileName = fileName;
    }

    /// <summary>
    /// Copies the stream into a buffer of stream.Length bytes, so later Play calls do not touch the
    /// stream.
    /// </summary>
    public Sound(Stream stream)
    {
      m_soundBytes = new Byte[stream.Length];
      stream.Read(m_soundBytes, 0, (int)stream.Length);
    }

    /// <summary>
    /// Keeps the caller's array itself, so later changes to it change what plays.
    /// </summary>
    public Sound(byte[] streamb)
    {
      m_soundBytes = streamb;
    }


    public void Play()
    {
      try
      {

        if (Config.GetPlatformCE)
          WCE_PlaySoundBytes(null, IntPtr.Zero, 0x0005);                                       // Stop Sound
        else
          PlaySound((byte[])null, IntPtr.Zero, (Flags.SND_ASYNC | Flags.SND_MEMORY));         // Stop Sound
        // The free comes after the stop, so the system is no longer reading from that memory when
        // it is unpinned.
        if (s_pinnedSound.IsAllocated)
          s_pinnedSound.Free();
        
        if (m_fileName != null)
        {
          // 0x00020001 is SND_FILENAME (0x00020000) | SND_ASYNC (0x0001), so the string is treated
          // as a file path and Play returns at once.
          if (Config.GetPlatformCE)
            WCE_PlaySound(m_fileName, IntPtr.Zero, 0x00020001);                                // Play File
          else
            PlaySound(m_fileName, (UIntPtr)0, (Int32)0x00020001);                              // Play File
        }
        else
        {
          // 0x0005 is SND_ASYNC | SND_MEMORY, so the array holds the whole sound. A null array
          // only stops playback. The array stays pinned until the next Play stops it.
          if (m_soundBytes != null)
            s_pinnedSound = GCHandle.Alloc(m_soundBytes, GCHandleType.Pinned);
          if (Config.GetPlatformCE)
            WCE_PlaySoundBytes(m_soundBytes, IntPtr.Zero, 0x0005);                             // Play Bytes
          else
            PlaySound(m_soundBytes, IntPtr.Zero, (Flags.SND_ASYNC | Flags.SND_MEMORY));        // Play Bytes
        }
      }
      catch(Exception err)
      {
        String errs = err.Message;
      }
    }

    [DllImport("winmm.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    private static extern bool PlaySound(string pszSound,UIntPtr hmod,
      uint fdwSound);

    [DllImport("winmm.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    private static extern bool PlaySound(byte[] pszSound,IntPtr hmod,
      Flags fdwSound);

    [DllImport("coredll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
    private extern static Int32 WCE_PlaySound(String szSound, IntPtr hMod,
      Int32 flags);

    /// <summary>
    /// Uses the same coredll entry as WCE_PlaySound and differs only in marshalling the first
    /// argument as a byte array.
    /// </summary>
    [DllImport("coredll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
    private extern static Int32 WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod,
      Int32 flags);

    [Flags]
    enum Flags
    {
      SND_SYNC = 0x0000,
      SND_ASYNC = 0x0001,
      SND_NODEFAULT = 0x0002,
      SND_MEMORY = 0x0004,
      SND_LOOP = 0x0008,
      SND_NOSTOP = 0x0010,
      SND_NOWAIT = 0x00002000,
      SND_ALIAS = 0x00010000,
      SND_ALIAS_ID = 0x00110000,
      SND_FILENAME = 0x00020000,
      SND_RESOURCE = 0x00040004
    }

    byte[] m_soundBytes;
    String m_fileName;
    /// <summary>
    /// Static, so a Play on any instance unpins the buffer pinned by another.
    /// </summary>
    static GCHandle s_pinnedSound;
  }
}
