using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Provides a <see cref="FileSystemScanner"></see> with the means to filter directories and files.
	/// </summary>
	public interface IScanFilter
	{
		/// <summary>
		/// Test a name to see if it matches the filter.
		/// </summary>
		/// <param name="name">The name to test.</param>
		/// <returns>True if the name is a match, false otherwise.</returns>
		/// <exception cref="System.ArgumentNullException">Name is null</exception>
		bool IsMatch(string name);
	}
}
