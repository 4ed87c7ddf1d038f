namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// The possible ways of <see cref="CompressionMethod">compressing</see> data for an archive.
	/// </summary>
	/// <seealso cref="ZipEntry.CompressionMethod"/>
	public enum CompressionMethod
	{
		/// <summary>
		/// The entry is stored (no compression) in the archive
		/// </summary>
		Stored = 0,

		/// <summary>
		/// The entry is Deflated (default algorithm)
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// Deflate64 (aka Enhanced Deflate)
		/// </summary>
		Deflate64 = 9,

		/// <summary>
		/// The entry is BZip2ed
		/// </summary>
		BZip2 = 11,

		/// <summary>
		/// WinZip special for AES encrypted entries.
		/// </summary>
		WinZipAES = 99,
	}
}
