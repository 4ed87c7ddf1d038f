namespace MelbeDor
{
	/// <summary>
	/// Holds the shared PLC symbol table.
	/// </summary>
	public static class CPlcSymbTable
	{
		/// <summary>
		/// One table per AppDomain; reassigning this public field changes it for every user.
		/// </summary>
		public static PlcSymb.tPlcSymbTable PlcSymbTable=new PlcSymb.tPlcSymbTable();
	}
}
