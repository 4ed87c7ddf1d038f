using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Provides a method for dynamically generating a stream from creation through to when it is closed by the consumer.
	/// </summary>
	public interface IDynamicDataSource
	{
		/// <summary>
		/// Get a data source.
		/// </summary>
		/// <param name="entry">The <see cref="ZipEntry"/> to get data for.</param>
		/// <param name="name">The name of the entry, obtained from the <see cref="INameTransform"/> in use.</param>
		/// <returns>The resulting data source.</returns>
		Stream GetSource(ZipEntry entry, string name);
	}
}
