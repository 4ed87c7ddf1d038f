/*
 * Routes compensation-table calls either to the remote serializer or to direct native calls,
 * choosing by Config.HMIClientMode on every call. The calls cover single-index values, 3D points
 * addressed by channel and grid indices, and saving. GetComp checks the requested range against
 * the caller's array before taking either path.
 */
using System;

namespace AlnoTo.Direct.Parameters
{
  public class Compen
  {
    public struct point3D
    {
      public float X;
      public float Y;
      public float Z;
    }

    public static byte SetComp(int Index, float Value)
    {
      if (Config.HMIClientMode)
      {
        return CompenSerialize.SetComp(Index, Value);
      }
      else
      {
        return CompenDLL.SetComp(Index, Value);
      }
    }

    public static byte SetComp3D(int Ch, int X, int Y, int Z, Compen.point3D Value)
    {
      if (Config.HMIClientMode)
      {
        return CompenSerialize.SetComp3D(Ch, X, Y, Z, Value);
      }
      else
      {
        return CompenDLL.SetComp3D(Ch, X, Y, Z, Value);
      }
    }

    /// <summary>
    /// Both paths write Value at absolute indices, so Value needs iStartIndex + iNumbOfPoints
    /// entries. Example: a start of 100 with 50 points needs at least 150 entries, or -2 is
    /// returned.
    /// </summary>
    public static int GetComp(int iStartIndex, int iNumbOfPoints, ref float[] Value)
    { 
      if(iStartIndex + iNumbOfPoints > Value.Length)
      {
        return -2;
      }
      if (Config.HMIClientMode)
      {
        return CompenSerialize.GetComp(iStartIndex, iNumbOfPoints, ref Value);
      }
      else
      {
        // Reads one point per native call. At the first negative result that entry is zeroed, the
        // loop stops, and the error is returned. With zero points the loop is skipped and -1 is
        // returned.
        int iRetError = -1;
        // The loop reads iNumbOfPoints entries, beginning at iStartIndex.
        for (int i = iStartIndex; i < iStartIndex + iNumbOfPoints; i++)
        {
          iRetError = CompenDLL.GetComp(i, ref Value[i]);
          if(iRetError < 0)
          {
            Value[i] = 0;
            break;
          }
        }
        return iRetError;
      }
    }

    public static int GetComp3D(int Ch, int X, int Y, int Z, ref Compen.point3D Value)
    {
      if (Config.HMIClientMode)
      {
        return CompenSerialize.GetComp3D(Ch, X, Y, Z, ref Value);
      }
      else
      {
        return CompenDLL.GetComp3D(Ch, X, Y, Z, ref Value);
      }
    }

    public static int Save(bool iComp, bool iComp3D)
    {
      if (Config.HMIClientMode)
      {
        return CompenSerialize.Save(iComp, iComp3D);
      }
      else
      {
        return CompenDLL.Save(iComp, iComp3D);
      }
    }
  }
}
