using System;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using System.Threading;

namespace CalraDor
{
	public class CopyClass
	{
		// the actual directory/file to be copied
		private string sSrc;
		// the destination directory/file
		private string sDest;
		//should the file be rewritten
		private bool bReWrite;
		//is the copy process ready
		private bool bReady;
		//is the copy procedure also a move
		private bool bMove;
		//directories to copy if we have a file/directory tree

		private string[] dirArray;
		//is this an instance without a tree of dirs to copy

		private bool bOnlyOne;
		//file attributes that allow this copy operation

		private FileAttributes fAttrib = FileAttributes.Normal;
		//the form that calls the copy instance

		private VELRETORCopyForm fCf;
		//temporary result from a dialog in a protected directory

		VELRETORDialogResult result;
		//Is the copy process brekaed by the user?
		private bool fBreak;
		//set to true if the user breaks the operation
		public bool Break
		{
			set {fBreak = value;}
		}
		//1 Mega byte at a time
		private const int oneStep = 1048576;

		//the buffer used to read from file in parts of one Mega byte
		private byte[] buffer = new byte[oneStep];


		#region CopyOne
		/// <summary>
		/// Copy one file
		/// </summary>
		/// <param name="Src">Source file name</param>
		/// <param name="Dest">Destination file name</param>
		/// <param name="cf">the calling form</param>
		public CopyClass(string Src,string Dest,VELRETORCopyForm cf)
		{
			sSrc = Src;
			sDest = Dest;
			if(cf == null)
			{
				throw new Exception();
			}
			dirArray = new string[1];
			bOnlyOne = true;
			fCf = cf;
			bMove = cf.GetMovedState;
			fAttrib = cf.GetFileAttributes;

		}
		#endregion
		#region CopyMoreThanOne
		/// <summary>
		/// Copy a whole directory tree
		/// </summary>
		/// <param name="Src">source directory</param>
		/// <param name="Dest">destination directory</param>
		/// <param name="cf">the calling form</param>
		/// <param name="copyDir">a list of directories to copy - relative path</param>
		public CopyClass(string Src,string Dest,VELRETORCopyForm cf,string[] copyDir)
			
		{
			sSrc = Src;
			sDest = Dest;
			if(cf == null){throw new Exception();}
			fCf = cf;
			bMove = cf.GetMovedState;
			dirArray = copyDir;
			bOnlyOne = false;
			fAttrib = cf.GetFileAttributes;
		}
		#endregion
		#region SumFile
		/// <summary>
		/// Counts files, not bytes, under a directory tree, to size the file progress bar. Folders
		/// that cannot be read count as 0; if the path is a file it counts as 1.
		/// </summary>
		private int SumFileSize(string dirFullName)
		{
			int retVal = 0;
			
			DirectoryInfo di = new DirectoryInfo(dirFullName);
			DirectoryInfo[] dirArr = null;
			FileInfo[] filearr = null;
			try
			{
				if(di.Exists)
				{
					dirArr = di.GetDirectories();
					filearr = di.GetFiles();
				}
			}
			catch
			{
				dirArr = null;
				filearr = null;
			}
			if(dirArr != null)
			{
				foreach(DirectoryInfo sdi in dirArr)
				{
					retVal += SumFileSize(sdi.FullName);
				}
			}
			if(filearr != null)
			{
				retVal += filearr.Length;
			}
			else
			{
				//in the case we have chacked a file
				//this returns 1 or 0 eventually
				if(new FileInfo(dirFullName).Exists)
				{
					retVal++;
				}
			}
			return retVal;
		}
		#endregion
		#region CopyOneFile

		private void CopyOneFile(string src,string dest)
		{

			if(src == dest)
			{

				if(!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyNOSelf,ResourceMain.Warning);
				}
				if(!fBreak)
				{
					fCf.Invoke(fCf.StepItMAX);
				}
					
				return;
			}

			FileInfo fSource = new FileInfo(src);
			
