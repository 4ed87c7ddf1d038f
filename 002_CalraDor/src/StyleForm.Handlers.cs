using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using TelmeDor;

namespace CalraDor
{
	/// <summary>
	/// The event handlers the designer wires and the helpers the other parts call. Each handler
	/// keeps the field or setting of its control; the OK buttons hand the changes to the host
	/// through EventValueApply(false), the Cancel buttons through EventValueApply(true).
	/// </summary>
	public partial class StyleForm : TouchForm
	{
		#region Apply / Cancel
		private void ApplyFire(bool cancel)
		{
			if (_rApply != null)
			{
				_rApply(cancel);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			bClickOk = false;
			ApplyFire(true);
			bChangeIP = false;
			bChangeMail = false;
			bChangeDispl = false;
			bChangeProgLang = false;
			bChangeDate = false;
			bChangeTime = false;
			Modified = false;
			this.Close();
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			bClickOk = true;
			ApplyFire(false);
			Modified = false;
		}

		private void btnDispl_Click(object sender, EventArgs e)
		{
			bClickOk = true;
			ApplyFire(false);
			bChangeDispl = false;
			Modified = false;
		}

		/// <summary>
		/// The chosen day with the time of the picker. On an HMI client the NC's clock is set;
		/// the host gets the new value through EventDateChange and TextDateChange.
		/// </summary>
		private void btnDate_Click(object sender, EventArgs e)
		{
			DateTime dt = monthCalendar.SelectionStart.Date + dateTimePicker.Value.TimeOfDay;
			if (AlnoTo.Direct.Config.HMIClientMode)
			{
				AlnoTo.Direct.Common.State.sDateTime psDateTime = new AlnoTo.Direct.Common.State.sDateTime();
				psDateTime.wYear = (ushort)dt.Year;
				psDateTime.wMonth = (ushort)dt.Month;
				psDateTime.wDayOfWeek = (ushort)dt.DayOfWeek;
				psDateTime.wDay = (ushort)dt.Day;
				psDateTime.wHour = (ushort)dt.Hour;
				psDateTime.wMinute = (ushort)dt.Minute;
				psDateTime.wSecond = (ushort)dt.Second;
				psDateTime.wMilliseconds = (ushort)dt.Millisecond;
				AlnoTo.Direct.Common.State.SetSTime(0, psDateTime, true);
			}
			TextDateChange = dt.ToString(numberInfo);
			if (EventDateChange != null)
			{
				EventDateChange(this, EventArgs.Empty);
			}
			bChangeDate = false;
			bChangeTime = false;
			bClickOk = true;
			ApplyFire(false);
			Modified = false;
		}

		/// <summary>
		/// Network settings go to the host only when every address box holds a valid address.
		/// </summary>
		private void btnIP_Click(object sender, EventArgs e)
		{
			if (!goodIP || !goodMail)
			{
				return;
			}
			bClickOk = true;
			ApplyFire(false);
			bChangeIP = false;
			bChangeMail = false;
			Modified = false;
		}

		/// <summary>
		/// A new program language is written to the registry and needs a restart.
		/// </summary>
		private void btnLang_Click(object sender, EventArgs e)
		{
			if (bChangeProgLang && comboSysLang.SelectedIndex > -1 && comboSysLang.SelectedIndex < Config.LanguageStrings.Length)
			{
				if (SetLanguage(Config.LanguageStrings[comboSysLang.SelectedIndex]))
				{
					VELRETORMessageBox.Show(this, ResourceMain.SetRestartReq);
				}
			}
			bChangeProgLang = false;
			bClickOk = true;
			ApplyFire(false);
			Modified = false;
		}
		#endregion

		#region Tabs
		/// <summary>
		/// refreshLoop 10 makes the network tab probe at its first tick.
		/// </summary>
		private void SettingsTab_SelectedIndexChanged(object sender, EventArgs e)
		{
			refreshLoop = 10;
			if (SettingsTab.SelectedIndex == 5)
			{
				GetMemInfo();
			}
		}

		/// <summary>
		/// The style tabs stand in the order SelectedStyle numbers them (brown, blue, gray, flat,
		/// white).
		/// </summary>
		private void StylesTab_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectedStyle = StylesTab.SelectedIndex;
			bChangeDispl = true;
			Modified = true;
		}
		#endregion

		#region Settings page
		private void checkBoxSound_CheckStateChanged(object sender, EventArgs e)
		{
			bEnableBeep = checkBoxSound.Checked;
			Modified = true;
		}

