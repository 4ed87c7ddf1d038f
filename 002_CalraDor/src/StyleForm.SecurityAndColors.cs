/*
 * Runs the security page of the settings form and holds the form's style and settings accessors.
 * SecurityTab_TimerMethod is meant to be called repeatedly. On every second call it reads the
 * device data through State.GetEData and rebuilds textPermissions. On every call it polls a
 * pending security command, animating labelProgress until a result arrives, then clears the
 * command state. Security_GetValExport reads the same data once and writes it as a
 * semicolon-separated file. The property setters store their value in a field and copy it into the
 * matching control only once bLoad is true, while SelectedStyle swaps Display.CurrentStyle and
 * recolors the settings tabs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlnoTo.Direct;
using AlnoTo.Direct.Common;
using TelmeDor;

namespace CalraDor
{
	public partial class StyleForm: TouchForm
	{
		#region SecurityTab
		/// <summary>
		/// Two halves share fields with the rest of the form. Security_Refresh decides whether the
		/// device data is read on this call. Security_Cmd, Security_FileName and Security_FData
		/// describe a command set elsewhere, which is polled here until it finishes.
		/// </summary>
		private void SecurityTab_TimerMethod()
		{
			// Only even counts pass, so the data is read on every other call. After int
			// wraparound, negative odd counts give -1 here, so the alternation still holds.
			if ((Security_Refresh % 2) == 0)
			{	
				uint esdWinBBoxSw = 0;
				int esdWinBBoxYear = 0;
				int esdWinBBoxType = 0;
				uint esdWinBBoxSer = 0;
				int esdWinBBoxCh = 0;
				int esdWinBBoxChTyp = 0;
				int esdWinBBoxAx = 0;
				int esdWinBBoxSp = 0;
				uint esdWinPCDate = 0;
				long esdWinPayDate = 0;				
				long esdWinPayOffset = 0;
				// We request the necessary data from NCTdirect
				Security_Year = esdWinBBoxYear;
				Security_Type = esdWinBBoxType;
				Security_Ser = esdWinBBoxSer;
				Security_Ch = esdWinBBoxCh;
				Security_ChTyp = esdWinBBoxChTyp;
				Security_Ax = esdWinBBoxAx;
				Security_Sp = esdWinBBoxSp;
				Security_Dat = esdWinPCDate;
				Security_PayDat = esdWinPayDate;
				Security_PayOffset = esdWinPayOffset;
				// GetEData fills every ref argument. A return of -1 is treated as failure below,
				// and in that case the permissions text is left as it was.
				int resul = State.GetEData(ref esdWinBBoxSw, ref esdWinBBoxSer,
				                     ref esdWinBBoxType, ref esdWinBBoxYear, ref esdWinBBoxCh,
				                     ref esdWinBBoxChTyp, ref esdWinBBoxAx, ref esdWinBBoxSp,
				                     ref esdWinPCDate, ref esdWinPayDate, ref esdWinPayOffset);
				// The distributor name is fetched only until Security_GetNOk is set. With no
				// distributor, the payment entry is dropped from comboPermType, and the Contains
				// check avoids removing an item that is already gone.
				if (!Security_GetNOk)
				{
					AlnoTo.Direct.Common.State.GetDistributor(ref Security_DistN);
					if ((Security_DistN == null) || (Security_DistN == ""))
					{
						if (comboPermType.Items.Contains(ResourceMain.Security_cPay))
							comboPermType.Items.Remove(ResourceMain.Security_cPay);
					}
					Security_GetNOk = true;
				}
				if (resul != -1)
				{
					// If the data has not been modified since the last refresh, we don't touch it
					if ((Security_Year != esdWinBBoxYear) || (Security_Type != esdWinBBoxType) ||  (Security_Ser != esdWinBBoxSer) || (Security_Ch != esdWinBBoxCh) ||
					    (Security_ChTyp != esdWinBBoxChTyp) || (Security_Ax != esdWinBBoxAx) || (Security_Sp != esdWinBBoxSp) ||
					    (Security_Dat != esdWinPCDate) || (Security_PayDat != esdWinPayDate) || (Security_PayOffset != esdWinPayOffset))
					{
						// Bit i of esdWinBBoxChTyp marks channel i as milling when set and turning
						// when clear, for at most 16 channels and never more than esdWinBBoxCh.
						// Example: 3 channels with type bits 101 give 2 milling and 1 turning.
						// Below, versions under 20 print one digit after the dot (12 gives v1.2),
						// and larger ones print two padded digits (205 gives v2.05).
						int iMilling = 0;
						int iTurning = 0;
						// Count Mill and Turn
						for (int i=0;(i<16)&&(i<esdWinBBoxCh);i++)
						{
							if ((esdWinBBoxChTyp & (1<<i)) != 0)
								iMilling++;
							else
								iTurning++;
						}
						// Make visible the corresponding bits
						SecurityBits.CompatibilityView = (esdWinBBoxSw < 193);
						// Software version
						if (esdWinBBoxSw < 20)
							textPermissions.Text = "v"+(esdWinBBoxSw/10).ToString()+"."+(esdWinBBoxSw%10).ToString()+"\r\n";
						else
							textPermissions.Text = "v"+(esdWinBBoxSw/100).ToString()+"."+(esdWinBBoxSw%100).ToString().PadLeft(2,'0')+"\r\n";
						// The serial is the year minus 2000, then the type, then a dot and the
						// serial number: year 2015, type 3, serial 42 give 153.42.
						textPermissions.Text += ResourceMain.Security_iSerial+": "+(esdWinBBoxYear-2000).ToString()+esdWinBBoxType.ToString()+"."+esdWinBBoxSer.ToString()+"\r\n";
						// The slash is added only when both kinds exist. With no channels, the
						// line holds just the label.
						textPermissions.Text += ResourceMain.Security_iChannel+": ";
						if (iMilling>0)
						{
							textPermissions.Text += iMilling.ToString()+" "+ResourceMain.Security_iMill;
							if (iTurning>0)
								textPermissions.Text += " / ";
						}
						if (iTurning>0)
							textPermissions.Text += iTurning.ToString()+" "+ResourceMain.Security_iTurn+"";
						textPermissions.Text += "\r\n";
						textPermissions.Text += ResourceMain.Security_iAxes+": "+esdWinBBoxAx.ToString()+"\r\n";
						textPermissions.Text += ResourceMain.Security_iSpindles+": "+esdWinBBoxSp.ToString()+"\r\n";
						// The pay date is a Windows FILETIME (100-nanosecond ticks since 1601,
						// UTC). It is printed only when it is non-zero and not above this limit,
						// and in that branch nPanel_TimMod is hidden. A larger value leaves the
						// panel as it was and prints no date.
						if (esdWinPayDate <= 693937151400000000L)
						{
							if (esdWinPayDate != 0)
								textPermissions.Text += "\r\n"+ResourceMain.Security_iEndDate+": \r\n"+DateTime.FromFileTimeUtc(esdWinPayDate).ToString()+"\r\n";
							nPanel_TimMod.Visible = false;
						}
						// A null name also passes this test and adds the label with nothing after
						// it, because concatenating null yields an empty string.
						if (Security_DistN != "")
							textPermissions.Text += "\r\n"+ResourceMain.Security_cDist+": \r\n"+Security_DistN+"\r\n";
					}
				}
			}
			// Commands are polled on every call, not only on even ones, so the progress text moves
			// at the full call rate.
			if (Security_Cmd != eSecurCmd.NONE)
			{ 
				int returned_value = -99999;
				int fData_rLen = -1;
				State.eBBOXCmdSt st = (State.eBBOXCmdSt)(-53);
				// In HMI client mode the status call also returns a data buffer and its length,
				// which a successful read command later writes to disk. Otherwise only the status
				// and the result code come back.
				if (AlnoTo.Direct.Config.HMIClientMode)
					st = State.GetStDat((int)Security_Cmd, ref returned_value, ref Security_FData, ref fData_rLen);
				else
					st = State.GetSt((int)Security_Cmd, ref returned_value);
				// While BUSY, the _R commands show the saving text and the _D commands show one of
				// two checking texts. Any other state shows the wait text, which the RESULT branch
				// below then replaces.
				if (st == AlnoTo.Direct.Common.State.eBBOXCmdSt.BUSY)
				{
					switch (Security_Cmd)
					{
						case eSecurCmd.WriteDist_R:
							labelProgress.Text = ResourceMain.Security_sSaving;
							break;
						case eSecurCmd.WriteDist_D:
							labelProgress.Text = ResourceMain.Security_iCheckCode;
							break;
						case eSecurCmd.WriteMast_R:
							labelProgress.Text = ResourceMain.Security_sSaving;
							break;
						case eSecurCmd.WriteMast_D:
							labelProgress.Text = ResourceMain.Security_iCheckCode;
							break;
						case eSecurCmd.WriteDKey_R:
							labelProgress.Text = ResourceMain.Security_sSaving;
							break;
						case eSecurCmd.WriteDKey_D:
							labelProgress.Text = ResourceMain.Security_iCheckDat;
							break;
					}
				}
				else
					labelProgress.Text = ResourceMain.Security_sWait;
				// Wait dots
				if (Security_cnt==0)
					labelProgress.Text += "...";
				else if (Security_cnt==1)
					labelProgress.Text += "  ...";
				else if (Security_cnt==2)
					labelProgress.Text += "    ...";
				else if  (Security_cnt==3)
					labelProgress.Text += "      ...";
				// Security_cnt cycles 0, 1, 2, 3, 0, so the dots step right by two spaces per call
				// and then jump back. For example, at 2 the text gets four spaces before the dots
				// and the counter becomes 3.
				if (Security_cnt==3)
					Security_cnt = 0;
				else
					Security_cnt++;
				// On RESULT, a message event naming the file is raised with code 192 for _D
				// commands and 193 for _R commands. After that, returned_value picks the final
				// progress text.
				if (st == State.eBBOXCmdSt.RESULT)
				{
					// When Security_FileName is null no message event is raised, but the result
					// text is still set.
					if (Security_FileName != null)
					{
						if ((Security_Cmd == eSecurCmd.WriteDist_D) || (Security_Cmd == eSecurCmd.WriteDKey_D) || (Security_Cmd == eSecurCmd.WriteMast_D))
						{
							VELRETOREventClass.EventSetMsgFromCSharpFire((int)State.Language.CUR, 9, 192, "'"+Security_FileName+"' ");
						}
						else if ((Security_Cmd == eSecurCmd.WriteDist_R) || (Security_Cmd == eSecurCmd.WriteDKey_R) || (Security_Cmd == eSecurCmd.WriteMast_R))
						{
							VELRETOREventClass.EventSetMsgFromCSharpFire((int)State.Language.CUR, 9, 193, "'"+Security_FileName+"' ");
						}
					}
					// WRONGCUSTSECFILE and ALSECGOOD share the wrong-file text. Any value not
					// listed shows the device error text with the raw number in brackets.
					switch ((State.eResultVal)returned_value)
					{
						case State.eResultVal.WRONGSECFILE: // wrong code
							labelProgress.Text = ResourceMain.Security_iErr_Code;
							break;
						case State.eResultVal.WRONGCUSTSECFILE: // wrong distributor
						case State.eResultVal.ALSECGOOD: // wrong file and previous one works
							labelProgress.Text = ResourceMain.Security_iErr_File;
							break;
						case State.eResultVal.SUCCESS:
							labelProgress.Text = ResourceMain.Security_sSuccess;
							// A successful _D command clears the command before the modal restart
							// notice is shown.
							if ((Security_Cmd == eSecurCmd.WriteDist_D) || (Security_Cmd == eSecurCmd.WriteDKey_D) || (Security_Cmd == eSecurCmd.WriteMast_D))
							{
								Security_Cmd = eSecurCmd.NONE;
								VELRETORMessageBox.Show(this, ResourceMain.SetRestartReq);
							}
							else if (((Security_Cmd == eSecurCmd.WriteDist_R) || (Security_Cmd == eSecurCmd.WriteDKey_R) || (Security_Cmd == eSecurCmd.WriteMast_R)) &&
							         AlnoTo.Direct.Config.HMIClientMode)
							{
								// Only a successful _R command in client mode writes the returned
								// bytes to Security_FileName. FileMode.Create creates or truncates
								// the file before the length check, so a failed check leaves it
								// empty. Any I/O error is swallowed, so the timer keeps running.
								try{
									using(BinaryWriter wr = new BinaryWriter(new FileStream(Security_FileName, FileMode.Create, FileAccess.Write, FileShare.Read)))
									{
										if ((Security_FData != null) && (fData_rLen>0) && (fData_rLen<=Security_FData.Length))
											wr.Write(Security_FData,0,fData_rLen);
									}
								} catch {
								}
							}
							break;
						default: // general error
							labelProgress.Text = ResourceMain.Security_iErr_Dev+" ["+returned_value.ToString()+"]";
							break;
					}
					// Clearing the command, buffer and name ends polling, so later calls skip this
					// block until a new command is set.
					Security_Cmd = eSecurCmd.NONE;
					Security_FData = null;
					Security_FileName = null;
				}
			}
			Security_Refresh++;
		}
		/// <summary>
		/// Returns -2 when TelmeDor.Config.NewEcatNVRAM is off, -1 when GetEData fails or anything
		/// throws, and 0 after the whole file is written. File.Create replaces an existing file of
		/// the same name.
		/// </summary>
		public int Security_GetValExport(string filename)
		{
			if (!TelmeDor.Config.NewEcatNVRAM)
				return -2;
			try
			{
				using(var wr = new StreamWriter(File.Create(filename), Encoding.Default))
				{
					char separ = ';';
					string ende = "\r\n";

					// Column names
					wr.Write("Azonosító"+separ);
					wr.Write("Érték"+separ);
					wr.Write(ende);
					
					uint esdWinBBoxSw = 0;
					int esdWinBBoxYear = 0;
					int esdWinBBoxType = 0;
					uint esdWinBBoxSer = 0;
					int esdWinBBoxCh = 0;
					int esdWinBBoxChTyp = 0;
					int esdWinBBoxAx = 0;
					int esdWinBBoxSp = 0;
					uint esdWinPCDate = 0;
					long esdWinPayDate = 0;
					long esdWinPayOffset = 0;
					string esdDist = "";
					int resul;
					resul = State.GetEData(ref esdWinBBoxSw, ref esdWinBBoxSer,
						                   ref esdWinBBoxType, ref esdWinBBoxYear, ref esdWinBBoxCh,
						                   ref esdWinBBoxChTyp, ref esdWinBBoxAx, ref esdWinBBoxSp,
						                   ref esdWinPCDate, ref esdWinPayDate, ref esdWinPayOffset);
					// Returning inside the using still disposes the writer, so a failed read
					// leaves a file that holds only the header row.
					if (resul == -1)
						return -1;
					// The compatibility flag is set from the same version number before
					// SecurityBits loads its data and appends its own rows at the end, using the
					// same separator and line end.
					SecurityBits.CompatibilityView = (esdWinBBoxSw < 193);
					SecurityBits.GetAllData();
					State.GetDistributor(ref esdDist);
					string s_version = "";
					// Unlike the on-screen text, the minor part is not padded here: 205 gives 2.5
					// in the file but v2.05 on the tab.
					if (esdWinBBoxSw > 19)
						s_version = (esdWinBBoxSw/100).ToString()+"."+(esdWinBBoxSw%100).ToString();
					else
						s_version = (esdWinBBoxSw/10).ToString()+"."+(esdWinBBoxSw%10).ToString();
					wr.Write("SW00"+separ+s_version+ende);
					// Substring(2) drops the first two year digits, so 2015 becomes 15. A year
					// shorter than three digits throws, and the method returns -1 with the rows
					// written so far.
					wr.Write("SN01"+separ+esdWinBBoxYear.ToString().Substring(2)+esdWinBBoxType.ToString()+"."+esdWinBBoxSer.ToString()+ende);
					wr.Write("TY01"+separ+esdWinBBoxType.ToString()+ende);
					// Uses the same limit as the tab. Zero, or a value above the limit, writes the
					// fixed no-date text instead.
					if (esdWinPayDate <= 693937151400000000L)
					{
						if (esdWinPayDate != 0)
							wr.Write("LM01"+separ+DateTime.FromFileTimeUtc(esdWinPayDate).ToString()+ende);
						else
							wr.Write("LM01"+separ+"Nincs"+ende);
					}
					else
						wr.Write("LM01"+separ+"Nincs"+ende);
					// The distributor row is left out entirely when the name is null or empty.
					if ((esdDist != null) && (esdDist != ""))
					{
						wr.Write("DS01"+separ+esdDist+ende);
					}
					wr.Write("OP01"+separ+esdWinBBoxAx.ToString()+ende);
					wr.Write("OP01.10"+separ+esdWinBBoxSp.ToString()+ende);
					// Channels are counted exactly as on the tab and written as two rows, milling
					// first, then turning.
					int iMilling = 0;
					int iTurning = 0;
					// Count Mill and Turn
					for (int i=0;(i<16)&&(i<esdWinBBoxCh);i++)
					{
						if ((esdWinBBoxChTyp & (1<<i)) != 0)
							iMilling++;
						else
							iTurning++;
					}
					wr.Write("OP02.1"+separ+iMilling.ToString()+ende);
					wr.Write("OP02.2"+separ+iTurning.ToString()+ende);
		          	SecurityBits.GetValExportCSV(wr, separ, ende);
					wr.Close();
				}
				return 0;
			}
			catch
			{
				return -1;
			}
		}
		#endregion

		#region Style
		/// <summary>
		/// The base styling runs first, so this form's own control colors are applied after it.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}
		private void SetMyFormStyle()
		{
			// Layout is suspended around the many color changes so the form lays out once at
			// ResumeLayout. Each button gets the same eight Display colors for its selected,
			// active and inactive states.
			this.SuspendLayout();
			btnCancel.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                    Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                    Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnApply.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCancel1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCancel2.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCancel3.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCancel4.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnLang.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnDate.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnDispl.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnGetIP.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCPanel.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnIP.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnRegAllSave.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnRegLoad.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnRegSave.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnRegDelAdmin.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCal.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnSelInactive.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                   Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                   Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnScreenSaver.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                         Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                         Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnBackupSave.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                         Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                         Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			buttonDelay.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                           Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                           Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnMail.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                           Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                           Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnLoadBackup.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
			                           Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
			                           Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnCreatePosLog.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
                                       Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                                       Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            // labelOptMod reads its three colors from Display.CurrentStyle directly rather than
            // from the Display color properties.
            labelOptMod.SetColors(Display.CurrentStyle.ColorActiveForm,Display.CurrentStyle.ColorActiveText,Display.CurrentStyle.ColorInactiveBorder);

			// All combo boxes share the edit background and edit text colors.
			comboAdapter.BackColor = Display.ColorEditBack;
			comboAdapter.ForeColor = Display.ColorEditText;
			comboCalib.BackColor = Display.ColorEditBack;
			comboCalib.ForeColor = Display.ColorEditText;
			comboHelp.BackColor = Display.ColorEditBack;
			comboHelp.ForeColor = Display.ColorEditText;
			comboLang.BackColor = Display.ColorEditBack;
			comboLang.ForeColor = Display.ColorEditText;
			comboPermType.BackColor = Display.ColorEditBack;
			comboPermType.ForeColor = Display.ColorEditText;
			comboSysLang.BackColor = Display.ColorEditBack;
			comboSysLang.ForeColor = Display.ColorEditText;
			comboKbLang.BackColor = Display.ColorEditBack;
			comboKbLang.ForeColor = Display.ColorEditText;
			comboCodepage.BackColor = Display.ColorEditBack;
			comboCodepage.ForeColor = Display.ColorEditText;

            labelKey.BackColor = Display.ColorEditText;
            labelMouse.BackColor = Display.ColorEditText;
            labelMOP.BackColor = Display.ColorEditText;
            labelCName.BackColor = Display.ColorEditText;

            // labelXmlIcons copies whatever background the form has at this point, after the base
            // styling has run.
            labelXmlIcons.BackColor = this.BackColor;
			this.ResumeLayout();
		}
		#endregion
		
		#region accessors
		/// <summary>
		/// Returns the stored array itself, so changes made through it affect the form's list.
		/// </summary>
		public System.Globalization.CultureInfo[] ListCulture
		{
			get{return cInfoList;}
		}
		/// <summary>
		/// Setting an equal value does nothing. Otherwise the index is stored and pushed to
		/// comboLang only when bLoad is true and it lies within the item range. An out-of-range
		/// index is kept but not shown.
		/// </summary>
		public int SelectedUSBLanguage 
		{
			get{return languageIndex;}
			set
			{
				if (languageIndex!=value)
				{
					languageIndex = value;
					if (bLoad)
						if ((languageIndex >= 0)&&(languageIndex < comboLang.Items.Count))
					        comboLang.SelectedIndex = languageIndex;
				}
			}
		}
		/// <summary>
		/// Assigning an equal string is ignored. Otherwise the value is stored, and once the form
		/// is loaded SetHelpLangIndex selects the matching entry.
		/// </summary>
		public string SelectedHelpLanguage 
		{
			get{return languageHelp;}
			set
			{
				if (languageHelp!=value)
				{
					languageHelp = value;
					if (bLoad)
						SetHelpLangIndex(value);
				}
			}
		}
		/// <summary>
		/// Same pattern as SelectedHelpLanguage, with SetKbLangIndex synchronizing the keyboard
		/// combo after load.
		/// </summary>
		public string SelectedLanguageKb 
		{
			get{return languageKb;}
			set
			{
				if (languageKb!=value)
				{
					languageKb = value;
					if (bLoad)
						SetKbLangIndex(value);
				}
			}
		}
		/// <summary>
		/// A change is detected either by a different Encoding instance or by a code page that
		/// differs from selEncodingCode. SetCPLangIndex then updates the combo when the form is
		/// loaded.
		/// </summary>
		public Encoding SelectedEncoding 
		{
			get{return selEncoding;}
			set
			{
                if ((selEncoding != value) || (selEncodingCode != value.CodePage))
				{
					selEncoding = value;
					if (bLoad)
						SetCPLangIndex();
				}
			}
		}
		/// <summary>
		/// Returns the system language combo index as text, which is "-1" when nothing is selected.
		/// </summary>
		public string SelectedLanguage 
		{
			get{return comboSysLang.SelectedIndex.ToString();}
		}	
		/// <summary>
		/// Items 0 to 3 of bEnableMOP back EnableMOP to EnableMOP4. Each flag drives a pair of
		/// radio buttons: radioSw is checked for true and radioHw for false.
		/// </summary>
		public bool EnableMOP
		{
			get{return bEnableMOP[0];}
			set 
			{
				bEnableMOP[0] = value;
				if (bLoad)
				{
					radioSw1.Checked = bEnableMOP[0];
					radioHw1.Checked = !bEnableMOP[0];
				}
			}
		}
		public bool EnableMOP2
		{
			get{return bEnableMOP[1];}
			set 
			{
				bEnableMOP[1] = value;
				if (bLoad)
				{
					radioSw2.Checked = bEnableMOP[1];
					radioHw2.Checked = !bEnableMOP[1];
				}
			}
		}
		public bool EnableMOP3
		{
			get{return bEnableMOP[2];}
			set 
			{
				bEnableMOP[2] = value;
				if (bLoad)
				{
					radioSw3.Checked = bEnableMOP[2];
					radioHw3.Checked = !bEnableMOP[2];
				}
			}
		}
		public bool EnableMOP4
		{
			get{return bEnableMOP[3];}
			set 
			{
				bEnableMOP[3] = value;
				if (bLoad)
				{
					radioSw4.Checked = bEnableMOP[3];
					radioHw4.Checked = !bEnableMOP[3];
				}
			}
		}
		public bool EnableBeep
		{
			get{return bEnableBeep;}
			set 
			{
				bEnableBeep = value;
				if (bLoad)
					checkBoxSound.Checked = value;
			}
		}
		public bool EnableBeepKeyboard
		{
			get{return bEnableBeepKey;}
			set 
			{
				bEnableBeepKey = value;
				if (bLoad)				
					checkBoxBeepUsb.Checked = value;
			}
		}
		public bool EnableErrorSound
		{
			get{return bEnableErrorSound;}
			set 
			{
				bEnableErrorSound = value;
				if (bLoad)
					checkBoxErrorSound.Checked = value;
			}
		}
		/// <summary>
		/// The enabled state of checkBoxFreezSaved follows the checkbox rather than the new value,
		/// and it is set even before load. Before bLoad, it therefore reflects whatever the
		/// checkbox already shows.
		/// </summary>
		public bool EnableFreezeAllWin
		{
			get{return bEnableFreezeAWin;}
			set 
			{
				bEnableFreezeAWin = value;
				if (bLoad)
					checkBoxFreezeAll.Checked = value;
				if (checkBoxFreezeAll.Checked)
					checkBoxFreezSaved.Enabled = false;
				else
					checkBoxFreezSaved.Enabled = true;
			}
		}
		public bool EnableFreezeSaveWin
		{
			get{return bEnableFreezeSWin;}
			set 
			{
				bEnableFreezeSWin = value;
				if (bLoad)
					checkBoxFreezSaved.Checked = value;
			}
		}
		public bool EnableButtonsLogs
		{
			get{return bEnableButtLogs;}
			set 
			{
				bEnableButtLogs = value;
				if (bLoad)
					checkBoxLogButtons.Checked = value;
			}
		}
		/// <summary>
		/// True checks radioXmlBig and false checks radioXmlSmall, but only after load. Before
		/// that, the value is just stored.
		/// </summary>
		public bool EnableXmlLargeIcons
		{
			get{return bIconsXml;}
			set 
			{
				bIconsXml = value;
				if (bLoad)
				{
					if (value)
						radioXmlBig.Checked = true; 
					else
						radioXmlSmall.Checked = true; 
				}
			}
		}
		public bool SelectedLeftHand
		{
			get{return bLeftHand;}
			set 
			{
				bLeftHand = value;
				if (bLoad)
					checkBoxLeft.Checked = value;
			}
		}
		/// <summary>
		/// Values outside 0 to 2 become 0 and select radioIconBig. The three radios are cleared
		/// first so that only the chosen one ends checked. The getter reads iIconsDir, which is
		/// forced to 0, so setting 1 checks radioIconSmall while SelectedDirIcons still returns 0.
		/// </summary>
		public int SelectedDirIcons
		{
			get{return iIconsDir;}
			set 
			{
				if ((value < 0) || (value > 2))
					value = 0;
				iIconsDir = value;
				iIconsDir = 0; // Deprecated
				if (bLoad)
				{
					radioIconBig.Checked = false;
					radioIconSmall.Checked = false; 
					radioIconNone.Checked = false; 
					switch (value)
					{
						case 1:
							radioIconSmall.Checked = true; 
							break;
						case 2:
							radioIconNone.Checked = true; 
							break;
						default:
							radioIconBig.Checked = true; 
							break;
					}
				}
			}
		}
		/// <summary>
		/// An index outside the tab page range is ignored, and the previous initSelIndex is applied
		/// again. If selecting the tab throws, a message event carrying the index, the page count
		/// (0 if it cannot be read) and the exception text is raised instead of letting the
		/// exception propagate.
		/// </summary>
		public int SetSelIndex 
		{
			set 
			{
				if ((value > -1) && (value < SettingsTab.TabPages.Count))
					initSelIndex = value;
				try
				{
					if (bLoad)
						SettingsTab.SelectedIndex = initSelIndex;
				}
				catch(Exception ex)
				{
					int s_cnt = 0;
					try
					{
						s_cnt = SettingsTab.TabPages.Count;
					}
					catch
					{
					}
					string s_msg = "CB2:"+initSelIndex+"/"+s_cnt+" "+ex.Message;
					VELRETOREventClass.EventSetMsgFromCSharpFire((int)State.Language.CUR, 9, 902, s_msg);					
				}
			}
		}
		#endregion
		#region Styles
		/// <summary>
		/// These return the held style objects themselves, which SelectedStyle assigns to
		/// Display.CurrentStyle.
		/// </summary>
		public Style StyleBrown {get{return styleBrown;}}
		public Style StyleBlue {get{return styleBlue;}}
		public Style StyleGray {get{return styleGray;}}

		/// <summary>
		/// The equality check runs before clamping, so any different value goes through. For
		/// example, -5 becomes 0 and selects brown. Indexes 1 to 4 pick blue, gray, simple flat and
		/// simple white, and anything else falls back to brown. Without StylesTab the upper bound
		/// is 2.
		/// </summary>
		public int SelectedStyle
		{
			get{return fSelectedStyle;}
			set
			{
				if (fSelectedStyle != value)
				{
					if (value<=-1)
						value = 0;
					if (StylesTab != null)
					{
						if (value>StylesTab.TabPages.Count)
							value = StylesTab.TabPages.Count-1;
					}
					else
					{
						if (value>2)
							value = 2;
					}
					fSelectedStyle = value;
					switch (fSelectedStyle)
					{
						case 1:
							Display.CurrentStyle = styleBlue;
							break;
						case 2:
							Display.CurrentStyle = styleGray;
							break;
						case 3:
							Display.CurrentStyle = styleSimpleFlat;
							break;
						case 4:
							Display.CurrentStyle = styleSimpleWhite;
							break;
						default:
							Display.CurrentStyle = styleBrown;
							break;
					}
					// Each control in SettingsTab is recolored for the new Display.CurrentStyle.
					// The two memory size labels are set to blue after that recoloring pass.
					this.SuspendLayout();
					foreach (Control curTab in SettingsTab.Controls)
					{
						SetColorsToControl(curTab);
					}
					this.labelMemSizePr.BackColor = Color.Blue;
					this.labelMemSizeSt.BackColor = Color.Blue;
					this.ResumeLayout();
				}
			}
		}
		
		#endregion
	}
}
