/*
 * Fills in address data on a signal according to its item name. Command names pass it to a handler
 * that pairs fixed R0 inputs with M4 outputs built from the first two to four rungs of the
 * signal's ladder. The listed module names pass it to a handler that registers every rung's output
 * as an M4 discover address. Names with no case, or a signal of the wrong runtime type, leave it
 * unchanged.
 */
using System;

namespace MelbeDor
{
	static class DISCO
	{
		public static void DiscoverParameters(Signal sig)
		{
			if (sig == null || sig.body == null)
				return;

			switch (sig.getItemName())
			{
				case "MULTI_JOG":
				case "DEC_VALUE":
				case "INC_VALUE":
				case "INTERLOCK":
					DISCO_CMD_INTERFACE(sig);
					break;

				case "M16_01_(2)":
				case "M16_01_(1)":
				case "M8_02_(1)":
				case "M8_02_(2)":
				case "M4_10_(1)":
				case "M4_10_(2)":
				case "M4_07_(1)":
				case "M5_07_(2)":
				case "M4_07_(2)":
				case "M4_13_(1)":
				case "M4_13_(2)":
				case "M4_14_(1)":
				case "M4_14_(2)":
				case "M4_15_(1)":
				case "M4_15_(2)":
				case "M4_16_(1)":
				case "M4_16_(2)":
				case "M4_17_(1)":
				case "M4_17_(2)":
					DISCO_UNI_APC(sig);
					break;
			}
		}

		private static void DISCO_CMD_INTERFACE(Signal _sig)
		{
			Command_Structure command = _sig as Command_Structure;

			if (command == null)
			{
				return;
			}

			Ladder ladder = command.getLadder();

			// Returns before anything is added when there are fewer than two rungs, because the
			// two steps below index rungs 0 and 1 with no further check.
			if (ladder == null || ladder.Count() < 2)
			{
				return;
			}

			Rung tmpRung = ladder[0];
			command.AddInputAddress("R0.11");
			// The output number is left-padded to two digits, so 7 gives "M4.07" and 12 gives
			// "M4.12".
			command.AddOutputAddress("M4." + tmpRung.getOutAddress().ToString().PadLeft(2, '0'));

			command.AddInputTarget(tmpRung.getOutAddress());

			tmpRung = ladder[1];
			command.AddInputAddress("R0.12");
			command.AddOutputAddress("M4." + tmpRung.getOutAddress().ToString().PadLeft(2, '0'));

			command.AddInputTarget(tmpRung.getOutAddress());

			/* Gestione dei comandi OFF */
			if (ladder.Count() > 2)
			{
				tmpRung = ladder[2];
				command.AddInputAddress("R0.11");
				command.AddOutputAddress("M4." + tmpRung.getOutAddress().ToString().PadLeft(2, '0'));

				command.AddInputTarget(tmpRung.getOutAddress());

				if (ladder.Count() > 3)
				{
					tmpRung = ladder[3];
					command.AddInputAddress("R0.12");
					command.AddOutputAddress("M4." + tmpRung.getOutAddress().ToString().PadLeft(2, '0'));

					command.AddInputTarget(tmpRung.getOutAddress());
				}
			}
			else
			{
				// Reached only with exactly two rungs; a ladder of three or more rungs adds no
				// command outputs.
				command.AddCommandOutputAddress(command.getLadder()[0].getOutAddress());
				command.AddCommandOutputAddress(command.getLadder()[1].getOutAddress());
			}
		}

		private static void DISCO_UNI_APC(Signal _sig)
		{
			if (_sig == null)
				return;

			Last_Status uni_apc = _sig as Last_Status;

			if (uni_apc == null)
			{
				return;
			}

			Ladder ladder = uni_apc.getLadder();

			if (ladder == null || ladder.Count() <= 0)
			{
				return;
			}

			// Adds one discover address per rung, in ladder order.
			foreach(Rung r in ladder)
			{
				uni_apc.AddDiscoverOutputAddress("M4." + r.getOutAddress().ToString().PadLeft(2, '0'), true);
			}

			// Only the first rung's output is registered as the command output.
			uni_apc.AddCommandOutputAddress(ladder[0].getOutAddress());

		}
	}
}
