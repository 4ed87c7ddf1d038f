using System;
using System.Windows.Forms;
using TelmeDor;

namespace DalreRix
{
    static class Program
    {
		[STAThread]
		static void Main(string[] args)
		{
			Config.HMIProgArguments = args;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Language.SetProgramLanguage(Config.PathNameConfig, Config.RegistryPathName);

			Application.Run(new LogViewer());
		}
	}
}
