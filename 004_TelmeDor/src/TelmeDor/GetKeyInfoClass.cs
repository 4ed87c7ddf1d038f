/*
 * Checks a hardware license key through SuperproNativeApi and exposes its number and name.
 * GetKeyInfo initializes an API packet, optionally sets a contact server from ipaddress.txt,
 * locates the unit, checks license limits, reads the number and name cells, scatters selected
 * cells into a 12-byte buffer whose layout is a permutation derived from the key number, and runs
 * a challenge-response against stored pairs. Every failure goes through SPro, which clears kulcs;
 * GetKeyInfo returns that flag, and GetKeyNumber and GetKeyName return what the latest GetKeyInfo
 * call left.
 */
using System;
using System.Data;
using System.IO;
using System.Net;

namespace TelmeDor
{

  public class GetKeyInfoClass
  {

    /// <summary>
    /// Set true at the start of each GetKeyInfo call and cleared only by SPro, so one failure makes
    /// the whole call report false.
    /// </summary>
    private bool kulcs = true;
    private string kulcsName = "";
    private ushort kulcsNr;

    /// <summary>
    /// Challenge/response pairs: column 0 is sent to the key and column 1 is the response it must
    /// give; GetKeyInfo uses row 1 and one random row.
    /// </summary>
    private uint[,] adat = {
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000},
    {0x00000000, 0x00000000}
};

    /// <summary>
    /// Value of cell 0 from the last GetKeyInfo call; 0 before any call or when that read did not
    /// succeed.
    /// </summary>
    public ushort GetKeyNumber()
    {
      return kulcsNr;
    }

    /// <summary>
    /// Built from cells 8 to 23 by the last GetKeyInfo call; empty until then.
    /// </summary>
    public string GetKeyName()
    {
      return kulcsName;
    }

