/*
 * Entry point: stores the command-line arguments in the shared Config, sets up visual styles and
 * the program language, records whether several screens exist, then runs PCPlcForm.
 */
using System;
using System.Windows.Forms;
using TelmeDor;

namespace QuareLin
{
    static class Program
    {
		[STAThread]
		static void Main(string[] args)
		{
			// variable commune
			Config.HMIProgArguments = args;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Language.SetProgramLanguage(Config.PathNameConfig, Config.RegistryPathName);

            TelmeDor.DisplayScreen.IsMultipleScreen = Screen.AllScreens.Length > 1;

            // variable commune
            Config.HMIProgArguments = args;

            Application.Run(new PCPlcForm(args));
		}
	}
}
