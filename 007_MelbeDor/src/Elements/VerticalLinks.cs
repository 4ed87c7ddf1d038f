namespace MelbeDor.Elements {
  /// <summary>
  /// Link state of a vertical element.
  /// </summary>
  internal enum VerticalLinks {
    /// <summary>
    /// Flag values: both links together are 3, and Large (0) means no flag is set.
    /// </summary>
    Large = 0,
    UpLink = 1,
    DownLink = 2,
  } //enum
} //namespace