		private void checkBoxBeepUsb_CheckStateChanged(object sender, EventArgs e)
		{
			bEnableBeepKey = checkBoxBeepUsb.Checked;
			Modified = true;
		}

		private void checkBoxErrorSound_CheckStateChanged(object sender, EventArgs e)
		{
			bEnableErrorSound = checkBoxErrorSound.Checked;
			trackErrorSound.Enabled = bEnableErrorSound;
			Modified = true;
		}

		/// <summary>
		/// bSettrack is false while the timer sets the bar from the device volume.
		/// </summary>
		private void trackErrorSound_ValueChanged(object sender, EventArgs e)
		{
			if (bSettrack)
			{
				Modified = true;
			}
		}

		private void checkBoxLogButtons_CheckStateChanged(object sender, EventArgs e)
		{
			bEnableButtLogs = checkBoxLogButtons.Checked;
			Modified = true;
		}

		private void checkBoxFreezeAll_CheckStateChanged(object sender, EventArgs e)
		{
			bEnableFreezeAWin = checkBoxFreezeAll.Checked;
			// While freeze-all is checked, freeze-saved is disabled, as in EnableFreezeAllWin.
			checkBoxFreezSaved.Enabled = !checkBoxFreezeAll.Checked;
			Modified = true;
		}

		private void checkBoxFreezSaved_CheckStateChanged(object sender, EventArgs e)
		{
			bEnableFreezeSWin = checkBoxFreezSaved.Checked;
			Modified = true;
		}

		private void checkBoxLeft_CheckStateChanged(object sender, EventArgs e)
		{
			bLeftHand = checkBoxLeft.Checked;
			Modified = true;
		}

		private void radioXmlBig_CheckedChanged(object sender, EventArgs e)
		{
			bIconsXml = radioXmlBig.Checked;
			Modified = true;
		}

		/// <summary>
		/// The directory icon choice is deprecated (SelectedDirIcons always keeps 0).
		/// </summary>
		private void radioIcons_CheckedChanged(object sender, EventArgs e)
		{
			Modified = true;
		}

		private void radioSw1_CheckedChanged(object sender, EventArgs e)
		{
			bEnableMOP[0] = radioSw1.Checked;
			Modified = true;
		}

		private void radioSw2_CheckedChanged(object sender, EventArgs e)
		{
			bEnableMOP[1] = radioSw2.Checked;
			Modified = true;
		}

		private void radioSw3_CheckedChanged(object sender, EventArgs e)
		{
			bEnableMOP[2] = radioSw3.Checked;
			Modified = true;
		}

		private void radioSw4_CheckedChanged(object sender, EventArgs e)
		{
			bEnableMOP[3] = radioSw4.Checked;
			Modified = true;
		}

		private void checkBoxAutoKb_CheckStateChanged(object sender, EventArgs e)
		{
			Config.AllwaysKeyboardShow = checkBoxAutoKb.Checked;
			Modified = true;
		}

		private void checkBoxPlcNoChangeColor_CheckStateChanged(object sender, EventArgs e)
		{
			Config.EnabledChangeColor = !checkBoxPlcNoChangeColor.Checked;
			Modified = true;
		}

		private void checkBoxPlcButtonInverse_CheckStateChanged(object sender, EventArgs e)
		{
			Config.PlcImageInverse = checkBoxPlcButtonInverse.Checked;
			Modified = true;
		}

		private void checkBoxPosSign_CheckStateChanged(object sender, EventArgs e)
		{
			Config.SignBeforValue = checkBoxPosSign.Checked;
			Modified = true;
		}

		private void checkBoxPosPlus_CheckStateChanged(object sender, EventArgs e)
		{
			Config.SignPlusVisible = checkBoxPosPlus.Checked;
			Modified = true;
		}

		private void checkBoxOpenWin_CheckStateChanged(object sender, EventArgs e)
		{
			Config.EnableWinOpen = checkBoxOpenWin.Checked;
			Modified = true;
		}

