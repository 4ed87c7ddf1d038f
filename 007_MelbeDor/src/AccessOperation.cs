namespace MelbeDor
{
	/// <summary>
	/// Indexes into AlnoTo.Common.State.NCAccessProtect, one per protected PLC operation.
	/// PLCDir goes with Language.AccessPlc00_DIR and PLCDisk with Language.AccessPlc11_PLC.
	/// </summary>
	public enum AccessOperation
	{
		PLCDir = 0,
		PLCDisk = 11
	}

	/// <summary>
	/// Index argument of VELRETOREventClass.EventSetMsgFromCSharpFire for entries of the PLC
	/// editor.
	/// </summary>
	public enum HistoryRecordCSharp_Event
	{
		HP_FUNC_PLC = 0
	}

	/// <summary>
	/// Level argument of the event log. Every caller of the event log passes 9 for general
	/// messages.
	/// </summary>
	public enum EventLevel
	{
		General = 9
	}

	/// <summary>
	/// Message numbers of the event log: 192 for a file that was opened, 193 for a file that was
	/// written, as the watch and oscilloscope windows log them.
	/// </summary>
	public enum EventCodeCSharp
	{
		PLC_FILE_SELECT = 192,
		PLC_FILE_EXPORT = 193
	}
}
