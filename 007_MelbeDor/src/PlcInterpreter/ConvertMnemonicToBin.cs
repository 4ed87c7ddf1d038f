/*
 * Compiles a list of PLC commands for one channel into a binary file. It indexes JME and SBN
 * labels by jump number and links each JMP and SBS to its label's position. Each command then
 * writes its own code through a shared CommandArg, and an end-of-program record is appended. With
 * PCVersion set, no file is opened and the commands run against a CommandArg with no writer. The
 * error box's progress bar advances throughout.
 */
using System;
using System.Collections.Generic;
using CalraDor;
using TelmeDor;
using MelbeDor.Commands;
using System.Windows.Forms;
using MelbeDor.Elements;
using System.IO;

namespace MelbeDor.PlcInterpreter {
	public class ConvertMnemonicToBin {
		public enum PlcChannel {
			Main,
			Interrupt0
		}

		static char[] numbers = {'1', '2', '3', '4', '5', '6', '7', '8', '9', '0'};
		private const int maxPlcSize = 10000;
		public const int MAX_JMP_NUM = 999;
		public const int MAX_SUBROUTINE_NUM = 999;

		public static void DoConvertation(List<PlcCommand> mnemonics, PlcChannel ch, string PlcFileName, bool PCVersion, ErrorBox eBx) {
			string fileName = "";

			switch (ch) {
				case PlcChannel.Main:
					fileName = PlcFileName + ".pl0";
					break;
				case PlcChannel.Interrupt0:
					fileName = PlcFileName + ".pl1";
					break;
			}

			int[] JmeNdx = new int[MAX_JMP_NUM];
			for (int i = 0; i < JmeNdx.Length; i++)
				JmeNdx[i] = -1;
			// find JMP and JME tags
			eBx.progressBar1.Value++;
			for (int i = 0; i < mnemonics.Count; i++) {
				PlcCommand n = mnemonics[i];
				if (n is JmeCmd || n is SBNCmd)
					JmeNdx[n.JumpNumber] = i;
			}
			eBx.progressBar1.Value++;
			for (int i = 0; i < mnemonics.Count; i++) {
				PlcCommand x = mnemonics[i];
				if (x is JmpCmd || x is SBSCmd) {
					// A JMP may only jump forward. A JMP with no label sees -1 here and fails with
					// the jump-back message, so the missing-label check below is reached only by
					// SBS.
					if (i > JmeNdx[x.JumpNumber] && x is JmpCmd)
						throw new ApplicationException(PLC_Language.Err_Compile_Jumpback + x.JumpNumber + ". " + PLC_Language.Err_line + " [" + x.LineNumber + "]");
					if (JmeNdx[x.JumpNumber] == -1)
						throw new ApplicationException(PLC_Language.Err_Compile_JMP_JME + x.JumpNumber + ". " + PLC_Language.Err_line + " [" + x.LineNumber + "]");
					x.SetWife(JmeNdx[x.JumpNumber]);
				}
			}

			eBx.progressBar1.Value++;
			CommandArg argum = new CommandArg(null);
			BinaryWriter fileStream = null;
			bool FileIsCreated = false;
			if (!PCVersion) {
				// Records whether the file existed before FileMode.Create truncates it, and this
				// flag is passed to the file-modified event.
				FileIsCreated = new FileInfo(fileName).Exists;
				fileStream = new BinaryWriter(File.Open(fileName, FileMode.Create));
				argum = new CommandArg(fileStream);
			}
			eBx.progressBar1.Value++;

			int cmdProgress = mnemonics.Count;
			bool special = false;
			// Under 88 commands each adds 88/count to the bar while the bar stays below 100, e.g.
			// 10 commands add 8 each. Otherwise it adds 1 every count/88+1 commands, e.g. every 3
			// for 200.
			if (mnemonics.Count < 88) {
				cmdProgress = 88 / Math.Max(cmdProgress, 1);
				special = true;
			} else
				cmdProgress = cmdProgress / 88 + 1;
			for (int i = 0; i < mnemonics.Count; i++) {
				try {
					mnemonics[i].InterpreterCode(argum);
					mnemonics[i].CommandNumber = argum.Counter - 1;
					if (special) {
						if ((eBx.progressBar1.Value + cmdProgress) < 100)
							eBx.progressBar1.Value += cmdProgress;
					} else {
						if ((i % cmdProgress) == 0)
							if (eBx.progressBar1.Value < 100)
								eBx.progressBar1.Value++;
					}
				} catch (ApplicationException err) {
					if (fileStream != null)
						fileStream.Close();
					// The stream is closed before rethrowing, and the failing command's source
					// line number is appended to the message.
					throw new ApplicationException(err.Message + "\r\n" + PLC_Language.Err_line + " [" + mnemonics[i].LineNumber + "]");
				}
			}

			// Write End of Program Mark
			argum.Save(0, 0, 0u, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0u, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0u, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, false, 0, 0, 0, 0, 0, 0, 0, 0u, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0, 0, 0u, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0, false);
			eBx.progressBar1.Value++;
			if (!PCVersion) {
				fileStream.Close();
				VELRETOREventClass.EventFileModifiedFire(fileName, FileIsCreated);
			}
		}
	}
}
