/*
 * Keeps the program's culture and the date and date-time format strings derived from it, and
 * chooses that culture at startup from a registry value. SetProgramLanguage picks a registry root,
 * reads "Language" and assigns Culture. The Culture setter passes the culture on to
 * ResourceDirectory and the base AlnoTo.Language, then rebuilds the two format strings that
 * GetDateFormat and GetDateTimeFormat return. Until Culture is assigned, those strings keep their
 * fixed month/day/year defaults.
 */
using System;
using Microsoft.Win32;
using System.Globalization;

namespace TelmeDor
{
	//=====================================================================
	/// <summary>
	/// Culture and formats of the program; AlnoTo.Language's resource strings are reachable through it.
	/// </summary>
	public class Language : AlnoTo.Language
	{
		/// <summary>
		/// Reading this field does not run the setter, so the format strings stay at their defaults
		/// until Culture is assigned.
		/// </summary>
		private static CultureInfo culture = CultureInfo.CurrentCulture;
		private static string strDateTimeFormat = "MM/dd/yyyy HH:mm:ss";
		private static string strDateFormat = "MM/dd/yyyy";
		public static readonly string NumberDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
		/// <summary>
		/// Unlike NumberDecimalSeparator this one is writable; both start from the current culture
		/// at type initialisation.
		/// </summary>
		public static string NumberDecimalSeparatorToUSB = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
		//-------------------------------------------------------------------------
		public static new CultureInfo Culture {
			get{
				return culture;
			}
			set{
				culture = value;
				//----------------------------------------------
				ResourceDirectory.Culture = culture;
				AlnoTo.Language.Culture = culture;
				//----------------------------------------------
				try {
					// Forces two-digit month and day and drops spaces, e.g. "M/d/yyyy" becomes
					// "MM/dd/yyyy" and "dd. MM. yyyy" becomes "dd.MM.yyyy"; the time part gets the
					// same treatment for hours, so "h:mm:ss tt" becomes "hh:mm:ss tt".
					strDateFormat = culture.DateTimeFormat.ShortDatePattern;
					if (strDateFormat.IndexOf("MM")==-1)
						strDateFormat = strDateFormat.Replace("M","MM");
					if (strDateFormat.IndexOf("dd")==-1)
						strDateFormat = strDateFormat.Replace("d","dd");
					strDateFormat = strDateFormat.Replace(" ","");
					strDateTimeFormat = strDateFormat+" "+culture.DateTimeFormat.LongTimePattern;
					if (strDateTimeFormat.IndexOf("hh")==-1)
						strDateTimeFormat = strDateTimeFormat.Replace("h","hh");
					if (strDateTimeFormat.IndexOf("HH")==-1)
						strDateTimeFormat = strDateTimeFormat.Replace("H","HH");
				}catch {
					// Only the date-time format is reset here; strDateFormat keeps whatever value
					// it had reached before the exception.
					strDateTimeFormat = "MM/dd/yyyy HH:mm:ss";
				}
				//	Preload bitmap resources of current culture string localized to improve speed in first use
				System.Drawing.Bitmap tmp = ResourceBitmap.Asterisk;
			}
		}
		public static string GetDateTimeFormat {
			get{
				return strDateTimeFormat;
			}	
		}
		public static string GetDateFormat {
			get{
				return strDateFormat;
			}	
		}
		//-------------------------------------------------------------------------
		public static void SetProgramLanguage(string strPath, string strReg) {
			RegistryKey My = null;
			try {
				// Windows CE and systems older than 6.0 use LocalMachine, all others CurrentUser;
				// Config.RkeyMain records the chosen root for the rest of the program.
				if (Config.GetPlatformCE || Environment.OSVersion.Version < new Version("6.0.0")) {
					Config.RkeyMain = Registry.LocalMachine;
					My = Registry.LocalMachine.CreateSubKey(strReg);
				} else {
					Config.RkeyMain = Registry.CurrentUser;
					My = Registry.CurrentUser.CreateSubKey(strReg);
				}
			}catch {
				//	Enbedded MTC26 may generate exception (no administrator rights)
				Config.RkeyMain = Registry.CurrentUser;
				My = Registry.CurrentUser.CreateSubKey(strReg);
			}
			RegistryKey VELRETOR200a = My.OpenSubKey("VELRETOR200",true);
			string lngDefault = Convert.ToString(My.GetValue("Language"));
			// A stored "en-GB" is treated as "en-US".
			if (lngDefault == "en-GB")
				lngDefault = "en-US";
			try	{
				// A missing value converts to "", so the current system culture is used and
				// written back for the next start.
				if (lngDefault!="") {
					Culture = new CultureInfo(lngDefault,true);
				} else	{
					string ls = CultureInfo.CurrentCulture.ToString();
					Culture = new CultureInfo(ls,true);
					My.SetValue("Language",ls);
					WinCEAPI.RegistrySave(0x80000002);
				}
			} catch(Exception exc) {
				string ls = CultureInfo.CurrentCulture.ToString();
				Culture = new CultureInfo(ls,true);
				// After PlatformNotSupportedException the fallback culture is applied but not
				// written back to the registry.
				if (exc.GetType()!=typeof(PlatformNotSupportedException)) {
					My.SetValue("Language",ls);
					WinCEAPI.RegistrySave(0x80000002);
				}
			}
			if (My != null)
				My.Close();
		}
	}
}
