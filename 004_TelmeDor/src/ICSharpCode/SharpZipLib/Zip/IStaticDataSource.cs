using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Represents a source of data that can be evaluated multiple times.
	/// </summary>
	public interface IStaticDataSource
	{
		/// <summary>
		/// Get a source of data by creating a new <see cref="Stream"/>.
		/// </summary>
		/// <returns>Returns a <see cref="Stream"/> that can be used to read the data for this entry.</returns>
		Stream GetSource();
	}
}
