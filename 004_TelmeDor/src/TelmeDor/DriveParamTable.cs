/*
 * Wraps a fixed-length array of Par entries behind an indexer and sets each entry's ival to 0 at
 * construction; indexes outside 0..length-1 throw.
 */
namespace TelmeDor
{
  /// <summary>
  /// Summary description for DriveParamTable.
  /// </summary>
  internal class DriveParamTable
  {
    Par[] parArray;

    public DriveParamTable(int length)
    {
      parArray = new Par[length];
      for (int i = 0; i < length; i++)
      {
        parArray[i].ival = 0;
      }
    }

    public Par this[int index]
    {
      get
      {
        return parArray[index];
      }
      set
      {
        parArray[index] = value;
      }
    }

  }
}
