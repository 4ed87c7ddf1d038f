/*
 * Handles the PLC ladder editor's file, compile and run/stop commands. Opening runs AskForSave and
 * an access check, then CopyFileToPlcPlace, then OpenPlcFile, which calls LoadPlc and
 * PlcProgram.OpenAllLadder, and afterwards updates the recent-file menu and clears all undo
 * history. Saving runs SaveImpl, which calls SaveProcess; SaveProcess reports failure through the
 * saveProcessFailed field, not a return value, and a successful save on the machine build is
 * followed by TintButton_Command. TintButton_Command compiles every ladder in an ErrorBox dialog
 * and sets GoodCompile, which eBx_Closed turns into Compiled. startButton_Command and
 * stopButton_Command start and stop the PLC, and toggle editing through EditDisabled and
 * SetEnable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;     //add 160701
using System.Text;                      //add 171227
using Microsoft.Win32;
using TelmeDor;
using CalraDor;
using RaldeRex;
using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.PLC;
using AlnoTo.Common;
using MelbeDor.Undo;
using MelbeDor.Elements;
using Config = TelmeDor.Config;
using Language = AlnoTo.Language;


namespace MelbeDor
{
	public partial class PlcForm:TouchForm
	{
        // Deletion of Ladder Command
        private void DeleteItems(LadderElement[] deleteIt, LadderElement last)
        {	
			try
			{
				// The deleted elements and the last element travel together as the action's data,
				// and the Y index of `last` is passed with them.
				DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>
					doAction = new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>(new ReadOnlyInfo<LadderElement[],LadderElement>(deleteIt,last),
																								"Delete Item",
																								last.myIndex.Y);
				// Both the do and undo handlers are subscribed before the action reaches
				// theUndoEngine two lines below.
				doAction.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>.DataBasedDelegate(ActiveLadder.Delete);
				doAction.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>.DataBasedDelegate(ActiveLadder.UndoDelete);
				theUndoEngine.DoAction(doAction);
			}
			catch(NullReferenceException)
			{
				//---雑な制御;ラダーロジックの切り替わりタイミングによってActiveLadderがNULLとなることがある
			}
        }	//end of PlcForm Class::DeleteItems()---

		//---load ladder parameters 
		private bool LoadPlc(string plcName)
		{
			// Loads the full program, not only the ladder part.
			return LoadPlc(plcName, false);
		}//end of PlcForm Class::LoadPlc(string plcName)---

		//---load ladder parameters 
		private bool LoadPlc(string plcName, bool ladderOnly)
		{			
			return PerformLoadPlc(plcName, ladderOnly);			
		}//end of PlcForm Class::LoadPlc(string plcName, bool ladderOnly)---

		/// <summary>
		/// Returns true only when the file exists and OpenAllLadder reports success. A missing file
		/// returns false and leaves the current program untouched.
		/// </summary>
		private bool PerformLoadPlc(string plcName, bool ladderOnly)
		{
			bool ret = false; //true内部処理で失敗してたら, newButton_Command()を実行する
			try
			{
				if(File.Exists(plcName))
				{
					// The current program is cleared before any byte is read, so it is gone even
					// if the read that follows fails.
					newPlc(ladderOnly);
					// FileShare.ReadWrite lets the file be read while another process still has it
					// open for writing.
					using(BinaryReader wReader = new BinaryReader(File.Open(plcName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					{
						if(PlcProgram.OpenAllLadder(wReader, ladderOnly, new tWriteToStatusDelegate(this.WriteToStatus)) == false)
						{
							// A failed read resets everything, so no half-loaded program is left
							// for editing (and none is offered for saving over the last file).
							Modified = false;
							newButton_Command();  	//---Clear All
						}
						else ret = true;
					}
				}
			}
			catch(Exception ex)
			{
				// Here ret is still false, so a caller such as OpenPlcFile also shows its own (09)
				// message after this one. The program cleared by newPlc stays cleared.
				VELRETORMessageBox.Show(this, "(08) " + PLC_Language.Err08 + ex.Message); //serialize failed.
			}
			return ret;
		} //end of PlcForm Class::PerformLoadPlc(string plcName, bool ladderOnly)---

		//---Load Ladder program File Command 
		private void OpenButton_Command()
		{		
			// Only yesOrOK or notSave continue. Any other answer leaves everything as it is,
			// including the Modified and Compiled flags.
			VELRETORDialogResult	result = AskForSave();
			if(result == VELRETORDialogResult.yesOrOK || result == VELRETORDialogResult.notSave)
			{
				if(!PCVersion)
				{
					// On the machine build, access protection of PLC disk operations blocks
					// opening before any dialog appears.
					if(State.NCAccessProtect[(int)AccessOperation.PLCDisk])
					{
						VELRETORMessageBox.Show(this,Language.AccessPlc + "\r\n" + Language.AccessPlc11_PLC);
						return; //Prohibit
					}
				}
				openFileDialogPlc.InitialDirectory = fPlcDirName;
				if(openFileDialogPlc.ShowDialog() == DialogResult.OK)
				{
					//---イベント記録の追加 (090512)
					VELRETOREventClass.EventSetMsgFromCSharpFire((int)HistoryRecordCSharp_Event.HP_FUNC_PLC, (int)EventLevel.General, (int)EventCodeCSharp.PLC_FILE_SELECT,
						"'"+openFileDialogPlc.FileName+"'");

					string plcfilename = openFileDialogPlc.FileName;
					// On the machine build, the chosen file is copied into the configuration PLC
					// folder, and that copy is what gets opened and remembered.
					plcfilename = this.CopyFileToPlcPlace(plcfilename);

					// Scans backward for the last backslash and keeps the part before it, e.g.
					// "C:\cfg\PLC\a.plc" gives WorkPath "C:\cfg\PLC". A name with no backslash
					// leaves WorkPath unchanged.
					int count = 0;
					count = plcfilename.Length -1;
					for(; count >= 0; count--)
					{
						if(plcfilename.Substring(count,1) == "\\")
							break;
					}
					if(count >= 0) WorkPath = plcfilename.Substring(0, count);

					// true puts the file at the top of the recent-file menu.
					this.OpenPlcFile(plcfilename, true);  //現在のパスを登録（一覧表示）する
					// When tab index 1 is showing, Olditems is cleared so the refresh rebuilds the
					// review from the new program.
					if(tabControl2.SelectedIndex == 1)
					{
						Olditems.Clear();
						RefreshPLCReview_tab2();
					}
				}
				// These flags are reset even when the file dialog was cancelled, as long as
				// AskForSave allowed going on.
				Modified = false;
				Compiled = false;
				if(!PCVersion)
				{
 					// On the machine build, saving is switched off right after an open.
 					this.miSave.Enabled = false;
 					this.miSaveAs.Enabled = false;
				}
			}
		} // end of PlcForm Class::OpenButton_Command()---

		/// <summary>
		/// PLCログ出力
		/// </summary>
		private void miExportPlc_Command()
		{
			try
			{
				// Suggests the current program name plus extension, or "None" when no program is
				// loaded.
				if(PlcFileName.Length > 0)
				{
					saveFileDialogPlc.FileName = PlcFileName + fPlcFileExt;
				}
				else
				{
					saveFileDialogPlc.FileName = "None";
				}

				if(saveFileDialogPlc.ShowDialog() == DialogResult.OK)
				{
					string filename = saveFileDialogPlc.FileName;
					// Choosing the current file itself as the target does nothing: no copy and no
					// event.
					if(PlcFileName + fPlcFileExt != filename)
					{
						// Existence is checked before the copy, so the file-modified event can
						// tell a new file from an overwritten one.
						bool old = System.IO.File.Exists( filename );

						System.IO.File.Copy(PlcFileName + fPlcFileExt, filename, true);

						//---イベント記録の追加
						VELRETOREventClass.EventSetMsgFromCSharpFire(
								(int)HistoryRecordCSharp_Event.HP_FUNC_PLC,
								(int)EventLevel.General,
								(int)EventCodeCSharp.PLC_FILE_EXPORT,										// add 111223
								PlcFileName + fPlcFileExt + " -> " + filename );

						//---最終変更日時の記録
						VELRETOREventClass.EventFileModifiedFire( filename, old );
					}
				}
			}
			catch(Exception err)
			{
				// Logs the failure under code 902 and then shows the same text to the user.
				VELRETOREventClass.EventSetMsgFromCSharpFire(
					(int)HistoryRecordCSharp_Event.HP_FUNC_PLC,
					(int)EventLevel.General,
					902, //PLC_FILE_EXPORT_ERR
					"PLC export error:" + err.Message);
				VELRETORMessageBox.Show(this,"PLC export error:" + err.Message);
			}
		}

		/// <summary>
		/// ワークファイル名へファイルを展開する
		/// </summary>
		/// <param name="filename"></param>
		public void OpenFile(string filename)
		{
			// Runs the same flow as OpenButton_Command for a name given by the caller. It shows no
			// file dialog and logs no selection event.
			VELRETORDialogResult	result	=	AskForSave();
			if(result == VELRETORDialogResult.yesOrOK || result == VELRETORDialogResult.notSave)
			{
				if(!PCVersion)
				{
					if(State.NCAccessProtect[(int)AccessOperation.PLCDisk])
					{
						VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc11_PLC);
						return; //Prohibit
					}
				}
				string plcfilename = filename;
				plcfilename = this.CopyFileToPlcPlace(plcfilename);
				int count = 0;
				count = plcfilename.Length -1;
				for(; count >= 0; count--)
				{
					if(plcfilename.Substring(count,1) == "\\")
						break;
				}
				if(count >= 0) WorkPath = plcfilename.Substring(0, count);

				this.OpenPlcFile(plcfilename, true);  //現在のパスを登録（一覧表示）する
				if(tabControl2.SelectedIndex == 1)
				{
					Olditems.Clear();
					RefreshPLCReview_tab2();
				}
				Modified = false;
				Compiled = false;
				if(!PCVersion)
				{
 					this.miSave.Enabled = false;
 					this.miSaveAs.Enabled = false;
				}
			}		
		}
		
		/// <summary>
		/// プラグインの場所にPLCコピー
		/// </summary>
		/// <param name="plcname"></param>
		/// <returns></returns>
		private string CopyFileToPlcPlace(string plcname)	
		{
			// On the PC version, files are opened where they lie.
			if(PCVersion)
				return plcname;
			
			FileInfo plcfile = new FileInfo(plcname);
			// A copy is made only when the file's folder differs from PathNameConfig + "PLC",
			// compared both exactly and lowercased. Because the names are joined without a
			// separator, PathNameConfig must end with one for a match.
			if(plcfile.DirectoryName != Config.PathNameConfig + @"PLC" &&
				plcfile.DirectoryName.ToLower() != Config.PathNameConfig.ToLower()+@"plc" )
			{
				WriteToStatus(PLC_Language.State_CopyPLCFile + ": " + Config.PathNameConfig + @"PLC\" );
				try
				{
					// The target folder is created on first use.
					DirectoryInfo configPLCdir = new DirectoryInfo(Config.PathNameConfig + @"PLC\");
					if(!configPLCdir.Exists)
					{
						configPLCdir.Create();
					}
					string newFileName = plcfile.Name;
					newFileName += ".old";
					// An existing copy with the same name is kept as name + ".old" (e.g. "a.plc"
					// becomes "a.plc.old"), replacing any earlier backup.
					if(new FileInfo(Config.PathNameConfig + @"PLC\" + plcfile.Name).Exists)
					{
						System.IO.File.Copy(Config.PathNameConfig + @"PLC\" + plcfile.Name, Config.PathNameConfig + @"PLC\" + newFileName, true);
					}
					System.IO.File.Copy(plcname, Config.PathNameConfig + @"PLC\" + plcfile.Name, true);
					return Config.PathNameConfig + @"PLC\" + plcfile.Name;
				}
				catch
				{
				}
			}
			// Reached when the file is already in the PLC folder or when any copy step threw.
			// Either way the original full path is opened.
			return plcfile.FullName;
		}	//end of PlcForm Class::CopyFileToPlcPlace---

		//
		protected void OpenPlcFile(string openFileName, bool bArrayWrite)
		{
			WriteToStatus(PLC_Language.State_OpenPLCFile + "...");
			WaitCursorOn();  		//---Reserve Wait Cursor
			// Loads the full program, not only the ladder.
			if(this.LoadPlc(openFileName))
			{				
				// PlcFileName changes only on success. After a failure it keeps the old name even
				// though the loader may have cleared the program.
				PlcFileName = openFileName;
				Modified = false;	// the load itself (summary text) is no change; also for the command line and the recent list

				int count = 0;
				count = openFileName.Length -1;
				for(; count >= 0; count--)
				{
					if(openFileName.Substring(count,1) == "\\")
						break;
				}
				if(count >= 0) WorkPath = openFileName.Substring(0, count);

				if(bArrayWrite)
				{
					// bArrayWrite controls whether the opened file joins the recent-file list.
					this.SetRescentMenuFile(openFileName);
				}
			}
			else
			{
				VELRETORMessageBox.Show(this, "(09) " + PLC_Language.Err09);
			}

			WaitCursorOff();		//---Corresponding to Wait Cursor  //Add 2000.03.11
			WriteToStatus(PLC_Language.State_Ready);

			this.WriteToStatus(PLC_Language.State_OpenPLCFile + "...");
			// All ladder histories and the undo engine are cleared whether or not the load
			// succeeded, so no undo step can reach into the previous program.
			foreach(LadderDiagramCtrl ladder in LadderControls)
			{
				ladder.ResetHistory();
			}
			theUndoEngine.Reset();
			RefreshLadderDiagramCtrls();
			// After a failed load this shows the previous PlcFileName.
			WriteToStatus(PLC_Language.State_ReadyOpen + ": " + PlcFileName);
		}	//end of PlcForm Class::OpenPlcFile---

		//---・ＭＲＵ用ファイル名配列sFileArrayの書き込み設定
		private void SetRescentMenuFile(string openFileName)
		{
			// Moves the name to the front of strFileArray, using an exact, case-sensitive match.
			// For example, [a,b,c] with c opened becomes [c,a,b], and a new name d gives
			// [d,c,a,b]. A name already first leaves the list as it is, and the list is never
			// trimmed here.
			bool flg = true;

			int i = -1;
			for(i = 0; i < strFileArray.Count; i++)
			{
				if(strFileArray[i] == openFileName)
				{
					flg = false;
					break;
				}
			}

			if(flg)
			{
				strFileArray.Insert(0, openFileName);
			}
			else if(i != 0)
			{
				strFileArray.RemoveAt(i);
				strFileArray.Insert(0, openFileName);
			}

			// Menu items are created only when the list outgrows the menu, and existing items are
			// relabelled as "1 path", "2 path" and so on. ItemIndex ties each item back to its
			// list position for miItem_Click. Items beyond the list count are not removed.
			for(int j = 0; j < strFileArray.Count; j++)
			{
				if(miRecent.MenuItems.Count < j + 1)
				{
					VelretorMenuItem nctmenu = new VelretorMenuItem();
					nctmenu.Click += new EventHandler(this.miItem_Click);
					miRecent.MenuItems.Add(nctmenu);
				}

				miRecent.MenuItems[j].Text	= (j+1).ToString() + " " + strFileArray[j];
				((VelretorMenuItem)(miRecent.MenuItems[j])).ItemIndex = j;
			}
		}	//end of PlcForm Class::SetRescentMenu---

		//
		protected void RefreshLadderDiagramCtrls()
		{
			// Repaints every ladder returned by GetLadderDiagrams.
			foreach (LadderDiagramCtrl ladder in GetLadderDiagrams())
			{
				ladder.Refresh();
			}
		}

		//save ladder file
		private void SaveButton_Command()	//---2015/04/22 Update メソッド整理
		{
			this.WriteToStatus(PLC_Language.State_SavePLCFile + "...");
			// Passes false, so the dialog appears only when there is no usable file name yet.
			bool Saved = this.SaveImpl(false);

			// The loop stops at once when bCreate is false, so ladder histories are reset only
			// when bCreate is set, just like the undo engine below.
			foreach (LadderDiagramCtrl ladder in LadderControls)
			{
				if (bCreate == false)
					break;
				ladder.ResetHistory();
			}

			if (bCreate)
			{
				theUndoEngine.Reset();
				this.WriteToStatus(PLC_Language.State_Ready);
			}

			// A successful save on the machine build is followed by a compile. The |= keeps a
			// pending true in ReCompile even when this compile returns false.
			if (!PCVersion && Saved)
			{
				ReCompile |= TintButton_Command();
			}
		} // end of PlcForm Class::SaveButton_Command---

		//ladder file save as
		private void SaveAsButton_Command() //---2015/04/22 Update メソッド整理
		{
			// Save As always shows the dialog. Undo histories are cleared whether the save went
			// through or was cancelled.
			bool Saved = SaveImpl(true);
			foreach (LadderDiagramCtrl ladder in LadderControls)
			{
				ladder.ResetHistory();
			}
			theUndoEngine.Reset();

			if (!PCVersion && Saved)
			{
				ReCompile |= TintButton_Command();
			}
			// Compiled ends false after Save As, whatever TintButton_Command did before.
			Compiled = false;
		} // end of PlcForm Class::SaveAsButton_Command---
		
		//
		private bool SaveImpl(bool SaveAs) //---2015/04/22 Update メソッド整理
		{
			// Saves the whole program, not only the ladder.
			return SaveImpl(false, SaveAs);
		} // end of PlcForm Class::SaveImpl(SaveAs)---

		//
		private bool SaveImpl(bool ladderOnly, bool SaveAs) //---2015/04/22 Update メソッド整理
		{
			// A name shorter than two characters counts as no name, so the dialog is shown just as
			// for Save As.
			if (SaveAs || fPlcFileName.Length < 2)
			{
				saveFileDialogPlc.InitialDirectory = fPlcDirName;	//$PLCのパスに設定する
				if (fPlcFileName.Length > 1)
				{
					string tmpString = fPlcFileName;
					// A leading separator is dropped so the suggested name is relative to the
					// initial directory, e.g. "\prog" becomes "prog" plus the extension.
					if (fPlcFileName[0] == '\\' || fPlcFileName[0] == System.IO.Path.DirectorySeparatorChar)
					{
						tmpString = fPlcFileName.Substring(1);
					}
					saveFileDialogPlc.FileName = tmpString + fPlcFileExt;
				}

				if (saveFileDialogPlc.ShowDialog() == DialogResult.OK)
				{
					// Records whether the target existed, because protection blocks only
					// overwriting an existing file. A new file can still be written under PLCDir
					// protection.
					bool old = (new FileInfo(saveFileDialogPlc.FileName)).Exists;
					int count = 0;
					count = saveFileDialogPlc.FileName.Length - 1;
					for (; count >= 0; count--)
					{
						if (saveFileDialogPlc.FileName.Substring(count, 1) == "\\")
							break;
					}
					if (count >= 0)
						WorkPath = saveFileDialogPlc.FileName.Substring(0, count);

					if (!PCVersion && old)
					{
						if (State.NCAccessProtect[(int)AccessOperation.PLCDir])
						{
							VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc00_DIR);
							return false; //Prohibit
						}
					}

					VELRETOREventClass.EventSetMsgFromCSharpFire(
						(int)HistoryRecordCSharp_Event.HP_FUNC_PLC,
						(int)EventLevel.General,
						(int)EventCodeCSharp.PLC_FILE_EXPORT,
						"'" + saveFileDialogPlc.FileName + "'");
					// SaveProcess signals failure only through saveProcessFailed, so the flag must
					// be read right after the call.
					SaveProcess(ladderOnly, saveFileDialogPlc);
					if (saveProcessFailed)
						return false;

					// A ladder-only save leaves the program marked as modified.
					if (!ladderOnly)
					{
						Modified = false;
					}
					return true;
				}

				// A cancelled dialog returns false and changes nothing.
				return false;
			}
			else
			{
				// Quick save: the dialog is never shown here and only carries the target name to
				// SaveProcess. This branch has no access-protection check and no log entry, and it
				// clears Modified even for a ladder-only save.
				saveFileDialogPlc.InitialDirectory = fPlcDirName;  //$PLCのパスに設定する
				if (fPlcFileName.Length > 1)
				{
					string tmpString = fPlcFileName;
					if (fPlcFileName[0] == '\\' || fPlcFileName[0] == System.IO.Path.DirectorySeparatorChar)
					{
						tmpString = fPlcFileName.Substring(1);
					}
					saveFileDialogPlc.FileName = tmpString + fPlcFileExt;
				}
				SaveProcess(ladderOnly, saveFileDialogPlc);
				if (saveProcessFailed)
					return false;
				Modified = false;
				return true;
			}
		} // end of PlcForm Class::SaveImpl(SaveAs)---

		/// <summary>
		/// Set by SaveProcess on each call and read by SaveImpl right after it returns.
		/// </summary>
		private bool saveProcessFailed = false;

		private void SaveProcess(bool ladderOnly, FileDialogSaveNew saveFileDialog1)//---2015/04/22 Update メソッド整理
		{
			this.WriteToStatus(PLC_Language.State_SavePLCFile + "...");
			WaitCursorOn();
			saveProcessFailed = false;

			try
			{
				// Checked before FileMode.Create below creates or empties the file.
				bool old = (new FileInfo(saveFileDialog1.FileName)).Exists;
				using (BinaryWriter wwriter = new BinaryWriter(File.Open(saveFileDialog1.FileName, FileMode.Create)))
				{
					this.PlcProgram.SaveAllLadder(ladderOnly, wwriter, saveFileDialog1.FileName, new tWriteToStatusDelegate(this.WriteToStatus));
				}

				// The modified event and the recent-list update happen only after the writer has
				// been closed without an exception.
				VELRETOREventClass.EventFileModifiedFire(saveFileDialog1.FileName, old);
				this.SetRescentMenuFile(saveFileDialog1.FileName);
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(this, "(10) " + PLC_Language.Err10 + ex.Message); //serialize failed.
				saveProcessFailed = true;
			}
			// PlcFileName follows the saved path only for full saves that succeeded.
			if (!ladderOnly && !saveProcessFailed)
			{
				PlcFileName = saveFileDialog1.FileName;
			}
			WaitCursorOff();
			this.WriteToStatus(PLC_Language.State_Ready);
		} // end of PlcForm Class::SaveProcess---
        
		//---CNC GEの「コンパイル実行」
		private bool TintButton_Command() //---2015/04/22 Update メソッド整理
		{//---コンパイルに失敗した場合、リビジョンアップを中断するためbool値で返す。
			// Returns true whenever a compile was attempted, even if it found errors. It returns
			// false when the user did not save, changes remain, or the machine build already holds
			// a compiled program. Callers OR the result into ReCompile.
			int err = 0;
			if (AskForSave() == VELRETORDialogResult.yesOrOK)
			{
				if (!this.Modified)
				{ //保存せずにリターンした場合はコンパイルしない。
					// The machine build skips compiling a program that is already compiled. The PC
					// version always compiles.
					if (!Compiled || PCVersion)
					{

						ErrorBox eBx = new ErrorBox(); //コンパイル終了報知フォーム。
						//---バウンドチェックを行う
						if (null == softkeyForm && Parent != null) //---モーダレス化による動作の切り替え(2015/05/30)
						{
							// Centres the dialog using both the parent's and this form's offsets.
							// For example, Parent.Left 100, Left 20, Width 800 and eBx width 400
							// give x = 100 + 20 + 200 = 320.
							eBx.Location = new Point(
								Parent.Left + Left + (this.Width - eBx.Width) / 2,
								Parent.Top + Top + (this.Height - eBx.Height) / 2);
						}
						else
						{
							eBx.Location = new Point(
								Location.X + (this.Width - eBx.Width) / 2,
								Location.Y + (this.Height - eBx.Height) / 2);
						}
						// When the dialog closes, eBx_Closed turns a GoodCompile into Compiled.
						eBx.Closed += new EventHandler(eBx_Closed);
						//---正常の場合は終了時待機用ダイアログは終了時にコンパイル成功フラグをアップする
						eBx.ButtonOK.Enabled = false;
						eBx.textBox1.Text = ""; //コンパイルへ情報表示用をクリアする。
						eBx.ShowWindow();
						eBx.Refresh();
						errorList.Clear();
						// The PC version uses 3 steps and the machine build 8.
						eBx.NumbOfCompileStep = 3;
						eBx.ProcessingStep = 1;
						err = 0;//---横制御用の変数
						if (!PCVersion)
						{
							eBx.NumbOfCompileStep = 8;//---(181108)10 → 8  to 170608 AdrError check to 181108 Remove
						}
						try
						{
							//---処理開始前にUndoエンジンをクリアする(2016/12/05)---
							theUndoEngine.Reset();

							//==========================================================
							//template Symbolic name duplicate check
							eBx.textBox1.Text += PLC_Language.State_ChekingSymbols + "...\r\n";
							eBx.RefreshStepNumb();
							eBx.Refresh();

							//1)Symbolic name validation check
							fSymbolicView.CheckDamaged();

							//データベース破損チェック後の修正(2018/06/22)---init
							{
								// Cuts the trailing "\r\n" of the last "...\r\n" line so the
								// result reads "...OK" on the same line.
								eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
								eBx.progressBar1.Value = 100;
								eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
								eBx.textBox1.ScrollToCaret();
								eBx.textBox1.Refresh();
							}
							//==========================================================
							for (int i = 0; i < LadderControls.Count; i++)
							{
								eBx.textBox1.Text += PLC_Language.State_Compiling + " " + LadderControls[i].Text + "...\r\n";
								eBx.textBox1.ScrollToCaret();

								eBx.RefreshStepNumb();
								eBx.Refresh();
								// The progress bar restarts at 0 for each ladder.
								eBx.progressBar1.Value = 0;
								if (LadderControls[i].Compile(PlcFileName, eBx) == false)
								{//エラー終了なら
									return true;//---colse ErrorBox and Terminate Rev Up Check
								}
								err++;//---エラーステップ変数をインクリメント
								eBx.progressBar1.Value = 100;
								eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
								eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
								eBx.textBox1.ScrollToCaret();
								eBx.textBox1.Refresh();
							}
							//正常終了時にOKを返すように変更 2002.3.23
							//ログ出力のためにPlcファイルをレジストリに登録

							try
							{
								// Writes two UTF-8 lines, the directory and the file name, over
								// the configuration file. Any exception here is swallowed, and
								// compiling goes on.
								if (!PCVersion)
								{
									if (!AlnoTo.Direct.Config.HMIClientMode)
										PlcNameToRegistry( fPlcDirName, fPlcFileName);

									StreamWriter sw = new StreamWriter(Config.PathNameConfig + PcFileNameConfig, false, Encoding.UTF8, 512);

									//---HMIクライアント版の場合にはLANからLOCALに変換する
									string LocalPlcName = fPlcDirName;
									// In an HMI client that is not in local mode, the directory is
									// converted to the server's form. If conversion fails, the
									// original directory is written.
									if(AlnoTo.Direct.Config.HMIClientMode && !AlnoTo.Direct.Config.HMILocalMode)
									{
										if(!AlnoTo.Direct.Config.Conv_ClientToServer(fPlcDirName, ref LocalPlcName))
										{
											//---CNCとの通信に失敗した場合にはログを取らない
											LocalPlcName = fPlcDirName;
										}
									}
									sw.WriteLine(LocalPlcName);

									sw.WriteLine(fPlcFileName);
									sw.Close();
								}
							}
							catch{;}

							if (!PCVersion)
							{
								// No result of this call is checked here. Success is judged later
								// only by errorList.
								PlcProgram.Compile(PlcFileName, eBx);
								try
								{
									eBx.textBox1.Text += PLC_Language.State_CreateSummary + "...\r\n";	//create log file
									eBx.RefreshStepNumb();
									eBx.textBox1.ScrollToCaret();
									eBx.textBox1.Refresh();

									string sumname = PlcFileName;	//---サマリーファイル作成
									// Builds the summary name by replacing a trailing "plc"
									// ending. For example, "D:\x\main.plc" gives
									// "D:\x\main.Summary.txt", while "main.bin" gives
									// "main.bin.Summary.txt".
									if (sumname.Length > 4 &&
										sumname.Substring(sumname.Length - 3, 3).ToLower() == @"plc")
									{
										sumname = sumname.Remove(sumname.Length - 4, 4);
									}
									sumname += @".Summary.txt";
									bool old = (new FileInfo(sumname)).Exists;

									using (StreamWriter sw = new StreamWriter(sumname, false, Encoding.UTF8, 512))
									{
										// The summary file holds summaryBox's text.
										sw.WriteLine(summaryBox.Text);
										sw.Close();

										VELRETOREventClass.EventFileModifiedFire(sumname, old);
									}

									eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
									eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
									eBx.textBox1.Refresh();
								}
								catch(Exception err2)				//create log failed.
								{
									// A summary failure is added to errorList, so the compile is
									// reported as failed.
									errorList.Add(err2.Message);
								}
							}
						}
						catch (Exception ex)
						{
							// Any other exception is also collected in errorList rather than shown
							// at once.
							errorList.Add(PLC_Language.Err_Compile_Unhandled + ": " + ex.Message);
						}
						finally
						{
							//正常終了時にはOＫと表示. 2002.3.23
							if (errorList.Count == 0)
							{
								// An empty errorList is the only way GoodCompile becomes true.
								eBx.textBox1.Text += PLC_Language.State_NoError + "\r\n";
								eBx.textBox1.ScrollToCaret();
								eBx.textBox1.Refresh();
								this.GoodCompile = true;
							}
							else
							{
								GoodCompile = false;
								foreach (string s in errorList)
								{
									eBx.textBox1.Text += s + "\r\n";
									eBx.textBox1.ScrollToCaret();
									eBx.textBox1.Refresh();
								}

								// Tries to find the failing row in the last error's bracketed
								// number, e.g. "x [120] y" gives buf[1] = "120". Text that is not
								// a number throws in ToInt32, and the empty catch ignores it.
								int lastAddress = -1;
								char[] sep = { '[', ']' }; //---最後に記されているエラー位置の推定を試み
								string[] buf = errorList[errorList.Count - 1].Split(sep);
								try
								{
									if (3 <= buf.Length)
									{
										lastAddress = System.Convert.ToInt32(buf[1]);
										// err selects the failing ladder: 0 opens the first tab
										// and 1 the second. Other values leave the active ladder
										// as it is.
										switch (err)
										{
											case 0:
												tabControl1.SelectedIndex = 0; SwitchChannel(ladderDiagram1); break;
											case 1:
												tabControl1.SelectedIndex = 1; SwitchChannel(ladderDiagram2); break;
											default: break;
										}
										// The row is used directly as the scroll Y value, and its
										// column-0 element is highlighted, but only if it lies
										// within the Elements rows.
										if (lastAddress <= ActiveLadder.Elements.GetUpperBound(1))
										{
											ActiveLadder.AutoScrollPosition = new Point(0, lastAddress);
											ActiveLadder.YellowFocused = ActiveLadder.Elements[0, lastAddress];
										}
									}
								}
								catch { }
							}
							eBx.textBox1.Text += PLC_Language.State_Ready + ".";
							eBx.textBox1.ScrollToCaret();
							eBx.textBox1.Refresh();
							ladderDiagram1.FireWaitCursorOff();
							ladderDiagram2.FireWaitCursorOff();
							// OK is enabled only now, after the whole compile has run.
							eBx.ButtonOK.Enabled = true;
							eBx.ButtonOK.Focus();
							// Windows Forms will not show an already visible form modally, so the
							// dialog is hidden before ShowDialog.
							eBx.Visible = false;
							// Mono's ShowDialog disables every open form, this already shown one too.
							eBx.VisibleChanged += delegate { eBx.Enabled = true; };
							// Blocks until the user closes the dialog, which raises Closed and so
							// eBx_Closed.
							eBx.ShowDialog();
						}
						// Reached after the dialog closes, even when errors were listed.
						return true;
					}
				}
			}

			return false;
		} // end of PlcForm Class::TintButton_Command---

		private void eBx_Closed(object sender, EventArgs e) //---2015/04/22 Update メソッド整理
		{
			//---DoCompile()内でのウインドウクローズ時のイベントをPlcForm.csに移管する
			//---コンパイルが出来上がっていたら動作量アップフラグを経由してコンパイル成功フラグを建てる
			if (this.GoodCompile)
			{
				// EventNewCompileFire is raised only after a compile that produced no errors.
				Compiled = true;  //コンパイルに成功したので、フラグ翻す。
				EventNewCompileFire();
			}
		} // end of PlcForm Class::eBx_Closed---

		//System Enable Control
		public bool EditDisabled //---2015/04/22 Update メソッド整理
		{
			get
			{
				return fEditDisabled;
			}
			set
			{
				// The setter always calls SetEnable with the inverse value, even when the value
				// has not changed.
				fEditDisabled = value;
				SetEnable(!fEditDisabled);
			}
		} // end of PlcForm Class::EditDisabled---
		
		//System Enable Control
		public void SetEnable(bool iEnable)
		{
			//---2011/01/26 NEW REVISION.フォームが破棄された場合にも処理する様にした。
			//---now loading.
			if (DisposedForm)
				return;

			//2005.02.25 Add
			if (iEnable == true)
			{
				// These brushes are static, so the colour change applies to every ladder element
				// and client area at once.
				ScrollableControl.ScrClientArea.whiteBrush.Color = Color.White;
				LadderElement.WhiteBrush.Color = Color.White;
				foreach (LadderDiagramCtrl ctrl in LadderControls)
				{
					ctrl.BackColor = Color.White;
				}
			}
			else
			{
				ScrollableControl.ScrClientArea.whiteBrush.Color = LadderElement.InactiveColor;
				LadderElement.WhiteBrush.Color = LadderElement.InactiveColor;
				foreach (LadderDiagramCtrl ctrl in LadderControls)
				{
					ctrl.BackColor = LadderElement.InactiveColor;
				}
			}

			// Each toggle sets LadderEnabled and clears the edge values of every ladder. The
			// machine build's context menus follow iEnable, and the PC version keeps them enabled.
			foreach (LadderDiagramCtrl ctrl in LadderControls)
			{
				ctrl.LadderEnabled = iEnable;
				ctrl.ClearEdgeValues(); //ラダー編集時エッジ情報保存バグ(2016/10/14)
				//リビジョンアップ時はメニュー表示を親側に残す！
				if (!PCVersion)
				{
					for (int i = 0; i < ctrl.ContextMenu.MenuItems.Count; i++)
					{
						ctrl.ContextMenu.MenuItems[i].Enabled = iEnable;
					}
				}
				else
				{
					for (int i = 0; i < ctrl.ContextMenu.MenuItems.Count; i++)
					{
						ctrl.ContextMenu.MenuItems[i].Enabled = true;
					}
				}
			}
			//---2015/01/15 誤タブで編集ができなくなるバグ対応 イベントどうにかならん？
			ActiveLadder.Invalidate();
			// Repaints the active ladder at once, so the new background colour shows.
			ActiveLadder.Refresh();

			//---2014/04/28
			//---2015/04/22 Update メソッド整理
			miDelete.Enabled = iEnable;
			// The editing menus follow iEnable. miStop is the inverse, and menuItemDelNC is
			// disabled in both states.
			miInsLine.Enabled = iEnable;
			miDelLine.Enabled = iEnable;
			miNew.Enabled = iEnable;
			miOpen.Enabled = iEnable;
			miCopy.Enabled = iEnable;
			miPaste.Enabled = iEnable;
			//symbol list tab area
			this.miSymAdd.Enabled = iEnable;
			this.miSymCheck.Enabled = iEnable;
			this.miSymDelete.Enabled = iEnable;
			this.miSymEdit.Enabled = iEnable;
			//PLC表示
			this.miStop.Enabled = !iEnable;
			//Action In Stop
			this.miStart.Enabled = iEnable;
			miLoadNC.Enabled = iEnable;
			menuItemDelNC.Enabled = false;
			menuDelImported.Enabled = iEnable;//added 2012/04/23
			resetRemarkItem.Enabled = iEnable;　　//コメントのリセット：4.14.0.1 で対応
			{
				miImport.Enabled = iEnable;         //add for v3.11.0.0  intermediate
				importNCSymbols.Enabled = iEnable;  //add for v3.11.0.0  intermediate
				miImpSymDefRef.Enabled = iEnable;   //add for v3.11.0.0  intermediate
				miImportLadder.Enabled = iEnable;   //add for v3.11.0.0  intermediate
			}
			miEditCut.Enabled = iEnable;
			miUndo.Enabled = iEnable;
			miRedo.Enabled = iEnable;
			miDeleteSelectedLines.Enabled = iEnable;
			miCreateLinesAndPaste.Enabled = iEnable;
			miInsertColumn.Enabled = iEnable;
			//---条件反転
			miInvertCondition.Enabled = iEnable;
			//---Symrevから移動
			itemSelect.Enabled = iEnable;
			//---終了
			//-----set enable/disable to Mouse Event------
			MouseEventsEnable = iEnable;

			//---「出力」サマリユニット表示用
			if (summaryBox != null)
			{
				summaryBox.ReadOnly = !iEnable;
			}
			// The machine build locks the child views together with the ladder. The PC version
			// always keeps them editable.
			if (!PCVersion)
			{
				plcButtons1.EditDisabled = !iEnable;

				plcMessageView1.EditDisabled = !iEnable;
				mCodesView1.EditDisabled = !iEnable;
				//---ラダー文字列表示窓
				newKeyboard.EditDisabled = !iEnable;

				this.miSaveAs.Enabled = iEnable;	//TabCodeコードTOCodeタブ(2016/9/19)
				this.fSymbolicView.SetMenuEnable(iEnable);
			}
			else
			{
				plcButtons1.EditDisabled = false;
				plcMessageView1.EditDisabled = false;
				mCodesView1.EditDisabled = false;
				//---ラダー文字列表示窓
				newKeyboard.EditDisabled = false;
			}
			//### add 2005.10.25 ###
			//MRU menu itemss
			for (int i = 0; i < miRecent.MenuItems.Count; i++)
			{
				// Recent-file entries follow iEnable, so no file can be opened while editing is
				// off.
				miRecent.MenuItems[i].Enabled = iEnable;
			}

		} // end of PlcForm Class::SetEnable---

		//---add 2013/01/31
		//---run display
		public void runDisplay()
		{
			// Locks editing before the display timer starts. stopDisplay undoes both in the same
			// order.
			EditDisabled = true;
			TimerEnabled = true;
		} // end of PlcForm Class::runDisplay---

		//---add 2013/01/31
		//---stop display
		private void stopDisplay()
		{
			EditDisabled = false;
			TimerEnabled = false;
		} // end of PlcForm Class::stopDisplay---

		//---PLC開始/停止イベント---2015/04/16AddRev
		//---CNCの時注釈位置を移動追記

		public delegate void EventReloadPLCDelegate(EventArgs e); //コンパイルが完了した際に、実行型ＰＬＣへ「再読込要求」のため
		/// <summary>
		/// Exposes _ReloadPlcEv, which startButton_Command raises after a successful start that
		/// followed a compile.
		/// </summary>
		public event EventReloadPLCDelegate EventReloadPLC
		{
			add { _ReloadPlcEv += value; }
			remove { _ReloadPlcEv -= value; }
		}

		//Action In Normal Operation(Start PLC)
		private void startButton_Command()
		{
			try
			{
				// Starts only when the user confirmed the save and nothing unsaved remains.
				if (AskForSave() == VELRETORDialogResult.yesOrOK && this.Modified == false)
				{
					// Editing is locked while the compile runs. If the form has been disposed by
					// the time the compile returns, the method stops before touching any controls.
					EditDisabled = true;  //---add 2013/01/05
					ReCompile |= this.TintButton_Command();
					if (this.DisposedForm)
						return;

					EditDisabled = false;
					// When the machine build skipped the compile because Compiled was set,
					// GoodCompile still holds the result of the last compile.
					if (bCreate && GoodCompile)
					{
						//---plcプロセスを開始する
						if (PLCStates.StartPlc(PlcFileName) == 1)
						{
							//---plcプロセスを開始できた場合にはplc再読込要求を発行する
							if (ReCompile)
							{
								// ReCompile is cleared only after the reload request. If StartPlc
								// does not return 1, the request waits for the next start.
								if (_ReloadPlcEv != null)
								{
									_ReloadPlcEv.Invoke(new EventArgs());
								}
								ReCompile = false;
							}
							//---add 2013/01/31
							//---データ出力表示を開始する
							runDisplay();
						}
					}
				}
			}
			catch (Exception err)
			{
				// The error is shown only while the form is still alive.
				if (this != null && !DisposedForm) //---2011/01/26 NEW REVISION.フォームが破棄された場合にも処理する様にした。
				{
					VELRETORMessageBox.Show(this, "(11) " + PLC_Language.Err11 + err.Message);
				}
			}
		} // end of PlcForm Class::startButton_Command---

		//---add 2013/01/31
		//--- ユーザーが「停止」、もしくはPLCデバッガーがPLC非表示窓を閉じた場合に実行される
		public void DoStop()
		{
			try
			{
				// A result of 0 means the PLC did not stop, so the run display keeps going.
				if (PLCStates.StopPlc() == 0)
				{
					VELRETORMessageBox.Show(this, "(12) " + PLC_Language.Err12);
				}
				else {
					//---CNCとの表示を中止
					stopDisplay();
				}
			}
			catch (Exception err)
			{
				VELRETORMessageBox.Show(this, "(13) " + PLC_Language.Err13 + err.Message);
			}
		}

		//Stop Button Command
		private void stopButton_Command()
		{
			//ユーザーが「停止」ボタンを押下して、PLCデバッガーを非表示化する(2014/4/28)
			if (PCVersion == false)
			{
				// On the machine build, PLC disk protection blocks stopping.
				if (AlnoTo.Common.State.NCAccessProtect[(int)AccessOperation.PLCDisk])
				{
					VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc11_PLC);
					return; //Prohibit
				}
			}

			// Stopping is allowed only while MchOn or NcReady is off. Otherwise the
			// CommonText.TextEMGrequired message is shown and nothing changes.
			if (State.MchOn == false || State.NcReady == false)
			{
				//---enablecall back is invoked only when control variable is changed.
				if (this.enablecallback.Invoke() == true)
				{
					// When the callback returns true, the PLC is stopped and editing is unlocked.
					// When it returns false, editing stays locked.
					DoStop();
					EditDisabled = false;  //---add 2013/01/05
				}
				else {
					EditDisabled = true;  //---add 2013/01/05
				}
			}
			else
			{
				VELRETORMessageBox.Show(this, CommonText.TextEMGrequired);
			}
		} // end of PlcForm Class::stopButton_Command---

		//---test for Add Command
		//---activated the ladder diagram or MountEvents of device 
		private void miPaste_Click(object sender, System.EventArgs e)
		{
			PasteButton_Command();
		} // end of PlcForm Class::miPaste_Click---

		/// <summary>
		/// The menu handlers here only forward to their command methods.
		/// </summary>
		private void miCopy_Click(object sender, System.EventArgs e)
		{
			CopyButton_Command();
		} // end of PlcForm Class::miCopy_Click---

		//---挿入
		private void miInsLine_Click(object sender, System.EventArgs e)
		{
			NewLineButton_Command();
		} // end of PlcForm Class::miInsLine_Click---

		//---削除
		private void miDelLine_Click(object sender, System.EventArgs e)
		{
			delLineButton_Command();
		} // end of PlcForm Class::miDelLine_Click---

		private void miStop_Click(object sender, System.EventArgs e)
		{
			stopButton_Command();
		} // end of PlcForm Class::miStop_Click---

		private void miStart_Click(object sender, System.EventArgs e)
		{
			startButton_Command();
		} // end of PlcForm Class::miStart_Click---

		private void miComp_Click(object sender, System.EventArgs e)
		{
			// Compiling from the menu ORs into ReCompile, so the next successful start sends a
			// reload request.
			ReCompile |= TintButton_Command();
		} // end of PlcForm Class::miComp_Click---

		//convert physical address to symbol name(variable name)
		private void miSymSortByPhys_Click(object sender, EventArgs e)
		{
			//---受け取り口
			SortByPhysical_Command();
		} // end of PlcForm Class::miSymSortByPhys_Click---

		//convert symbol name(variable name) to physical address
		private void miSymSortBySym_Click(object sender, System.EventArgs e)
		{
			//---受け取り口
			SortBySymbol_Command();
		} // end of PlcForm Class::miSymSortBySym_Click---

		//check symbol pollution
		private void miSymCheck_Click(object sender, System.EventArgs e)
		{
			//---受け取り口
			CheckSymBut_Command();
		} // end of PlcForm Class::miSymCheck_Click---

		//add symbolic name 
		private void miSymAdd_Click(object sender, System.EventArgs e)
		{
			//---受け取り口
			AddSymbolicNameBut_SubCommand("");
		} // end of PlcForm Class::miSymAdd_Click---

		//edit symbol name
		private void miSymEdit_Click(object sender, System.EventArgs e)
		{
			//---受け取り口
			EditSymbolicNameButton_Command();
		} // end of PlcForm Class::miSymEdit_Click---

		//device tab area
		//delete symbol
		private void miSymDelete_Click(object sender, EventArgs e)
		{
			//---受け取り口
			this.DelItemBut_Command(((VelretorMenuItem)sender).Text);
		} // end of PlcForm Class::miSymDelete_Click---
		
		private void miSymFindAllRef_Click(object sender, EventArgs e)
		{
			//---受け取り口
			FindAllRefButton_Command();
		} // end of PlcForm Class::miSymFindAllRef_Click---

		//
		private void miInsertColumn_Click(object sender, EventArgs e)
		{
			 //add 2014/02/26
			InsertColumn();
		} // end of PlcForm Class::miInsertColumn_Click---

		//---Invert Condition Ladder
		private void miInvertCondition_Click(object sender, EventArgs e)
		{
			miInvertCondition_Command();
		} // end of PlcForm Class::miInvertCondition_Click---
	} //end of PlcForm Class
}
