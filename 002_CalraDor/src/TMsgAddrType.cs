namespace CalraDor
{
	/// <summary>
	/// Message group of the NC log entries the C# side writes through
	/// VELRETOREventClass.EventSetMsgFromCSharpFire (group 9, as every other C# entry uses).
	/// </summary>
	public static class TMsgAddrType
	{
		public const int mack = 9;
	}

	/// <summary>
	/// Message number of the NC log entry CaptionBar writes when its move button was left down
	/// without a mouse up (902, the C# diagnostic entry the other callers use).
	/// </summary>
	public static class TmsgAckType
	{
		public const int ack_closeproquestion = 902;
	}
}
