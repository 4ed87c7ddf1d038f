namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Status returned when testing archive entries.
	/// </summary>
	public enum TestOperation
	{
		/// <summary>
		/// Setup the test.
		/// </summary>
		Initialising,
		
		/// <summary>
		/// About to read an entry's header.
		/// </summary>
		EntryHeader,

		/// <summary>
		/// About to start testing an entry by reading its data.
		/// </summary>
		/// <remarks>The entry data is available for reading using a suitable stream.</remarks>
		EntryData,

		/// <summary>
		/// An entry has been tested.
		/// </summary>
		EntryComplete,

		/// <summary>
		/// The archive has been tested.
		/// </summary>
		/// <remarks>Note that this may be reported multiple times, once for each result</remarks>
		MiscellaneousTests,
		
		/// <summary>
		/// Final call to delegate when testing complete.
		/// </summary>
		/// <remarks>The <see cref="TestStatus.EntryError">entry error</see> of the final call is always null</remarks>
		Complete,
	}

	/// <summary>
	/// A delegate invoked during testing of archives and entries.
	/// </summary>
	/// <param name="status">The <see cref="TestStatus"/> status at the time of the call.</param>
	/// <param name="message">A message <see cref="string"/> indicating the problem, if any.</param>
	public delegate void ZipTestResultHandler(TestStatus status, string message);

	/// <summary>
	/// The strategy to apply to testing.
	/// </summary>
	public enum TestStrategy
	{
		/// <summary>
		/// Find the first error only.
		/// </summary>
		FindFirstError,

		/// <summary>
		/// Find all possible errors.
		/// </summary>
		FindAllErrors,
	}
}
