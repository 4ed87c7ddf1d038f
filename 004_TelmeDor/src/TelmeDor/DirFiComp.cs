/*
 * Orders FileInfo and DirectoryInfo objects by a chosen key and direction for sorting.
 * BaseComparer compares Name and Date (last write time) itself and passes every other key to the
 * virtual PerformCompare. FileComparer overrides it for Extension and Size, and DirectoryComparer
 * overrides it to compare by name. The subclass constructors set the key and direction fields that
 * the shared Compare reads.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TelmeDor
{
  /// <summary>
  /// Summary description for SortByClass.
  /// </summary>
  public class SortByClass
  {
    public SortByClass()
    {
    }
    public enum SortBy { Name, Extension, Size, Date };
  }

  public class BaseComparer<T> : IComparer<T> where T : FileSystemInfo
  {
    protected SortByClass.SortBy fSortBy;
    protected bool fIncrease = true;

    int IComparer<T>.Compare(T x, T y)
    {
      int result = 0;
      switch (fSortBy)
      {
        case (SortByClass.SortBy.Name):
        result = x.Name.CompareTo(y.Name);
        break;

        case (SortByClass.SortBy.Date):
        result = x.LastWriteTime.CompareTo(y.LastWriteTime);
        break;

        default:
        result = PerformCompare(x, y);
        break;
      }
      // A descending sort flips the sign after the key comparison, so 1 becomes -1 for every key,
      // including keys handled by PerformCompare.
      if (!fIncrease)
        result *= -1;

      return result;
    }

    protected virtual int PerformCompare(T x, T y)
    {
      // Keys that a subclass does not handle compare as equal.
      return 0;
    }
  }

  public class FileComparer : BaseComparer<FileInfo>
  {
    public FileComparer(SortByClass.SortBy sb, bool increase)
    {
      fSortBy = sb;
      fIncrease = increase;
    }

    protected override int PerformCompare(FileInfo x, FileInfo y)
    {
      int result = 0;
      switch (fSortBy)
      {
        case (SortByClass.SortBy.Extension):
        FileInfo fileX = (FileInfo)x;
        FileInfo fileY = (FileInfo)y;

        result = fileX.Extension.CompareTo(fileY.Extension);
        break;

        case (SortByClass.SortBy.Size):
        FileInfo info1 = (FileInfo)x;
        FileInfo info2 = (FileInfo)y;

        // Size gives -1, 0 or 1 from the long lengths rather than returning their difference,
        // which would not fit in an int.
        if (info1.Length - info2.Length < 0)
          result = -1;
        else if (info1.Length == info2.Length)
          result = 0;
        else
          result = 1;

        break;
      }

      return result;
    }
  }

  public class DirectoryComparer : BaseComparer<DirectoryInfo>
  {
    public DirectoryComparer(SortByClass.SortBy sb, bool increase)
    {
      fSortBy = sb;
      fIncrease = increase;
    }

    protected override int PerformCompare(DirectoryInfo x, DirectoryInfo y)
    {
      return x.Name.CompareTo(y.Name);
    }
  }
}
