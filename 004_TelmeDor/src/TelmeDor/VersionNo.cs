namespace TelmeDor
{
	public static class VersionNo
	{
		private const string CopyrightArr = "All rights reserved.";
		public const string AsmConfig = "";
		public const string AsmCompany = "VELRETOR Kft";
		public const string AsmProduct = "VELRETOR204 testing";
		public const string AsmCopyright = "Copyright © 2021 VELRETOR Kft.";
		public const string AsmTrademark = "";
		/// <summary>
		/// Being const, these values are copied into each referencing assembly at compile time, so
		/// those assemblies must be rebuilt after a change.
		/// </summary>
		public const string AsmVersion = "3.15.0.22";
		public const string fAsmDate = "2021-06-14";
		public const string AsmDescript = "PreRelease: 2021-06-14";
	}
}