    public bool GetKeyInfo()
    {
      byte[] ApiPackage;

      // Permutation of the five 2-byte slots 1 to 5 in memory, reshuffled below from the key
      // number so the buffer layout depends on the key.
      int[] sorrend = {1, 2, 3, 4, 5};
      // Six 2-byte words: slot 0 holds cell 0, slots 1 to 5 are assigned through sorrend.
      byte[] memory = new byte[12];
      byte szelesseg = 0;
      byte[] data1 = BitConverter.GetBytes((int) 0);
      uint query = 0;
      byte[] queryV;

      var random = new Random();

      uint[,] vektorok = new uint[50, 2];

      byte ti = 0;
      UInt16 proba = 0;
      UInt16 ret;
      int sorrendI;
      int MaxFeatureNumber = 0;
      int MaxAppNumber = 0;
      int FeatureCount = 0;
      UInt16 adat2 = 0;

      // Resets results so values from an earlier call never survive a later failed one.
      kulcs = true;

      ApiPackage = new byte[Superpro.SPRO_APIPACKET_SIZE];
      kulcsName = "";
      kulcsNr = 0;

      try
      {
        // An exception here ends the call at once with kulcs false; a nonzero status only clears
        // kulcs and processing continues.
        ret = SuperproNativeApi.RNBOsproInitialize(ApiPackage);
      }
      catch (Exception e)
      {
        SPro(101, e.Message);
        return kulcs;
      }

      if (ret != 0)
      {
        SPro(ret, "SproInitialize");
      }

      try
      {
        // The first line must parse as an IP address; any error, including a parse failure, is
        // swallowed and no contact server is set.
        FileInfo f = new FileInfo("ipaddress.txt");
        if (f.Exists)
        {
          System.IO.TextReader wr = new System.IO.StreamReader("ipaddress.txt");
          string s = wr.ReadLine();
          wr.Close();
          IPAddress ipa = IPAddress.Parse(s);
          ret = SuperproNativeApi.RNBOsproSetContactServer(ApiPackage, s);
        }
      }
      catch
      {
      }



      UInt16 Data10 = 0;
      byte Data20;
      UInt16 ActualQTime, LimitQTime;


      try
      {
        // If no unit matches, the call ends with kulcs false; the FindNext status goes to SPro,
        // which ignores it.
        ret = SuperproNativeApi.RNBOsproFindFirstUnit(ApiPackage, 0x7C37);
        if (ret != 0)
        {
          ret = SuperproNativeApi.RNBOsproFindNextUnit(ApiPackage);
          SPro(ret, "SproFindFirstUnit");
          return kulcs;
        }

        proba = 0;
        ActualQTime = 0;
        Data20 = 0;
        LimitQTime = 0;


        // A failed hard-limit read counts as 0, which skips the sub-license checks below.
        ret = SuperproNativeApi.RNBOsproGetHardLimit(ApiPackage, out  LimitQTime);
        if (ret != 0)
        {
          LimitQTime = 0;
        }

        ret = SuperproNativeApi.RNBOsproGetSubLicense(ApiPackage, 43);

        // With a limit above 1, the sub-license on cell 43 must be granted, cell 43's counter must
        // not exceed the limit and its extra byte must equal 1; otherwise kulcs is cleared but
        // reading continues.
        if (LimitQTime > 1)
        {
          if (ret != 0)
          {
            SPro(100, "Limit of Key License");
          }
          else
          {
            ret = SuperproNativeApi.RNBOsproExtendedRead(ApiPackage, 43, ref ActualQTime, ref Data20); //check qTime
            if (ret == 0)
            {
              if (ActualQTime > LimitQTime || Data20 != 1)
              {
                SPro(100, "Key data hacked");
              }
            }
            else
            {
              SPro(100, "Key data wrong");
            }

          }
        }




        ret = 7;
        // Repeats the read of cell 0 while the API returns status 7; any other status leaves the
        // loop, and only success sets kulcsNr and slot 0.
        while (ret == 7)
        {
          ret = SuperproNativeApi.RNBOsproRead(ApiPackage, proba, ref Data10);
          if (ret == 0)
          {
            kulcsNr = Data10;
            memory[0] = ValueHigh(Data10);
            memory[1] = ValueLow(Data10);
          }
        }

        // sorrend szerinti figyelés előkészítése 
        sorrendI = 0;
        // Swaps driven by the parity of each decimal digit. For kulcsNr 1234: 4 is even, swapping
        // entries 4 and 0 to {5,2,3,4,1}; 123 is odd, no swap; 12 is even, swapping 2 and 1 to
        // {5,3,2,4,1}; 1 is odd, no swap.
        if (kulcsNr % 2 == 0)
        {
          sorrendI = sorrend[sorrend.Length - 1];
          sorrend[sorrend.Length - 1] = sorrend[0];
          sorrend[0] = sorrendI;
        }

        if (kulcsNr > 9)
        {
          if ((kulcsNr / 10) % 2 == 0)
          {
            sorrendI = sorrend[sorrend.Length - 2];
            sorrend[sorrend.Length - 2] = sorrend[1];
            sorrend[1] = sorrendI;
          }

          if (kulcsNr > 99)
          {
            if ((kulcsNr / 100) % 2 == 0)
            {
              sorrendI = sorrend[2];
              sorrend[2] = sorrend[1];
              sorrend[1] = sorrendI;
            }

            if (kulcsNr > 999)
            {
              if ((kulcsNr / 1000) % 2 == 0)
              {
                sorrendI = sorrend[2];
                sorrend[2] = sorrend[3];
                sorrend[3] = sorrendI;
              }
            }
          }
        }


        try
        {
          // Continuing 1234: 1234/ln 1234 is about 173.4, truncated to odd 173, no swap;
          // 1234*log10 1234 is about 3814.7, truncated to even 3814, swapping entries 3 and 4 to
          // {5,3,2,1,4}. Any exception leaves the order as already shuffled.
          if ((int)(kulcsNr / Math.Log(kulcsNr)) % 2 == 0)
          {

            sorrendI = sorrend[1];
            sorrend[1] = sorrend[0];
            sorrend[0] = sorrendI;
          }

          if ((int)(kulcsNr * Math.Log10(kulcsNr)) % 2 == 0)
          {

            sorrendI = sorrend[3];
            sorrend[3] = sorrend[4];
            sorrend[4] = sorrendI;
          }

        }
        catch (Exception s)
        {
          string ss = s.Message;
        }

        // On failure the three counts become -1 instead of clearing kulcs.
        ret = SuperproNativeApi.RNBOsproGetKeyType(ApiPackage, ref MaxFeatureNumber, ref MaxAppNumber, ref FeatureCount);
        if (ret != 0)
        {
          MaxFeatureNumber = -1;
          MaxAppNumber = -1;
          FeatureCount = -1;
        }

        byte API, Subversion, Revision, Build;
        Build = 0;
        Revision = 0;
        Subversion = 0;
        API = 0;

        ret = SuperproNativeApi.RNBOsproGetVersion(ApiPackage, ref API, ref Subversion, ref Revision, ref Build);
        if (ret != 0)
        {
          SPro(101, "SproRead");
        }

        ret = 0;
        proba = 8;
        // Reads cells 8 to 23 until the first failed read; each adds its low byte then its high
        // byte as characters, skipping zero bytes, so the name holds at most 32 characters.
        while (ret == 0 && proba <= 23)
        {
          ret = SuperproNativeApi.RNBOsproExtendedRead(ApiPackage, proba, ref Data10, ref Data20);
          if (ret == 0)
          {
            if (ValueLow(Data10) > 0)
            {
              kulcsName = kulcsName + Convert.ToChar(ValueLow(Data10));
            }
            if (ValueHigh(Data10) > 0)
            {
              kulcsName = kulcsName + Convert.ToChar(ValueHigh(Data10));
            }

            // Only cell 8 also enters the buffer, at slot sorrend[0]; with the order {5,3,2,1,4}
            // that is memory[10] and memory[11].
            if (proba == 8)
            {
              memory[2 * sorrend[0]] = ValueHigh(Data10);
              memory[2 * sorrend[0] + 1] = ValueLow(Data10);
            }
          }
          proba++;
        }

        // Cells 40 to 43 fill slots sorrend[1] to sorrend[4], and any failed read ends the call
        // with kulcs false; since sorrend is a permutation, these and cell 8 cover slots 1 to 5
        // once each.
        ret = SuperproNativeApi.RNBOsproRead(ApiPackage, 40, ref adat2);
        if (ret == 0)
        {
          memory[2 * sorrend[1]] = ValueHigh(adat2);
          memory[2 * sorrend[1] + 1] = ValueLow(adat2);
        }
        else
        {
          SPro(101, "SproRead");
          return kulcs;
        }

        ret = SuperproNativeApi.RNBOsproRead(ApiPackage, 41, ref adat2);
        if (ret == 0)
        { 
          DateTime ddd = new DateTime(1899, 12, 30) + new TimeSpan(adat2, 0, 0, 0);
          memory[2 * sorrend[2]] = ValueHigh(adat2);
          memory[2 * sorrend[2] + 1] = ValueLow(adat2);
        }
        else
        {
          SPro(101, "SproRead");
          return kulcs;
        }

        ret = SuperproNativeApi.RNBOsproRead(ApiPackage, 42, ref adat2);
        if (ret == 0)
        {
          // The fixed byte 127 takes the place of the high byte, which is kept separately in
          // szelesseg.
          memory[2 * sorrend[3]] = 127;
          memory[2 * sorrend[3] + 1] = ValueLow(adat2);
          szelesseg = ValueHigh(adat2);
        }
        else
        {
          SPro(101, "SproRead");
          return kulcs;
        }

        ret = SuperproNativeApi.RNBOsproRead(ApiPackage, 43, ref adat2);
        if (ret == 0)
        {
          memory[2 * sorrend[4]] = ValueHigh(adat2);
          memory[2 * sorrend[4] + 1] = ValueLow(adat2);
        }
        else
        {
          SPro(101, "SproRead");
          return kulcs;
        }


        // Aktivitás ellenõrzés
        ret = SuperproNativeApi.RNBOsproRead(ApiPackage, 44, ref adat2);
        ret = SuperproNativeApi.RNBOsproRead(ApiPackage, 45, ref adat2);

        // Rows 0 to 48 get random challenges below 2^30; then row rnd2, drawn from 0 to 48, and
        // row 1 are replaced with stored challenges from adat.
        for (int i = 0; i < 49; i++)
        {
          vektorok[i, 0] = (uint)random.Next(1 << 30);
        }
        int rnd2 = new Random().Next(0, 49);
        vektorok[rnd2, 0] = adat[rnd2, 0];
        vektorok[1, 0] = adat[1, 0];

        for (int i = 0; i < 49; i++)
        {
          queryV = BitConverter.GetBytes((int)(vektorok[i, 0]));
          // Sends each challenge as 4 bytes through the algorithm at cell 44; data1 is reused as
          // the response buffer, so each response is copied out before the next query, and a
          // failed query ends the call.
          ret = SuperproNativeApi.RNBOsproQuery(ApiPackage, 44, queryV, data1, ref query, 4);
          if (ret != 0)
          {
            SPro(ret, "SproQuery");
            return kulcs;
          }
          vektorok[i, 1] = BitConverter.ToUInt32(data1, 0);
        }

        // Only the two stored rows are checked: a response equal to its challenge counts as an
        // inactive algorithm, and one differing from the stored response fails.
        if (vektorok[rnd2, 1] == vektorok[rnd2, 0])
        {
          SPro(100, "SproInactiveAlgo");
          return kulcs;
        }

        if (vektorok[rnd2, 1] != adat[rnd2, 1])
        {
          SPro(101, "SproQuery");
          return kulcs;
        }

        if (vektorok[1, 1] == vektorok[1, 0])
        {
          SPro(100, "SproInactiveAlgo");
          return kulcs;
        }

        if (vektorok[1, 1] != adat[1, 1])
        {
          SPro(101, "SproQuery");
          return kulcs;
        }

        // CRC-8 of the 12-byte buffer, so it depends on the sorrend layout as well as on the cell
        // values.
        ti = Crc8.ComputeChecksum(memory);

        bool IsSWKeyStolen;

        IsSWKeyStolen = false;
        IsSWKeyStolen = false;
        if (IsSWKeyStolen == true )
        {
          proba = 8;
          ret = SuperproNativeApi.RNBOsproOverwrite(ApiPackage, 60313, 49338, 15210, 44, 0, 0);
          proba = 18;
          while (ret == 0 && proba <= 63)
          {
            ret = SuperproNativeApi.RNBOsproOverwrite(ApiPackage, 60313, 49338, 15210, proba, 0, 0);
            proba++;
          }

          VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 996, "Key is been stolen!");
        }

      }
      catch (Exception e1)
      {
        // Joins the inner exception's message, shows a driver message box only for a missing
        // native entry point, clears kulcs and reports through VELRETOREventClass.
        string s1 = e1.Message;
        if (e1.InnerException != null)
        {
          s1 = s1 + " - " + e1.InnerException.Message;
        }
        if (e1.GetType() == typeof(EntryPointNotFoundException))
        {
          System.Windows.Forms.MessageBox.Show("SENTINEL Superpro driver error!\r\n" 
            +" Entry Point Not Found " , "Error");

        }
        SPro(103, e1.Message);
        VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, s1);
        return kulcs;
      }
     return kulcs;
    }


    public void Close()
    {
    }



    /// <summary>
    /// Splits a 16-bit word; 0x1234 gives high byte 0x12 and low byte 0x34.
    /// </summary>
    private byte ValueHigh(UInt16 value)
    {
      return (byte)(value >> 8);
    }
    private byte ValueLow(UInt16 value)
    {
      return (byte)(value & 0xFF);
    }


    /// <summary>
    /// Ignores both arguments; its only effect is clearing kulcs, and each caller decides whether
    /// to return or keep going.
    /// </summary>
    private void SPro(UInt16 w, string s)
    {
      kulcs = false;
    }

  }
}
