/*
 * Runs find, replace and block renumbering over the text of an EditorWnd, reading and changing it
 * only through fEditor.Invoke calls. The caller passes the search and replacement text to the
 * constructor, sets the option properties and SetSelectPos, then calls DoWork; WorkRun is true
 * while DoWork runs, and setting WorkBreak stops the loops at their next check. DoWork either
 * renumbers the lines in range or loops SearchReplace, which finds text with SearchNextPrev and
 * replaces the selection. The outcome is reported through the editor's SetMessage and SearchReady.
 */
using System;

namespace CalraDor
{
	/// <summary>
	/// Summary description for SearchEditorClass.
	/// </summary>
	public class SearchEditorClass
	{
		EditorWnd   fEditor;
		bool		bAll = false;
		bool		fBreak = false;
		bool		fRun = false;

		bool   		searchPrev=false;
		bool		bNumber = false;
		/// <summary>
		/// The first label number and its increment; with the defaults the lines get 10, 20, 30 and
		/// so on.
		/// </summary>
		int			iStart = 10;
		int			iStep = 10;
		/// <summary>
		/// Set by SetSelectPos; a zero-length selection makes Renumbering work over the whole text
		/// up to fullLength.
		/// </summary>
		int			selStart = 0;
		int			selLength = 0;
		int			fullLength = 0;

		public bool SearchAll
		{
			set{ bAll = value; }
		}

		public bool SearchPrev
		{
			set{ searchPrev = value; }
		}

		public bool NumberSearch
		{
			set{ bNumber = value; }
		}

		public int NumberStart
		{
			set{ iStart = value; }
		}

		public int NumberStep
		{
			set{ iStep = value; }
		}

		public void SetSelectPos(int start, int length, int full)
		{
			selStart = start;
			selLength = length;
			fullLength = full;
		}
		private string searchText = "";
		private string searchTextRep = "";

		public SearchEditorClass(EditorWnd editor, string strText, string strText2)
		{
			fEditor = editor;
			searchText = strText;
			searchTextRep = strText2;
		}

		public bool WorkBreak
		{
			set{ fBreak = value; }
		}

		public bool WorkRun
		{
			get{ return fRun; }
		}

		public void DoWork()
		{
			fRun = true;
			if(bNumber)
			{
				Renumbering();
			}
			else
			{
				int		iReplace = 0;

				// A literally typed two-character "\\r" or "\\n" becomes the real control
				// character, and a replacement "\\r\\n" in any letter case becomes CRLF.
				if(searchText.Length == 2 && searchText == "\\r")
					searchText = searchText.Replace("\\r","\r");
				if(searchText.Length == 2 && searchText == "\\n")
					searchText = searchText.Replace("\\n","\n");
				if(searchTextRep.Length == 4 && searchTextRep.ToLower() == "\\r\\n")
					searchTextRep = "\r\n";

				// Single mode replaces at most one occurrence and reports when nothing was found.
				if(!bAll)
				{
					if(!SearchReplace(searchText, searchTextRep, ref iReplace))
						fEditor.Invoke(fEditor.SetMessage, ResourceMain.EditorTextNotFound);
				}
				else
				{
					// Replace-all repeats until SearchReplace returns false or a break is seen;
					// iReplace counts every replacement made.
					while(SearchReplace(searchText, searchTextRep, ref iReplace))
					{
						if(fBreak)
						{
							fEditor.Invoke(fEditor.SetMessage, ResourceMain.EditorChangeBreak);
							break;
						}
					}
					if(!fBreak)
						fEditor.Invoke(fEditor.SetMessage, string.Format(ResourceMain.EditorChangeHappened, iReplace));
				}
			}
			// SearchReady is signalled only when the work was not interrupted.
			if(!fBreak)
				fEditor.Invoke(fEditor.SearchReady);
			fRun = false;
		}

		// --------------------------------------
		// Перенумерация кадров программы
		// --------------------------------------
		private void Renumbering()
		{
			// The label letter is the first character of the search text ('N' if it is empty), and
			// the replacement text is appended after each new number.
			char _ch = 'N';
			if (searchText.Length > 0) _ch = searchText[0];

			int _i = 0;
			int _iPos = 0;
			string strRep = "";
			int iSelectStart = selStart;
			int start = iSelectStart;
			int end = start + selLength;
			if (start == end) {
				start = 0;
				end = fullLength;
			}
			
			int res = 0;
			
			// start is moved to just past a newline before it, so numbering begins at a line
			// start.
			int newlinePos = (int)fEditor.Invoke(fEditor.GetLastIndexOf, "\n", start);
			if(newlinePos != -1)
			{
				start = newlinePos + 1;
			}
			else
			{
				start = 0;
				newlinePos = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, "\n", start);
				if(newlinePos != -1)
					start = newlinePos + 1;
			}
			// end is cut back to the last newline in the text.
			newlinePos = (int)fEditor.Invoke(fEditor.GetLastIndexOf, "\n", fullLength);
			if(newlinePos != -1 && end > newlinePos)
				end = newlinePos;

