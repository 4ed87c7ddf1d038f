/*
 * Handles the language, keyboard and code-page choices of a style form and exposes its backup and
 * report checkbox states. Choosing a system language picks a culture string from
 * Config.LanguageStrings by list index, derives selEncoding from that culture's ANSI code page and
 * then re-syncs the help, code-page and keyboard selections. Choosing a code page parses its
 * leading number and may replace selEncoding. The change handlers set Modified, and GetLanguage
 * and SetLanguage read and write a "Language" registry value under Config.RkeyMain. Failures in
 * the delay and code-page handlers are logged through VELRETOREventClass and shown in a message
 * box.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text;
using TelmeDor;

namespace CalraDor
{
    public partial class StyleForm : TouchForm
    {
        /// <summary>
        /// Click button delay
        /// </summary>
        private void buttonDelay_Click(object sender, EventArgs e)
        {
            // Any failure while building or showing the dialog is logged and shown here rather
            // than leaving the click handler.
            try
            {
                Form securityExtForm = new SecurityExtForm();
                securityExtForm.Location = Display.LeftUp(securityExtForm.Size);
                // The restart notice appears only when the dialog returns OK; any other result
                // does nothing.
                if (securityExtForm.ShowDialog() == DialogResult.OK)
                {
                    VELRETORMessageBox.Show(this, ResourceMain.SetRestartReq);
                }
            }
            catch (Exception ex)
            {
                string strM = Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strM);

                // Showing the message can fail too, so it is wrapped to keep that second error
                // inside the handler.
                try
                {
                    VELRETORMessageBox.Show(this, strM);
                }
                catch { 
                }
            }
        }

        private void comboPermType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboSysLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both flags are set before the bSetLang check, so a selection made while bSetLang is
            // true still marks the form modified.
            bChangeProgLang = true;
            Modified = true;
            if (comboSysLang.DropDownStyle != ComboBoxStyle.DropDownList)
                comboSysLang.DropDownStyle = ComboBoxStyle.DropDownList;
            try
            {
                // The selected index is used directly as an index into Config.LanguageStrings, so
                // the combo items must follow that list's order; -1 means nothing is selected.
                if (!bSetLang && comboSysLang.SelectedIndex > -1)
                {
                    string LanguageProgram = Config.LanguageStrings[comboSysLang.SelectedIndex];
                    CultureInfo userLanguage = new CultureInfo(LanguageProgram);
                    SetHelpLangIndex(LanguageProgram);
                    // selEncoding is assigned before SetCPLangIndex runs; for example, a culture
                    // whose ANSI code page is 1252 gives the 1252 encoding.
                    selEncoding = Encoding.GetEncoding(userLanguage.TextInfo.ANSICodePage);
                    SetCPLangIndex();
                    SetKbLangIndex(LanguageProgram);
                    SetKbUSBLangIndex(LanguageProgram);
                }
            }
            catch {
            }
        }


        public bool GetBackupCopy
        {
            get
            {
                return checkBoxZip.Checked; 
            }
        }
        public bool GetBackupSend
        {
            get
            {
                return checkBoxSending.Checked;
            }
        }

        public string GetTextDescription
        {
            get
            {
                return textBoxDescr.Text;
            }
        }

        public bool CreateSystemReport
        {
            get
            {
                return checkBoxSystemReport.Checked;
            }
        }


        /// <summary>
        /// Returns true with lang set to the stored value, or to the current culture name when the
        /// value is absent; on any exception it returns false and leaves lang unchanged.
        /// </summary>
        bool GetLanguage(ref string lang)
        {
            try
            {
                // CreateSubKey opens the key, or creates it first when it does not exist.
                RegistryKey reg = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                reg.OpenSubKey("VELRETOR200", false);
                lang = (string)reg.GetValue("Language", CultureInfo.CurrentCulture.ToString());
                reg.Close();
                
                return true;
            }
            catch (Exception exc)
            {
                _=exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the value, closes the key and then calls WinCEAPI.RegistrySave; any exception
        /// makes it return false.
        /// </summary>
        bool SetLanguage(string lang)
        {
            try
            {
                RegistryKey reg = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                reg.OpenSubKey("VELRETOR200", true);
                reg.SetValue("Language", lang);
                reg.Close();
                // Save registry (HKEY_LOCAL_MACHINE)
                WinCEAPI.RegistrySave(0x80000002u);
                
                return true;
            }
            catch (Exception exc)
            {
                _=exc.Message;
                return false;
            }
        }
        
        private void comboKbLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            // The language code is the text before the first double quote, trimmed; for example,
            // de-DE "German" becomes de-DE.
            string tmpKbLangCode = comboKbLang.SelectedItem.ToString();
            int tmpIdx = tmpKbLangCode.IndexOf("\"");
            if (tmpIdx != -1)
            {
                tmpKbLangCode = tmpKbLangCode.Substring(0, tmpIdx);
                tmpKbLangCode = tmpKbLangCode.TrimEnd();
            }
            // An item equal to errorHelpText leaves languageKb at its previous value.
            if (tmpKbLangCode != errorHelpText)
                languageKb = tmpKbLangCode;
        }

        private void comboCodepage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (comboCodepage.SelectedItem == null)
                    return;
                Modified = true;
                string tmpCPCode = comboCodepage.SelectedItem.ToString();
                // The code is the text before the first hyphen, trimmed; for example, "1252 -
                // Western" gives 1252.
                int tmpIdx = tmpCPCode.IndexOf("-");
                if (tmpIdx != -1)
                {
                    tmpCPCode = tmpCPCode.Substring(0, tmpIdx);
                    tmpCPCode = tmpCPCode.TrimEnd();
                }
                selEncodingCode = -1;
                try
                {
                    // Text that is not a number leaves selEncodingCode at -1, and selEncoding then
                    // stays unchanged.
                    selEncodingCode = Convert.ToInt32(tmpCPCode);
                }
                catch
                {
                    selEncodingCode = -1;
                }

                // The encoding is replaced only when the parsed page is valid and differs from the
                // current one.
                if (selEncodingCode != selEncoding.CodePage && selEncodingCode > -1)
                    selEncoding = Encoding.GetEncoding(selEncodingCode);
                if (comboCodepage.DropDownStyle != ComboBoxStyle.DropDownList)
                    comboCodepage.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            catch (Exception exc)
            {
                string strM = Config.GetMemoryException(exc);
                // The stack trace is appended so the logged and shown message includes where the
                // failure occurred.
                strM = strM + " - " + exc.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strM);

                try
                {
                    VELRETORMessageBox.Show((Control)null, strM);
                }
                catch { 
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