		/// <summary>
		/// "Editor new": the editor form class the program opens.
		/// </summary>
		private void checkBoxEditor_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkBoxEditor.Checked)
				Config.EditorFormClass = FormClassEnum.FEditNew;
			else
				Config.EditorFormClass = FormClassEnum.FEdit;
			Modified = true;
		}

		/// <summary>
		/// bInitAll is set while the constructor sets the box from Config.
		/// </summary>
		private void checkBoxVisDrives_CheckedChanged(object sender, EventArgs e)
		{
			if (bInitAll)
				return;
			Config.ShowActSysDrive = checkBoxVisDrives.Checked;
			Modified = true;
		}

		private void btnSelInactive_Click(object sender, EventArgs e)
		{
			// The selection of software panel buttons is host logic that no file of this code
			// base holds.
		}
		#endregion

		#region Language page
		private void comboLang_SelectedIndexChanged(object sender, EventArgs e)
		{
			languageIndex = comboLang.SelectedIndex;
			Modified = true;
		}

		/// <summary>
		/// Takes the folder name before the first quote, as comboKbLang does.
		/// </summary>
		private void comboHelp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboHelp.SelectedItem == null)
				return;
			Modified = true;
			string tmpHelpCode = comboHelp.SelectedItem.ToString();
			int tmpIdx = tmpHelpCode.IndexOf("\"");
			if (tmpIdx != -1)
			{
				tmpHelpCode = tmpHelpCode.Substring(0, tmpIdx);
				tmpHelpCode = tmpHelpCode.TrimEnd();
			}
			if (tmpHelpCode != errorHelpText)
				languageHelp = tmpHelpCode;
		}

		/// <summary>
		/// Selects the help folder whose name is lang, or failing that the one of its language
		/// ("de" for "de-DE").
		/// </summary>
		private void SetHelpLangIndex(string lang)
		{
			if (lang == null)
				return;
			int found = -1;
			for (int i = 0; i < comboHelp.Items.Count && found < 0; i++)
			{
				if (comboHelp.Items[i].ToString().StartsWith(lang + " "))
					found = i;
			}
			int dash = lang.IndexOf('-');
			if (found < 0 && dash > 0)
			{
				string lang2 = lang.Substring(0, dash);
				for (int i = 0; i < comboHelp.Items.Count && found < 0; i++)
				{
					if (comboHelp.Items[i].ToString().StartsWith(lang2 + " "))
						found = i;
				}
			}
			if (found > -1)
				comboHelp.SelectedIndex = found;
		}

		/// <summary>
		/// Lists the installed keyboard layouts (cInfoList) as 'name "native name"', the form
		/// comboKbLang_SelectedIndexChanged reads back, and selects lang or its language.
		/// </summary>
		private void SetKbLangIndex(string lang)
		{
			if (comboKbLang.Items.Count == 0)
			{
				foreach (CultureInfo ci in cInfoList)
				{
					if (ci != null)
						comboKbLang.Items.Add(ci.Name + " \"" + ci.NativeName + "\"");
				}
			}
			if (lang == null)
				return;
			int found = -1;
			for (int i = 0; i < comboKbLang.Items.Count && found < 0; i++)
			{
				if (comboKbLang.Items[i].ToString().StartsWith(lang + " "))
					found = i;
			}
			int dash = lang.IndexOf('-');
			for (int i = 0; i < comboKbLang.Items.Count && found < 0 && dash > 0; i++)
			{
				if (comboKbLang.Items[i].ToString().StartsWith(lang.Substring(0, dash)))
					found = i;
			}
			if (found > -1)
				comboKbLang.SelectedIndex = found;
		}

		/// <summary>
		/// comboLang lists the same layouts; its index is SelectedUSBLanguage.
		/// </summary>
		private void SetKbUSBLangIndex(string lang)
		{
			if (comboLang.Items.Count == 0)
			{
				foreach (CultureInfo ci in cInfoList)
				{
					comboLang.Items.Add(ci != null ? ci.Name + " \"" + ci.NativeName + "\"" : errorHelpText);
				}
			}
			if (lang == null)
				return;
			int found = -1;
			for (int i = 0; i < cInfoList.Length && found < 0; i++)
			{
				if (cInfoList[i] != null && cInfoList[i].Name == lang)
					found = i;
			}
			for (int i = 0; i < cInfoList.Length && found < 0; i++)
			{
				if (cInfoList[i] != null && lang.StartsWith(cInfoList[i].TwoLetterISOLanguageName))
					found = i;
			}
			if (found > -1 && found < comboLang.Items.Count)
			{
				comboLang.SelectedIndex = found;
				languageIndex = found;
			}
		}

		/// <summary>
		/// Lists listCodepage as "code - name", the form comboCodepage_SelectedIndexChanged reads
		/// back, and selects the code page of selEncoding.
		/// </summary>
		private void SetCPLangIndex()
		{
			if (comboCodepage.Items.Count == 0)
			{
				foreach (int cp in listCodepage)
				{
					string name = "";
					try
					{
						name = Encoding.GetEncoding(cp).EncodingName;
					}
					catch
					{
					}
					comboCodepage.Items.Add(cp + " - " + name);
				}
			}
			int index = listCodepage.IndexOf(selEncoding.CodePage);
			if (index > -1 && index < comboCodepage.Items.Count)
				comboCodepage.SelectedIndex = index;
			selEncodingCode = selEncoding.CodePage;
		}
		#endregion

		#region Display page
		/// <summary>
		/// Resolution, colour depth and panel size change the display setting; the two colour
		/// depths and the three panel sizes exclude each other.
		/// </summary>
		private void DisplayChanged()
		{
			bChangeDispl = true;
			Modified = true;
		}

		private void radioRes1_CheckedChanged(object sender, EventArgs e)
		{
			DisplayChanged();
		}

		private void radioRes2_CheckedChanged(object sender, EventArgs e)
		{
			DisplayChanged();
		}

		private void radioRes3_CheckedChanged(object sender, EventArgs e)
		{
			DisplayChanged();
		}

		private void checkRes1_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkRes1.Checked)
				checkRes2.Checked = false;
			DisplayChanged();
		}

		private void checkRes2_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkRes2.Checked)
				checkRes1.Checked = false;
			DisplayChanged();
		}

		private void checkSize1_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkSize1.Checked)
			{
				checkSize2.Checked = false;
				checkSize3.Checked = false;
			}
			DisplayChanged();
		}

		private void checkSize2_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkSize2.Checked)
			{
				checkSize1.Checked = false;
				checkSize3.Checked = false;
			}
			DisplayChanged();
		}

		private void checkSize3_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkSize3.Checked)
			{
				checkSize1.Checked = false;
				checkSize2.Checked = false;
			}
			DisplayChanged();
		}

		private void checkBoxDisTouch_CheckStateChanged(object sender, EventArgs e)
		{
			if (bInitAll)
				return;
			Config.EnabledTouchEvent = !checkBoxDisTouch.Checked;
			Modified = true;
		}

		private void checkBaseGesture_CheckStateChanged(object sender, EventArgs e)
		{
			if (bInitAll)
				return;
			Config.BaseTouchGestureEnabled = checkBaseGesture.Checked;
			Modified = true;
		}

		private void comboCalib_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnCal.Enabled = comboCalib.SelectedIndex > -1;
		}

		/// <summary>
		/// Starts the calibration program named in brackets in the chosen comboCalib item, from
		/// the support program folder; the button stays disabled until it exits.
		/// </summary>
		private void btnCal_Click(object sender, EventArgs e)
		{
			if (prTouch1 != null || comboCalib.SelectedItem == null)
				return;
			string item = comboCalib.SelectedItem.ToString();
			int start = item.IndexOf('(');
			int end = item.IndexOf(')');
			if (start < 0 || end <= start)
				return;
			string exe = Path.Combine(Config.PathSupportExe, item.Substring(start + 1, end - start - 1));
			prTouch1 = StartProcess(exe, "");
			if (prTouch1 != null)
				btnCal.Enabled = false;
		}

		private void miTouchCal_Command()
		{
			btnCal_Click(btnCal, EventArgs.Empty);
		}

		private void btnScreenSaver_Click(object sender, EventArgs e)
		{
			if (prExplorer == null)
				prExplorer = StartProcess("control.exe", "desk.cpl,,@screensaver");
		}

		private void btnCPanel_Click(object sender, EventArgs e)
		{
			if (prExplorer == null)
				prExplorer = StartProcess("control.exe", "");
		}

		/// <summary>
		/// Starts a program whose end is reported through ProcExited on the form's thread. A
		/// program that cannot start is reported (message 902) and shown.
		/// </summary>
		private Process StartProcess(string fileName, string arguments)
		{
			try
			{
				Process pr = new Process();
				pr.StartInfo.FileName = fileName;
				pr.StartInfo.Arguments = arguments;
				pr.EnableRaisingEvents = true;
				pr.Exited += delegate(object s, EventArgs ev)
				{
					try
					{
						this.BeginInvoke(ProcExited);
					}
					catch
					{
					}
				};
				pr.Start();
				return pr;
			}
			catch (Exception exc)
			{
				string strM = Config.GetMemoryException(exc) + " '" + fileName + "'";
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strM);
				try
				{
					VELRETORMessageBox.Show(this, strM);
				}
				catch
				{
				}
				return null;
			}
		}

		/// <summary>
		/// An external program ended: its process is released and its button enabled again.
		/// </summary>
		private void PerformProcExited()
		{
			if (prTouch1 != null && prTouch1.HasExited)
			{
				prTouch1.Dispose();
				prTouch1 = null;
				btnCal.Enabled = true;
			}
			if (prExplorer != null && prExplorer.HasExited)
			{
				prExplorer.Dispose();
				prExplorer = null;
			}
		}

		/// <summary>
		/// The sidebar changed the user screen: the form is kept inside it.
		/// </summary>
		private void VELRETOREventClass_EventSidebarStateModified(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
				this.BeginInvoke(new EventHandler(VELRETOREventClass_EventSidebarStateModified), sender, e);
			else
				LocationCheck();
		}

		/// <summary>
		/// Recolours a settings tab and everything on it with the current style; the colour
		/// editors (Style) keep their own colours.
		/// </summary>
		private void SetColorsToControl(Control ctrl)
		{
			if (ctrl is Style)
				return;
			if (ctrl is Btn)
			{
				((Btn)ctrl).SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
				                      Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
				                      Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			}
			else if (ctrl is ComboBox || ctrl is TextBox)
			{
				ctrl.BackColor = Display.ColorEditBack;
				ctrl.ForeColor = Display.ColorEditText;
			}
			else
			{
				ctrl.BackColor = Display.ColorActiveBack;
				ctrl.ForeColor = Display.ColorActiveText;
			}
			foreach (Control child in ctrl.Controls)
			{
				SetColorsToControl(child);
			}
		}
		#endregion

		#region Date page
		private void monthCalendar_DateChanged(object sender, DateRangeEventArgs e)
		{
			if (monthCalendar.SelectionStart.Date != monthCalendar.TodayDate.Date)
				bChangeDate = true;
			if (numericYear.Value != monthCalendar.SelectionStart.Year)
				numericYear.Value = monthCalendar.SelectionStart.Year;
		}

		/// <summary>
		/// The year box moves the calendar selection to the same day of that year.
		/// </summary>
		private void numericYear_ValueChanged(object sender, EventArgs e)
		{
			int year = (int)numericYear.Value;
			DateTime sel = monthCalendar.SelectionStart;
			if (year != sel.Year)
			{
				int day = Math.Min(sel.Day, DateTime.DaysInMonth(year, sel.Month));
				DateTime dt = new DateTime(year, sel.Month, day);
				if (dt >= monthCalendar.MinDate && dt <= monthCalendar.MaxDate)
					monthCalendar.SetDate(dt);
			}
		}

		/// <summary>
		/// The timer sets the picker every tick and clears bChangeTime right after, so only a
		/// user edit keeps it set.
		/// </summary>
		private void dateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			bChangeTime = true;
		}
		#endregion

		#region Memory page
		/// <summary>
		/// Memory of this process and of the system as the host last read it
		/// (Config.GetMemoryData).
		/// </summary>
		private void GetMemInfo()
		{
			string s = "GC: " + (GC.GetTotalMemory(false) / 1024) + " KB\r\n";
			if (Config.ValueMemProcess > 0)
				s += "Process: " + Config.ValueMemProcess + " KB\r\n";
			if (Config.ValueMemPagedProcess > 0)
				s += "Paged: " + Config.ValueMemPagedProcess + " KB\r\n";
			s += "Windows: " + Config.CountOfOpenWindows;
			if (Config.GetMemoryDataStatus)
			{
				s += "\r\nMem: " + ((Config.GetMemoryData.dwTotalPhys - Config.GetMemoryData.dwAvailPhys) / 1024) + " / " + (Config.GetMemoryData.dwTotalPhys / 1024) + " KB";
				trackMem.Value = Math.Min(trackMem.Maximum, (int)Config.GetMemoryData.dwMemoryLoad);
			}
			if (labelMemInfo.Text != s)
				labelMemInfo.Text = s;
		}
		#endregion

		#region Network page
		/// <summary>
		/// The seven address boxes; each box's Validated sets its goodIPArray slot.
		/// </summary>
		private void ValidateIP(int index, Control box)
		{
			IPAddress addr;
			goodIPArray[index] = box.Text.Trim().Length == 0 || IPAddress.TryParse(box.Text.Trim(), out addr);
			box.ForeColor = goodIPArray[index] ? Display.ColorEditText : Display.ColorError;
			goodIP = true;
			for (int i = 0; i < goodIPArray.Length; i++)
			{
				if (!goodIPArray[i])
					goodIP = false;
			}
		}

		private void textBoxGateway_TextChanged(object sender, EventArgs e)
		{
			bChangeIP = true;
			Modified = true;
		}

		private void textBoxIP_Validated(object sender, EventArgs e)
		{
			ValidateIP(0, textBoxIP);
		}

		private void textBoxSubnet_Validated(object sender, EventArgs e)
		{
			ValidateIP(1, textBoxSubnet);
		}

		private void textBoxGateway_Validated(object sender, EventArgs e)
		{
			ValidateIP(2, textBoxGateway);
		}

		private void textBoxPDns_Validated(object sender, EventArgs e)
		{
			ValidateIP(3, textBoxPDns);
		}

		private void textBoxSDns_Validated(object sender, EventArgs e)
		{
			ValidateIP(4, textBoxSDns);
		}

		private void textBoxPWins_Validated(object sender, EventArgs e)
		{
			ValidateIP(5, textBoxPWins);
		}

		private void textBoxSWins_Validated(object sender, EventArgs e)
		{
			ValidateIP(6, textBoxSWins);
		}

		/// <summary>
		/// With DHCP the static address boxes are not used.
		/// </summary>
		private void checkDHCP_CheckStateChanged(object sender, EventArgs e)
		{
			bool bStatic = !checkDHCP.Checked;
			textBoxIP.Enabled = bStatic;
			textBoxSubnet.Enabled = bStatic;
			textBoxGateway.Enabled = bStatic;
			bChangeIP = true;
			Modified = true;
		}

		private void comboAdapter_SelectedIndexChanged(object sender, EventArgs e)
		{
			refreshLoop = 10;
		}

		private void btnPing_Click(object sender, EventArgs e)
		{
			string text;
			try
			{
				using (Ping ping = new Ping())
				{
					PingReply reply = ping.Send(textPing.Text.Trim(), 2000);
					text = reply.Status == IPStatus.Success
						? reply.Address + ": " + reply.RoundtripTime + " ms"
						: reply.Status.ToString();
				}
			}
			catch (Exception exc)
			{
				text = exc.Message;
			}
			VELRETORMessageBox.Show(this, textPing.Text + "\r\n" + text);
		}

		/// <summary>
		/// Shows the IPv4 addresses of this machine.
		/// </summary>
		private void btnGetIP_Click(object sender, EventArgs e)
		{
			try
			{
				string s = "IP:";
				foreach (IPAddress addr in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
				{
					if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
						s += " " + addr;
				}
				labelIPAddress.Text = s;
			}
			catch (Exception exc)
			{
				labelIPAddress.Text = "IP: " + exc.Message;
			}
		}

		/// <summary>
		/// The mail panel lies over the address panel; the button switches between them.
		/// </summary>
		private void btnMail_Click(object sender, EventArgs e)
		{
			panelMail.Visible = !panelMail.Visible;
			panelIP.Visible = !panelMail.Visible;
			btnMail.StayDown = panelMail.Visible;
		}

		private void textBoxMailSmtp_TextChanged(object sender, EventArgs e)
		{
			bChangeMail = true;
			Modified = true;
		}

		/// <summary>
		/// A mail setting is good when the server is given whenever mail is to be sent.
		/// </summary>
		private void textBoxMailSmtp_Validated(object sender, EventArgs e)
		{
			goodMail = !checkBoxMailSend.Checked || textBoxMailSmtp.Text.Trim().Length > 0;
			textBoxMailSmtp.ForeColor = goodMail ? Display.ColorEditText : Display.ColorError;
		}

		private void checkBoxMailSsl_CheckStateChanged(object sender, EventArgs e)
		{
			bChangeMail = true;
			Modified = true;
		}

		/// <summary>
		/// User name and password are used only with authorization.
		/// </summary>
		private void checkBoxMailAuthor_CheckStateChanged(object sender, EventArgs e)
		{
			textBoxMailUserName.Enabled = checkBoxMailAuthor.Checked;
			textBoxMailPassword.Enabled = checkBoxMailAuthor.Checked;
			bChangeMail = true;
			Modified = true;
		}

		private void checkBoxMailSend_CheckStateChanged(object sender, EventArgs e)
		{
			panelMailAuto.Enabled = checkBoxMailSend.Checked;
			bChangeMail = true;
			Modified = true;
		}

		/// <summary>
		/// bitsAutoSend: bit 0 on EMG, bit 1 on program finish, bit 2 after a part count; the part
		/// count box needs "Prog. finish".
		/// </summary>
		private void checkBoxMailAutoErr_CheckStateChanged(object sender, EventArgs e)
		{
			bitsAutoSend[0] = checkBoxMailAutoErr.Checked;
			bitsAutoSend[1] = checkBoxMailAutoFin.Checked;
			checkBoxMailAutoFinNr.Enabled = checkBoxMailAutoFin.Checked;
			bitsAutoSend[2] = checkBoxMailAutoFin.Checked && checkBoxMailAutoFinNr.Checked;
			numMailAutoFinNr.Enabled = bitsAutoSend[2];
			bChangeMail = true;
			Modified = true;
		}

		private void numMailAutoFinNr_ValueChanged(object sender, EventArgs e)
		{
			bChangeMail = true;
			Modified = true;
		}
		#endregion

		#region System page
		/// <summary>
		/// Writes the program's registry key (with its subkeys when "All keys save" is checked)
		/// as name=value lines under [key] headers.
		/// </summary>
		private void btnRegSave_Click(object sender, EventArgs e)
		{
			velretorSaveFileDialog.Filter = "Registry (*.reg)|*.reg";
			if (velretorSaveFileDialog.ShowDialog() != DialogResult.OK)
				return;
			try
			{
				using (RegistryKey reg = Config.RkeyMain.CreateSubKey(Config.RegistryPathName))
				using (sw = new StreamWriter(velretorSaveFileDialog.FileName, false, Encoding.Unicode))
				{
					RegWriteKey(reg, Config.RegistryPathName, checkBoxRegKeys.Checked);
				}
			}
			catch (Exception exc)
			{
				VELRETORMessageBox.Show(this, Config.GetMemoryException(exc));
			}
			sw = null;
		}

		private void RegWriteKey(RegistryKey reg, string path, bool subKeys)
		{
			sw.WriteLine("[" + path + "]");
			foreach (string name in reg.GetValueNames())
			{
				object value = reg.GetValue(name);
				if (value is int)
					sw.WriteLine("\"" + name + "\"=dword:" + ((int)value).ToString("x8"));
				else
					sw.WriteLine("\"" + name + "\"=\"" + Convert.ToString(value) + "\"");
			}
			sw.WriteLine();
			if (subKeys)
			{
				foreach (string sub in reg.GetSubKeyNames())
				{
					using (RegistryKey subReg = reg.OpenSubKey(sub))
					{
						if (subReg != null)
							RegWriteKey(subReg, path + "\\" + sub, true);
					}
				}
			}
		}

		/// <summary>
		/// Reads a file btnRegSave wrote back into the registry below Config.RkeyMain.
		/// </summary>
		private void btnRegLoad_Click(object sender, EventArgs e)
		{
			velretorOpenFileDialog.Filter = "Registry (*.reg)|*.reg";
			if (velretorOpenFileDialog.ShowDialog() != DialogResult.OK)
				return;
			RegistryKey reg = null;
			try
			{
				using (sr = new StreamReader(velretorOpenFileDialog.FileName, true))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						line = line.Trim();
						if (line.StartsWith("[") && line.EndsWith("]"))
						{
							if (reg != null)
								reg.Close();
							reg = Config.RkeyMain.CreateSubKey(line.Substring(1, line.Length - 2));
						}
						else if (reg != null && line.StartsWith("\"") && line.IndexOf("\"=") > 0)
						{
							int eq = line.IndexOf("\"=");
							string name = line.Substring(1, eq - 1);
							string value = line.Substring(eq + 2);
							if (value.StartsWith("dword:"))
								reg.SetValue(name, int.Parse(value.Substring(6), NumberStyles.HexNumber), RegistryValueKind.DWord);
							else
								reg.SetValue(name, value.Trim('"'));
						}
					}
				}
				WinCEAPI.RegistrySave(0x80000002u);
			}
			catch (Exception exc)
			{
				VELRETORMessageBox.Show(this, Config.GetMemoryException(exc));
			}
			if (reg != null)
				reg.Close();
			sr = null;
		}

		/// <summary>
		/// Save registry (HKEY_LOCAL_MACHINE), as SetLanguage does.
		/// </summary>
		private void btnRegAllSave_Click(object sender, EventArgs e)
		{
			WinCEAPI.RegistrySave(0x80000002u);
		}

		private void btnRegDelAdmin_Click(object sender, EventArgs e)
		{
			// Which settings count as ADMIN settings is host logic that no file of this code base
			// holds.
		}

		/// <summary>
		/// The backup folder; the host reads the backup choices through GetBackupCopy,
		/// GetBackupSend, GetTextDescription and CreateSystemReport.
		/// </summary>
		private void btnBackupPath_Click(object sender, EventArgs e)
		{
			FolderBrowserDialogNew folderDialog = new FolderBrowserDialogNew(this);
			if (pathBackup.Length > 0)
				folderDialog.InitFolder = pathBackup;
			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				pathBackup = folderDialog.SelectedPath;
				labelBackupPath.Text = "Path: " + pathBackup;
			}
		}

		private void btnBackupSave_Click(object sender, EventArgs e)
		{
			// Making the backup is host logic (it reads the Get* choices); no file of this code
			// base holds it.
		}

		private void btnLoadBackup_Click(object sender, EventArgs e)
		{
			// Loading a backup is host logic that no file of this code base holds.
		}

		private void btnCreatePosLog_Click(object sender, EventArgs e)
		{
			// The position log is written by the host; no file of this code base holds it.
		}

		private void checkBoxLogs_CheckStateChanged(object sender, EventArgs e)
		{
			panelLastLogs.Enabled = checkBoxLogs.Checked;
		}
		#endregion

		#region Security page
		/// <summary>
		/// The licence file command of the chosen permission type: Option - master, Pay - date
		/// key, Distributor - distributor. The NC does the command; SecurityTab_TimerMethod polls
		/// it with Security_Cmd and Security_FileName.
		/// </summary>
		private eSecurCmd SecurityCommand(bool write)
		{
			object item = comboPermType.SelectedItem;
			if (item != null && item.ToString() == ResourceMain.Security_cPay)
				return write ? eSecurCmd.WriteDKey_D : eSecurCmd.WriteDKey_R;
			if (item != null && item.ToString() == ResourceMain.Security_cDist)
				return write ? eSecurCmd.WriteDist_D : eSecurCmd.WriteDist_R;
			return write ? eSecurCmd.WriteMast_D : eSecurCmd.WriteMast_R;
		}

		/// <summary>
		/// "File Save": the NC writes the request file of the chosen type.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (Security_Cmd != eSecurCmd.NONE)
				return;
			if (velretorSaveFileDialog.ShowDialog() != DialogResult.OK)
				return;
			SecurityCommandStart(SecurityCommand(false), velretorSaveFileDialog.FileName);
		}

		/// <summary>
		/// "File Open": the NC reads the licence file of the chosen type.
		/// </summary>
		private void btn_Open_Click(object sender, EventArgs e)
		{
			if (Security_Cmd != eSecurCmd.NONE)
				return;
			if (velretorOpenFileDialog.ShowDialog() != DialogResult.OK)
				return;
			SecurityCommandStart(SecurityCommand(true), velretorOpenFileDialog.FileName);
		}

		private void SecurityCommandStart(eSecurCmd cmd, string fileName)
		{
			AlnoTo.Direct.Common.State.eBBOXCmdSt st;
			// An HMI client hands the NC the file's bytes, as the NC cannot read this machine's file.
			if (AlnoTo.Direct.Config.HMIClientMode && (cmd == eSecurCmd.WriteMast_D || cmd == eSecurCmd.WriteDist_D || cmd == eSecurCmd.WriteDKey_D))
				st = AlnoTo.Direct.Common.State.SetDatHMI((int)cmd, File.ReadAllBytes(fileName), false);
			else
				st = AlnoTo.Direct.Common.State.SetDatHMI((int)cmd, fileName, false);
			if (st == AlnoTo.Direct.Common.State.eBBOXCmdSt.CmdPushOK)
			{
				Security_FileName = fileName;
				Security_Cmd = cmd;
				Security_cnt = 0;
			}
			else
			{
				labelProgress.Text = ResourceMain.Security_iErr_Dev + " [" + ((int)st).ToString() + "]";
			}
		}
		#endregion
	}
}