			if(start > end)
				return;
			
			do
			{
				if (fBreak || fEditor.DisposedForm) break;

				// An existing label, the letter followed by at least one digit, is deleted first
				// and end shrinks by its length; for example "N120" removes four characters.
				res = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, _ch.ToString(), start);

				if (res != -1)
				{
					_iPos = res;
					char _cur = ' ';
					do
					{
						res++;
						if (res >= end) break;

						_cur = (char)fEditor.Invoke(fEditor.GetChar, res);
					} while (_cur >= '0' && _cur <= '9');
					if (fBreak) break;

					if ((res - _iPos) > 1)
					{
						fEditor.Invoke(fEditor.SetSelectProp, _iPos, (res - _iPos));
						fEditor.Invoke(fEditor.SetSelectedText, "");
						end -= (res - _iPos);
						if (start < iSelectStart)
							iSelectStart -= (res - _iPos);
					}
				}

				// For the third line (_i = 2) with the defaults this gives "N30" plus the suffix.
				strRep = _ch.ToString() + (iStart + _i * iStep) + searchTextRep;

				if (fBreak || fEditor.DisposedForm) break;

				fEditor.Invoke(fEditor.SetSelectProp, start, 0);
				
				// The insertion point stays at the line start unless the line opens with optional
				// spaces, then "/" and any digits. In that case the label goes after them; for
				// example, with "/1 G0" it goes after "/1".
				char _cur2 = ' ';
				res = start;
				bool info = true;
				bool bSlash = false;
				do
				{
					_cur2 = (char)fEditor.Invoke(fEditor.GetChar, res);

					if (bSlash)
					{
						if (_cur2 < '0' || _cur2 > '9')
						{
							info = false;
							if (start != res)
								fEditor.Invoke(fEditor.SetSelectProp, res, 0);
							start = res;
						}
					}
					else
					{
						bSlash = (_cur2 == '/');
						if (_cur2 != ' ' && _cur2 != '/')
						{
							info = false;
						}
					}
					res++;
				} while (info);

				fEditor.Invoke(fEditor.SetSelectedText, strRep);

				// end grows by the inserted length so the range bound follows the shifted text.
				end += strRep.Length;
				if (start < iSelectStart)
					iSelectStart += strRep.Length;
				// The loop moves to the next line start and stops when no newline remains or it
				// lies past end.
				newlinePos = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, "\n", start);
				if(newlinePos != -1)
					start = newlinePos + 1;

				_i++;
			} while (newlinePos != -1 && newlinePos < end);
		}

		// --------------------------------------
		// Поиск следующей строки для замены
		// --------------------------------------
		private bool SearchReplace(string text, string newtext, ref int repNumber)
		{
			// If the selection is not already the search text, the next match is found first.
			// After a replacement, the result of searching for the following match decides whether
			// replace-all continues.
			bool		_res = true;

			if((string)fEditor.Invoke(fEditor.GetSelectedText) != text)
				_res = SearchNextPrev(text, searchPrev);
			if(fBreak || fEditor.DisposedForm) return false;

			if (_res)
			{
				if ((string)fEditor.Invoke(fEditor.GetSelectedText) != text) return false;

				fEditor.Invoke(fEditor.SetSelectedText, newtext);
				repNumber++;
				return SearchNextPrev(text, searchPrev);
			}
			else
				return false;
		}

		// --------------------------------------
		// Поиск следующего блока
		// --------------------------------------
		private bool SearchNextPrev(string text, bool directionBack)
		{
			// The chosen direction is stored in searchPrev for later calls.
			if (fBreak || fEditor.DisposedForm) return false;

			searchPrev = directionBack;
			int _i = 0;

			if (directionBack)
			{
				_i = (int)fEditor.Invoke(fEditor.GetLastIndexOf, text, -10);
			}
			else
			{
				_i = (int)fEditor.Invoke(fEditor.GetIndexOfPrev, text, -1);
			}

			// On a hit the match is selected, which SearchReplace then compares with the search
			// text.
			if (_i != -1)
			{
				if (!fEditor.DisposedForm)
					fEditor.Invoke(fEditor.SetSelectProp, _i, text.Length);
				return true;
			}
			else return false;		
		}

	}
}
