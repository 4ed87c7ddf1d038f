namespace TelmeDor
{
	/// <summary>
	/// Answer of a VELRETORMessageBox. The first values match System.Windows.Forms.DialogResult.
	/// YesAll, CANCEL, yesOrOK and notSave are other names the callers use for the same answers.
	/// </summary>
	public enum VELRETORDialogResult
	{
		None = 0,
		OK = 1,
		Cancel = 2,
		Abort = 3,
		Retry = 4,
		Ignore = 5,
		Yes = 6,
		No = 7,
		YesToAll = 8,
		NoToAll = 9,
		YesAll = YesToAll,
		CANCEL = Cancel,
		yesOrOK = Yes,
		notSave = No
	}
}