			// The source may only carry attributes that are contained in the allowed set fAttrib;
			// any extra attribute bit means the file is skipped with a warning.
			if((fSource.Attributes & fAttrib)!=fSource.Attributes)
			{
				if(!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyDontCopy + " " + ResourceMain.CopyNoAuthorization,ResourceMain.Warning);
				}
				if(!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.StepItMAX);
				}
					
				return;
			}

			// Step count is the size in whole megabytes, rounded up. Example: a file of 2,621,440
			// bytes gives 2, and since 2 * 1048576 is less than the length it becomes 3. An empty
			// file gives 0 steps.
			int aNumberOfSteps = Convert.ToInt32(fSource.Length/oneStep);
			if((aNumberOfSteps * oneStep) < fSource.Length)
			{
				aNumberOfSteps ++;
			}

			FileInfo fDestination = new FileInfo(dest);
			bool bDestinationExisted = false;
			// Cancel is the default, so if the form is disposed or a break is set before the
			// prompt, nothing is copied.
			VELRETORDialogResult fOption = VELRETORDialogResult.Cancel;

			// A sticky YesToAll or NoToAll answer from an earlier file is applied here, so the
			// overwrite dialog is not shown again for the rest of the tree.
			if(result == VELRETORDialogResult.NoToAll)
			{
				fOption = VELRETORDialogResult.No;
			}
			if(result == VELRETORDialogResult.YesToAll)
			{
				fOption = VELRETORDialogResult.Yes;
			}

			
			if(!fBreak && !fCf.DisposedForm)
			{
				//show info about the copy process in two progressbars
				//at the top in the dialog.
				fCf.Invoke(fCf.SetDesFileName, fDestination);
				fCf.Invoke(fCf.SetSrcFileName, fSource);
						
				if(fDestination.Exists)
				{
					bDestinationExisted = true;
					//the following if means that for a whole tree we
					//did the decision only once
					if(result == VELRETORDialogResult.None)
					{
						bReWrite = false;
						fOption = (VELRETORDialogResult)fCf.Invoke(fCf.SetOverWrite);
						if((fOption == VELRETORDialogResult.NoToAll) || (fOption == VELRETORDialogResult.YesToAll))
						{
							result = fOption;
						}
						//yes to all overwrites this file as well
						if(result == VELRETORDialogResult.YesToAll)
						{
							fOption = VELRETORDialogResult.Yes;
						}
						if(fOption == VELRETORDialogResult.Yes)
						{
							bReWrite = true;
							if(AlnoTo.Common.State.NCAccessProtect[0])
							{
								fCf.Invoke(fCf.SetMessage, 
								CommonText.TextAccessPlc + "\r\n" + 
								CommonText.TextAccessPlcDIR + " - " + ResourceMain.CopyOverwrite, null);
							}
						}	
					}
				}
				else
				{
					fOption = VELRETORDialogResult.Yes;
					bReWrite = false;
				}
			}
			//copy ok?
			if(fOption == VELRETORDialogResult.Yes)
			{
				
				// The existing destination must also fit the allowed attributes, otherwise it is
				// left unchanged.
				if(fDestination.Exists &&
					(fDestination.Attributes & fAttrib) != fDestination.Attributes )
				{
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage,src + "\r\n" + ResourceMain.CopyDontChange + " " + ResourceMain.CopyNoAuthorization,ResourceMain.Warning);
					}
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.Invoke(fCf.StepItMAX);
					}
					return;
				}
				if(!fBreak)
				{
					fCf.Invoke(fCf.SetFile,aNumberOfSteps);
				}
				BinaryReader fReader = null;
				BinaryWriter fWriter = null;
				bool bOk = false;
				bool bDestCreated = false;
				bReady = false;
				try
				{
					// see if we CAN open the source file
					fReader = new BinaryReader(File.OpenRead(src));
					// bOk marks that the source opened, so a later FileNotFoundException is
					// reported against dest instead of src.
					fReader.BaseStream.Position = 0;
					bOk = true;
					// and try to create a new one
					
					fWriter = new BinaryWriter(System.IO.File.Open(dest, FileMode.Create, FileAccess.Write, FileShare.Read));
					// Only set once the destination has been created, so a break deletes only a
					// file this call truncated or wrote.
					bDestCreated = true;
					// do the copy operation
					int read = oneStep;
					long toRead = oneStep;
					long totalRead = 0;
					// The loop stops on a user break or once read returns 0, when all of
					// fSource.Length has been read.
					while((read != 0) && !fBreak)
					{
						// is this the last copy procedure?	
						if(toRead > (fSource.Length - totalRead))
						{
							toRead = (fSource.Length -totalRead);
						}
						//not the last procedure
						if(toRead > 0)
						{
							// toRead is at most oneStep, so the cast to Int32 cannot overflow.
							read = fReader.Read(buffer, 0, (Int32)toRead);
							totalRead += read;

							fWriter.Write(buffer,0,read);
							if(!fBreak && !fCf.DisposedForm)
							{
								fCf.Invoke(fCf.StepIt);
							}
						}
						else
						{
							read = 0;
						}
					}
					if(!fBreak && !fCf.DisposedForm)
					{
						//if we are in the last pack, then we want to display the progressbar one last time
						fCf.Invoke(fCf.StepItMAX);
					}
					bReady = true;
				}
				catch(UnauthorizedAccessException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionUnauthorizedAccess,ResourceMain.Warning);
					}
				}
				catch(ArgumentNullException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionArgumentNull,ResourceMain.Warning);
					}
				}
				catch(ArgumentException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionArgument,ResourceMain.Warning);
					}
				}
				catch(PathTooLongException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionPathTooLong,ResourceMain.Warning);
					}
				}
				catch(DirectoryNotFoundException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionDirectoryNotFound,ResourceMain.Warning);
					}
				}
				catch(FileNotFoundException)
				{
					string fNotFound = src;
					if(bOk)
					{
						fNotFound = dest;
					}
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, "'" + fNotFound + "'\r\n" + ResourceMain.ExceptionFileNotFound,ResourceMain.Warning);
					}
				}
				catch(IOException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionIO,ResourceMain.Warning);
					}
				}
				catch(NotSupportedException)
				{
					if(!fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionNotSupported,ResourceMain.Warning);
					}
				}
				finally
				{
					try{if(fReader != null){fReader.Close();}}
					catch(Exception cErrorReader)
					{
						string theMessage = cErrorReader.Message;
						if(cErrorReader.InnerException != null)
						{
							theMessage += " - " + cErrorReader.InnerException.Message;
						}
						if(fCf != null && !fCf.DisposedForm)
						{
							fCf.Invoke(fCf.SetMessage, theMessage,ResourceMain.Warning);
						}
					}

					try{if(fWriter != null){fWriter.Close();}}
					catch(Exception cErrorWriter)
					{
						string theMessage = cErrorWriter.Message;
						if(cErrorWriter.InnerException != null)
						{
							theMessage += " - " + cErrorWriter.InnerException.Message;
						}
						if(fCf != null && !fCf.DisposedForm)
						{
							fCf.Invoke(fCf.SetMessage, theMessage,ResourceMain.Warning);
						}
					}

					//here we want to check if the file size is correct
					fDestination = new FileInfo(dest);
					FileInfo fInpSource = new FileInfo(src);

					if(fInpSource.Exists && fDestination.Exists)
					{
						try
						{
							// The handle is opened with share mode 0, so this fails if another
							// process holds the destination open.
							IntPtr hFile = WinCEAPI.CreateFile(
								fDestination.FullName, 
								WinCEAPI.GENERIC_READ | WinCEAPI.GENERIC_WRITE, 
								0, 
								0, 
								WinCEAPI.OPEN_EXISTING, 
								0, 
								0);
														
							long FileTime = fInpSource.CreationTime.ToFileTime();
							long ftLastAccess = fInpSource.LastAccessTime.ToFileTime();
							long ftModified = fInpSource.LastWriteTime.ToFileTime();
							WinCEAPI.SetFileTime(hFile, ref FileTime, ref ftLastAccess, ref ftModified);
							WinCEAPI.CloseHandle(hFile);	
                            // Attributes are set after the times, because a ReadOnly copy could
                            // block the handle used for SetFileTime.
                            fDestination.Attributes = fInpSource.Attributes;
                        }
						catch(Exception fError)
						{
							string theMessage = fError.Message;
							if(fError.InnerException != null)
							{
								theMessage += " - " + fError.InnerException.Message;
							}
							if(!fCf.DisposedForm)
							{
								fCf.Invoke(fCf.SetMessage, theMessage, ResourceMain.Warning); 
							}
						}
					}

					// do HMI update when sucessful
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.CopiedSomething = true;
						fCf.Invoke(fCf.SetEventModified, dest, bDestinationExisted, true);
						if(bReady)
						{
							fCf.Invoke(fCf.SetLogModified, bReWrite, src, dest);
							// A move deletes the source only after a completed copy and never
							// while access protection is active.
							if(bMove && !AlnoTo.Common.State.NCAccessProtect[0])
							{
								fInpSource = new FileInfo(src);
								if(fInpSource.Exists &&
									(fInpSource.Attributes & fAttrib) == fInpSource.Attributes)
								{
									try
									{
										if((fInpSource.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
										{
											// ReadOnly is cleared first because Delete fails on a
											// read-only file; XOR is safe here since the bit is
											// known to be set.
											fInpSource.Attributes = fInpSource.Attributes ^ (FileAttributes.ReadOnly);
										}
										fInpSource.Delete();
									}
									catch(Exception fError)
									{
										string theMessage = fError.Message;
										if(fError.InnerException != null)
										{
											theMessage += " - " + fError.InnerException.Message;
										}
										if(!fCf.DisposedForm)
										{
											fCf.Invoke(fCf.SetMessage, theMessage, ResourceMain.Warning); 
										}
									}
								}
							}
						}
					}
				}
				// clean up after break event
				if(fBreak && bDestCreated)
				{
					// delete the damaged file after break
					fDestination = new FileInfo(dest);
					if(fDestination.Exists && (fDestination.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						fDestination.Attributes = fDestination.Attributes & ~FileAttributes.ReadOnly;
					}
					fDestination.Delete();
				}
				
			}
			else
			{
				if(!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.StepItMAX);
				}
			}
			// The progress bar is reset for every file, including skipped ones.
			if(!fBreak && !fCf.DisposedForm)
			{
				fCf.Invoke(fCf.ResetProgressBar);
			}
		}
		#endregion
		#region CopyRecOneSub
		private void CopyRecursive(string src,string dest)
		{
			DirectoryInfo rootInfo = new DirectoryInfo(src);
			if( rootInfo.Exists )
			{
				// Both paths get a trailing backslash so the prefix test below does not match
				// siblings such as "ab\" against "a\".
				if (dest.Length>0)
				{
					if (dest.LastIndexOf("\\")!=(dest.Length-1))
					{
						dest=dest+"\\";
					}
				}

				if (src.Length>0)
				{
					if (src.LastIndexOf("\\")!=(src.Length-1))
					{
						src=src+"\\";
					}
				}
					
				// make sure we are not copying onto ourselves
				if(dest.IndexOf(src, 0)== 0)
				{
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyNOSelf,ResourceMain.Warning);
					}
					fCf.BreakProcess = true;
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.Invoke(fCf.theCloseDelegate);
					}
					fBreak = true;
					return;
				}

				try
				{
					//create destination dir first. otherwise, all sub dirs and files can not be copied. 
					 Directory.CreateDirectory(dest);
				}
				catch(Exception e)
				{
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, dest + "\r\n" + e.Message,ResourceMain.Warning);
					}
				}

				//Let the Proj Tree View show what we are doing
				if(!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.SetEventModified,dest,false,false);  
				}
				
				if(!fBreak && !fCf.CopiedSomething)
				{
					fCf.CopiedSomething = true;

				}

				// Attributes are copied after the directory is created; a ReadOnly source
				// directory therefore becomes a ReadOnly destination.
				DirectoryInfo destInfo = new DirectoryInfo(dest);
				if(destInfo != null && destInfo.Exists)
				{
					destInfo.Attributes = rootInfo.Attributes;
				}

				//lets do the real work for one directory (srcDir)
				try
				{
					// Each entry, file or folder, goes through CopyRecursive, which falls back to
					// CopyOneFile when the path is not a directory.
					foreach (FileSystemInfo fsi in rootInfo.GetFileSystemInfos())
					{
						CopyRecursive(fsi.FullName, dest + fsi.Name); 
						if(fBreak)
						{
							return;
						}
					}
				}
				catch(Exception e)
				{
					if(!fBreak && !fCf.DisposedForm)
					{
						fCf.Invoke(fCf.SetMessage, (rootInfo.FullName + "\r\n" + e.Message),ResourceMain.Warning);
					}
				}	
			}
			else
			{
				CopyOneFile(src,dest);
			}


		}
		#endregion
		#region DoWork
        //the real thread function
		public void DoWork()
		{
			
			try
			{
				//count all files for the copy process to show the user what is going on
				int sumOfAllFiles = 0;
				if(bOnlyOne)
				{
					//is this a copy dir operation?
					if(new DirectoryInfo(sSrc).Exists)
					{
						sumOfAllFiles += SumFileSize(sSrc);
					}
					else
					{
						sumOfAllFiles++;
					}
					
				}
				else
				{
					for(int i = 0; i < dirArray.Length;i++)
					{
						if(dirArray[i] != null)
						{
							if(new DirectoryInfo(sSrc + dirArray[i]).Exists)
							{
								sumOfAllFiles += SumFileSize(sSrc + dirArray[i]);
							}
							else
							{
								sumOfAllFiles++;
							}
						}
					}	
				}
				if(!fBreak)
				{
                    //show a dialog with max files to copy in copy progress dialog
					fCf.BeginInvoke(fCf.SetMaxFile,sumOfAllFiles);
				}

				if(bOnlyOne)
				{ 
					CopyRecursive(sSrc,sDest);
				}
				else//do the recursive copy function for a whole subtree
				{
                    for (int i = 0; i < dirArray.Length; i++)
					{
						if(dirArray[i] != null)
						{
							// Entries in dirArray are relative paths and are appended straight to
							// sSrc and sDest, so those must end with a separator.
							CopyRecursive(sSrc + dirArray[i],sDest + dirArray[i]);
						}
						if(fBreak)
						{
							break;
						}
				    }
				}



				//when copy is ready we close the dialog
				if(!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.theCloseDelegate);
				}
				// Clearing the form reference marks the worker as finished; the catch block checks
				// for null before touching it.
				fCf = null;
			}
			catch(Exception copyRecError)
			{
				// if the copy process was broken by the user
				if(copyRecError.GetType() != typeof(ThreadAbortException))
				{
					string theMessage = "Copy: " + copyRecError.Message;
					if(copyRecError.InnerException != null)
					{
						theMessage += " - " + copyRecError.InnerException.Message;
					}
					if(!fBreak && fCf != null)
					{
                        fCf.Invoke(fCf.SetLogModified, false, "error" ,theMessage);
					}
				}
				// again....if break is true the informational message box should not be displayed
				if(!fBreak && fCf != null && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.theCloseDelegate);
				}
				fCf = null;
			}
		}
		#endregion
	}
}
