/*
 * A dialog that edits one numbered message: a priority from 0 to 9, a variable format chosen in
 * comboBox1, and, for each language listed in plcMessageView1.comboBox1, a text before and a text
 * after the variable. LanguageList holds the working copy of these values, keyed by language name.
 * Load fills it from plcMessageView1.GetAllLanguageText, and SetAllLanguageText writes it back.
 * Only as many rows as fit in velretorPanel1 are built. The scroll bar value picks which languages
 * those rows show, and edits in the row boxes flow back into LanguageList through
 * ApplyMessageChange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaldeRex
{
	public class PlcMessageWriter : TelmeDor.VELRETORForm
	{
		/// <summary>
		/// One language's copy of the message. Priority and Variable are written to every entry at
		/// once by the numericUpDown1 and comboBox1 handlers, and the preview joins TextI, the
		/// formatted variable and TextII in that order.
		/// </summary>
		public struct AllTextListStruct
		{
			public string Language;
			public int Priority;
			public string TextI;
			public string Variable;
			public string TextII;
		}

		/// <summary>
		/// One visible row: a language label, a box for the text before the variable, a label
		/// showing the variable, and a box for the text after it.
		/// </summary>
		private struct RowStruct
		{
			public TelmeDor.VELRETORLabel RowLabel;
			public TelmeDor.NumericTextBox RowTb;
			public TelmeDor.VELRETORLabel VarLabel;
			public TelmeDor.NumericTextBox RowTb2;
		}

		private PlcMessageView plcMessageView1;

		/// <summary>
		/// Number of rows currently built; kept equal to RowList.Count by the ControlNumber setter.
		/// </summary>
		private int LastControlNumber;

		/// <summary>
		/// Width of the scroll bar in pixels; OnResize also uses it to centre the panel
		/// horizontally.
		/// </summary>
		private readonly int scrollsize = 18;

		public SortedList<string, AllTextListStruct> LanguageList = new SortedList<string, AllTextListStruct>();

		private List<RowStruct> RowList = new List<RowStruct>();

		private int plcMessageNumber = -1;

		/// <summary>
		/// Size at the last layout; OnResize compares against it and skips the fixed-control layout
		/// when nothing changed.
		/// </summary>
		private Size WindowSize = new Size(1, 1);

		/// <summary>
		/// Panel size at the last row layout; Load resets it to 1x1 so the next OnResize always
		/// rebuilds the rows.
		/// </summary>
		private Size PanelSize = new Size(1, 1);

		private IContainer components;

		private TelmeDor.VELRETORLabel LNumber;

		private TelmeDor.VELRETORLabel LPriority;

		private TelmeDor.VELRETORLabel LVariable;

		private TelmeDor.VELRETORButton OkButton1;

		private TelmeDor.VELRETORButton CancelButton2;

		private TelmeDor.VELRETORPanel velretorPanel1;

		private TelmeDor.VELRETORLabel MsgFullLabel;

		private VScrollBar vScrollBar1;

		public NumericUpDown numericUpDown1;

		public ComboBox comboBox1;

		public TelmeDor.VELRETORLabel MsgNrLabel;

		private TelmeDor.VELRETORLabel LTexts;

		/// <summary>
		/// Grows or shrinks RowList to the requested row count, capped at the number of languages.
		/// For example, 5 languages and room for 7 rows give 5 rows. Shrinking removes rows from
		/// the end.
		/// </summary>
		private int ControlNumber
		{
			set
			{
				if (value > LanguageList.Count)
				{
					value = LanguageList.Count;
				}
				if (value > LastControlNumber)
				{
					for (int i = LastControlNumber; i < value; i++)
					{
						RowStruct rowStruct = default(RowStruct);
						rowStruct.RowLabel = new TelmeDor.VELRETORLabel();
						rowStruct.RowTb = new TelmeDor.NumericTextBox();
						rowStruct.RowTb.AllEnabled = true;
						rowStruct.RowLabel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
						rowStruct.RowTb.BorderStyle = BorderStyle.FixedSingle;
						// Both boxes share these handlers. The handlers tell the language and the
						// part apart by the box Name, which vScrollBar1_ValueChanged sets to
						// "<language>_1" or "<language>_2".
						rowStruct.RowTb.GotFocus += RowTb_GotFocus;
						rowStruct.RowTb.TextChanged += RowTb_TextChanged;
						velretorPanel1.Controls.Add(rowStruct.RowLabel);
						velretorPanel1.Controls.Add(rowStruct.RowTb);
						rowStruct.VarLabel = new TelmeDor.VELRETORLabel();
						rowStruct.RowTb2 = new TelmeDor.NumericTextBox();
						rowStruct.RowTb2.AllEnabled = true;
						rowStruct.VarLabel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
						rowStruct.RowTb2.BorderStyle = BorderStyle.FixedSingle;
						rowStruct.RowTb2.GotFocus += RowTb_GotFocus;
						rowStruct.RowTb2.TextChanged += RowTb_TextChanged;
						velretorPanel1.AutoScroll = false;
						velretorPanel1.Controls.Add(rowStruct.VarLabel);
						velretorPanel1.Controls.Add(rowStruct.RowTb2);
						RowList.Add(rowStruct);
					}
					LastControlNumber = value;
				}
				if (value < LastControlNumber)
				{
					// Walks backwards from the last row so the indices of the rows still to be
					// removed stay valid while removing.
					for (int row = LastControlNumber - 1; row >= value; row--)
					{
						velretorPanel1.Controls.Remove(RowList[row].RowLabel);
						velretorPanel1.Controls.Remove(RowList[row].RowTb);
						RowList[row].RowLabel.Dispose();
						RowList[row].RowTb.Dispose();
						velretorPanel1.Controls.Remove(RowList[row].VarLabel);
						velretorPanel1.Controls.Remove(RowList[row].RowTb2);
						RowList[row].VarLabel.Dispose();
						RowList[row].RowTb2.Dispose();
						RowList.Remove(RowList[row]);
					}
					LastControlNumber = value;
				}
			}
		}

		/// <summary>
		/// Seeds LanguageList with an empty entry for each language in the view so that later
		/// lookups by name find a key. SortedList.Add throws if two languages have the same name.
		/// comboBox1 shows ComboBoxText, while the handlers store the VariableText entry at the
		/// same index.
		/// </summary>
		public PlcMessageWriter(PlcMessageView plcMessageView, int physicalindex)
		{
			InitializeComponent();
			base.CloseReally = true;
			plcMessageView1 = plcMessageView;
			plcMessageNumber = physicalindex;
			LVariable.Text = MSG_Language.MSG_Var;
			LTexts.Text = MSG_Language.MSG_MTexts;
			LTexts.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
			LNumber.Text = MSG_Language.MSG_MNumber;
			LPriority.Text = MSG_Language.MSG_Group;
			for (int i = 0; i < PlcMessageView.ComboBoxText.Length; i++)
			{
				comboBox1.Items.Add(PlcMessageView.ComboBoxText[i]);
			}
			for (int j = 0; j < plcMessageView1.comboBox1.Items.Count; j++)
			{
				AllTextListStruct allTextListStruct = default(AllTextListStruct);
				allTextListStruct.Language = plcMessageView1.comboBox1.Items[j].ToString();
				allTextListStruct.TextI = "";
				allTextListStruct.TextII = "";
				LanguageList.Add(allTextListStruct.Language, allTextListStruct);
			}
		}

		/// <summary>
		/// Also disposes the view passed to the constructor, so that view can't be used after this
		/// form is disposed.
		/// </summary>
		protected override void DisposeAll()
		{
			if (plcMessageView1 != null)
			{
				plcMessageView1.Dispose();
			}
			plcMessageView1 = null;
			if (LanguageList != null)
			{
				LanguageList.Clear();
			}
			if (RowList != null)
			{
				RowList.Clear();
			}
			base.DisposeAll();
		}

		private void PlcMessageWriteer_Load(object sender, EventArgs e)
		{
			// Setting SelectedIndex fires comboBox1_SelectedIndexChanged, which sets Variable on
			// every entry. The texts loaded below overwrite those entries afterwards.
			comboBox1.SelectedIndex = 0;
			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox1.BackColor = TelmeDor.VELRETORColors.EditBackColor;
			numericUpDown1.BackColor = TelmeDor.VELRETORColors.EditBackColor;
			numericUpDown1.Minimum = 0m;
			numericUpDown1.Maximum = 9m;
			PanelSize = new Size(1, 1);
			// Lays out the form and builds the rows before the texts are loaded; the scroll bar
			// call at the end fills them in.
			OnResize(new EventArgs());
			MsgNrLabel.Text = plcMessageNumber.ToString();
			PlcMessageView.MessagesStruct allLanguageText = plcMessageView1.GetAllLanguageText(plcMessageNumber);
			// Fires numericUpDown1_ValueChanged. NumericUpDown throws if the stored priority lies
			// outside the 0 to 9 range set just above.
			numericUpDown1.Value = allLanguageText.Prior;
			try
			{
				// Selects the format that matches the stored Variable. If none matches, the
				// selection stays at index 0. If the matching index is not a valid comboBox1 item,
				// the catch falls back to 0.
				for (int i = 0; i < PlcMessageView.VariableText.Length; i++)
				{
					if (allLanguageText.Variable == PlcMessageView.VariableText[i])
					{
						comboBox1.SelectedIndex = i;
						break;
					}
				}
			}
			catch
			{
				comboBox1.SelectedIndex = 0;
			}
			for (int j = 0; j < plcMessageView1.comboBox1.Items.Count; j++)
			{
				string language = plcMessageView1.comboBox1.Items[j].ToString();
				AllTextListStruct allTextListStruct = default(AllTextListStruct);
				allTextListStruct.Language = language;
				allTextListStruct.Priority = allLanguageText.Prior;
				allTextListStruct.Variable = allLanguageText.Variable;
				// MsgI and MsgII are indexed by the language's position in the view's list, so
				// both arrays must be at least that long.
				allTextListStruct.TextI = allLanguageText.MsgI[j];
				allTextListStruct.TextII = allLanguageText.MsgII[j];
				LanguageList[language] = allTextListStruct;
			}
			vScrollBar1_ValueChanged(vScrollBar1, new EventArgs());
		}

		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			if (e.Y > velretorPanel1.Top && vScrollBar1 != null)
			{
				// A standard wheel notch of 120 becomes -3, so turning away from the user scrolls
				// up three languages and turning toward the user scrolls down three.
				Delta /= -40;
				int newValue = vScrollBar1.Value + Delta;
				// The upper bound is the highest value the user can reach with the bar itself,
				// Maximum - LargeChange + 1. For example, with Value 1 and Delta -3, newValue is
				// -2, so the value is clamped to Minimum.
				if (newValue >= vScrollBar1.Minimum && newValue < vScrollBar1.Maximum - vScrollBar1.LargeChange + 1)
				{
					vScrollBar1.Value += Delta;
				}
				else
				{
					vScrollBar1.Value = ((newValue < 0) ? vScrollBar1.Minimum : (vScrollBar1.Maximum - vScrollBar1.LargeChange + 1));
				}
			}
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		/// <summary>
		/// Works in two stages. When the window size changes, it lays out the fixed controls, with
		/// a minimum size of 380x200. When the panel size changes, it rebuilds and positions the
		/// rows. The LNumber check skips calls made before InitializeComponent has created the
		/// controls.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (LNumber != null && (WindowSize.Width != base.Width || WindowSize.Height != base.Height))
			{
				if (base.Width < 380)
				{
					base.Width = 380;
				}
				if (base.Height < 200)
				{
					base.Height = 200;
				}
				base.SuspendLayout();
				// Splits the width left over by the three 100-pixel columns into four equal gaps;
				// a client width of 398 gives (398-300)/4 = 24.
				int gap = (base.ClientRectangle.Width - 300) / 4;
				numericUpDown1.Height = comboBox1.Height;
				// Offset that centres the up-down box vertically against the label height, never
				// negative.
				int centreOffset = (LNumber.Height - numericUpDown1.Height) / 2;
				if (centreOffset < 0)
				{
					centreOffset = 0;
				}
				LNumber.Location = new Point(gap, 4);
				LPriority.Location = new Point(LNumber.Location.X + LNumber.Width + gap, LNumber.Location.Y);
				LVariable.Location = new Point(LPriority.Location.X + LPriority.Width + gap, LPriority.Location.Y);
				MsgNrLabel.Location = new Point(LNumber.Location.X, LNumber.Location.Y + LNumber.Height + 2);
				numericUpDown1.Location = new Point(MsgNrLabel.Location.X + MsgNrLabel.Width + gap, MsgNrLabel.Location.Y + centreOffset);
				comboBox1.Location = new Point(numericUpDown1.Location.X + numericUpDown1.Width + gap, numericUpDown1.Location.Y);
				LTexts.Bounds = new Rectangle(10, MsgNrLabel.Top + MsgNrLabel.Height + 2, base.ClientRectangle.Width - 35, MsgNrLabel.Height);
				// Same idea for the two buttons: a width of 398 with 100-pixel buttons gives
				// (398-200)/3 = 66.
				gap = (base.ClientRectangle.Width - 2 * OkButton1.Width) / 3;
				OkButton1.Location = new Point(gap, base.ClientRectangle.Height - 10 - OkButton1.Height);
				CancelButton2.Location = new Point(OkButton1.Location.X + OkButton1.Width + gap, OkButton1.Location.Y);
				int top = LTexts.Top + LTexts.Height + 2;
				MsgFullLabel.Bounds = new Rectangle(2, top, base.ClientRectangle.Width - 4, MsgNrLabel.Height - 2);
				velretorPanel1.Bounds = new Rectangle((30 - scrollsize) / 2, LTexts.Top + LTexts.Height + 2 + MsgNrLabel.Height, base.ClientRectangle.Width - 30, OkButton1.Location.Y - 10 - LTexts.Top - LTexts.Height - MsgNrLabel.Height);
				vScrollBar1.Bounds = new Rectangle(base.ClientRectangle.Width - scrollsize - 1, velretorPanel1.Location.Y, scrollsize, velretorPanel1.Height);
				base.ResumeLayout();
				WindowSize = base.Size;
			}
			if (LNumber != null && (PanelSize.Width != velretorPanel1.Width || PanelSize.Height != velretorPanel1.Height))
			{
				base.SuspendLayout();
				// Rows that fit, at one comboBox1 height each; a client height of 94 with a row
				// height of 23 gives 4 rows.
				ControlNumber = velretorPanel1.ClientRectangle.Height / comboBox1.Height;
				vScrollBar1.Minimum = 0;
				// With the default LargeChange of 10, the reachable top Value is Maximum - 9 =
				// languages - rows. For example, 12 languages and 4 rows give Maximum 17 and a top
				// value of 8, so the last row shows index 11.
				vScrollBar1.Maximum = LanguageList.Count - LastControlNumber + 9;
				if (vScrollBar1.Value > vScrollBar1.Maximum - vScrollBar1.LargeChange + 1)
				{
					vScrollBar1.Value = vScrollBar1.Maximum - vScrollBar1.LargeChange + 1;
				}
				// The scroll bar is taken off the form while every language fits in the panel.
				if (LastControlNumber >= LanguageList.Count)
				{
					if (base.Controls.Contains(vScrollBar1))
					{
						base.Controls.Remove(vScrollBar1);
					}
				}
				else if (!base.Controls.Contains(vScrollBar1))
				{
					base.Controls.Add(vScrollBar1);
				}
				// Spreads the spare height evenly above, between and below the rows; a height of
				// 120 with 4 rows of 23 gives (120-92)/5 = 5.
				int rowGap = (velretorPanel1.ClientRectangle.Height - LastControlNumber * comboBox1.Height) / (LastControlNumber + 1);
				int labelWidth = 80;
				// The rest of the width after the language label is split evenly between the two
				// text boxes; the 42 pixels leave room for the variable label and the spacing.
				int textWidth = velretorPanel1.ClientRectangle.Width - labelWidth - 42;
				for (int i = 0; i < LastControlNumber; i++)
				{
					RowList[i].RowLabel.Size = new Size(labelWidth, comboBox1.Height);
					RowList[i].RowTb.Size = new Size(textWidth / 2, comboBox1.Height);
					RowList[i].RowTb2.Size = new Size(textWidth / 2, comboBox1.Height);
					RowList[i].VarLabel.Size = new Size(30, comboBox1.Height);
					if (i == 0)
					{
						RowList[i].RowLabel.Location = new Point(4, rowGap);
						RowList[i].RowTb.Location = new Point(RowList[i].RowLabel.Location.X + RowList[i].RowLabel.Width + 2, RowList[i].RowLabel.Location.Y);
						RowList[i].VarLabel.Location = new Point(RowList[i].RowTb.Left + 2 + RowList[i].RowTb.Width, RowList[i].RowLabel.Location.Y);
						RowList[i].RowTb2.Location = new Point(RowList[i].VarLabel.Left + 2 + RowList[i].VarLabel.Width, RowList[i].RowLabel.Location.Y);
					}
					else
					{
						RowList[i].RowLabel.Location = new Point(RowList[i - 1].RowLabel.Location.X, RowList[i - 1].RowLabel.Location.Y + RowList[i - 1].RowLabel.Height + rowGap);
						RowList[i].RowTb.Location = new Point(RowList[i - 1].RowTb.Left, RowList[i].RowLabel.Location.Y);
						RowList[i].VarLabel.Location = new Point(RowList[i - 1].VarLabel.Left, RowList[i].RowLabel.Location.Y);
						RowList[i].RowTb2.Location = new Point(RowList[i - 1].RowTb2.Left, RowList[i].RowLabel.Location.Y);
					}
				}
				base.ResumeLayout();
				vScrollBar1_ValueChanged(vScrollBar1, new EventArgs());
			}
			base.OnResize(e);
		}

		private void OkButton1_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			Close();
		}

		private void CancelButton2_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void vScrollBar1_ValueChanged(object sender, EventArgs e)
		{
			// Row i shows the language at position Value + i in the view's list. The Maximum set
			// in OnResize keeps that index in range. Setting Text fires TextChanged, which
			// rewrites the same values and refreshes the preview.
			for (int i = 0; i < LastControlNumber; i++)
			{
				int index = vScrollBar1.Value + i;
				string language = plcMessageView1.comboBox1.Items[index].ToString();
				RowList[i].RowLabel.Text = LanguageList[language].Language;
				RowList[i].RowTb.Name = LanguageList[language].Language + "_1";
				RowList[i].RowTb.Text = LanguageList[language].TextI;
				RowList[i].RowTb2.Name = LanguageList[language].Language + "_2";
				RowList[i].RowTb2.Text = LanguageList[language].TextII;
				RowList[i].VarLabel.Text = comboBox1.Text;
			}
			Invalidate();
		}

		/// <summary>
		/// Rebuilds the view's record in the view's language order. Priority and Variable are taken
		/// from the first language only, since the handlers keep them equal on every entry.
		/// </summary>
		public void SetAllLanguageText()
		{
			PlcMessageView.MessagesStruct strings = default(PlcMessageView.MessagesStruct);
			int count = plcMessageView1.comboBox1.Items.Count;
			strings.MsgI = new string[count];
			strings.MsgII = new string[count];
			strings.Number = plcMessageNumber;
			strings.Variable = PlcMessageView.VariableText[0];
			strings.Prior = 0;
			for (int i = 0; i < count; i++)
			{
				string language = plcMessageView1.comboBox1.Items[i].ToString();
				if (i == 0)
				{
					strings.Prior = LanguageList[language].Priority;
					try
					{
						strings.Variable = LanguageList[language].Variable;
					}
					catch
					{
						strings.Variable = PlcMessageView.VariableText[0];
					}
				}
				strings.MsgI[i] = LanguageList[language].TextI;
				strings.MsgII[i] = LanguageList[language].TextII;
			}
			plcMessageView1.SetAllLanguageText(plcMessageNumber, strings);
		}

		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			// Struct values in a SortedList can't be changed in place, so each entry is rebuilt
			// and then removed and re-added. The loop assumes LanguageList and the view's list
			// have the same length.
			for (int i = 0; i < LanguageList.Count; i++)
			{
				string language = plcMessageView1.comboBox1.Items[i].ToString();
				AllTextListStruct allTextListStruct = default(AllTextListStruct);
				if (LanguageList.ContainsKey(language))
				{
					allTextListStruct.Language = LanguageList[language].Language;
					allTextListStruct.TextI = LanguageList[language].TextI;
					allTextListStruct.Variable = LanguageList[language].Variable;
					allTextListStruct.TextII = LanguageList[language].TextII;
					LanguageList.Remove(language);
				}
				else
				{
					allTextListStruct.Language = language;
					allTextListStruct.TextI = "";
					allTextListStruct.Variable = PlcMessageView.VariableText[0];
					allTextListStruct.TextII = "";
				}
				allTextListStruct.Priority = (int)((NumericUpDown)sender).Value;
				LanguageList.Add(allTextListStruct.Language, allTextListStruct);
			}
		}

		/// <summary>
		/// Stores the VariableText entry that matches the selected display text on every language,
		/// rebuilding each entry the same way as the priority handler. It refreshes the rows so
		/// each variable label shows the new choice.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < LanguageList.Count; i++)
			{
				string language = plcMessageView1.comboBox1.Items[i].ToString();
				AllTextListStruct allTextListStruct = default(AllTextListStruct);
				if (LanguageList.ContainsKey(language))
				{
					allTextListStruct.Language = LanguageList[language].Language;
					allTextListStruct.Priority = LanguageList[language].Priority;
					allTextListStruct.TextI = LanguageList[language].TextI;
					allTextListStruct.TextII = LanguageList[language].TextII;
					LanguageList.Remove(language);
				}
				else
				{
					allTextListStruct.Language = language;
					allTextListStruct.Priority = 0;
					allTextListStruct.TextI = "";
					allTextListStruct.TextII = "";
				}
				try
				{
					if (((ComboBox)sender).SelectedIndex != -1)
					{
						allTextListStruct.Variable = PlcMessageView.VariableText[((ComboBox)sender).SelectedIndex];
					}
				}
				catch
				{
					allTextListStruct.Variable = PlcMessageView.VariableText[0];
				}
				LanguageList.Add(allTextListStruct.Language, allTextListStruct);
				// The sender is null here, which vScrollBar1_ValueChanged never reads.
				vScrollBar1_ValueChanged(null, null);
			}
		}

		/// <summary>
		/// Names[0] is the language and Names[1] is "1" or "2" for the part being edited. With
		/// addMess false, only the preview label changes; with true, the entry is replaced with the
		/// new text.
		/// </summary>
		private void ApplyMessageChange(string[] Names, string senderText, bool addMess)
		{
			AllTextListStruct allTextListStruct = default(AllTextListStruct);
			if (LanguageList.ContainsKey(Names[0]))
			{
				allTextListStruct.Language = LanguageList[Names[0]].Language;
				allTextListStruct.Priority = LanguageList[Names[0]].Priority;
				allTextListStruct.TextI = LanguageList[Names[0]].TextI;
				allTextListStruct.Variable = LanguageList[Names[0]].Variable;
				allTextListStruct.TextII = LanguageList[Names[0]].TextII;
				if (addMess)
				{
					LanguageList.Remove(Names[0]);
				}
			}
			else
			{
				allTextListStruct.Language = Names[0];
				allTextListStruct.Priority = 0;
				allTextListStruct.TextI = "";
				allTextListStruct.Variable = "";
				allTextListStruct.TextII = "";
			}
			if (Names[1] == "1")
			{
				allTextListStruct.TextI = senderText;
			}
			if (Names[1] == "2")
			{
				allTextListStruct.TextII = senderText;
			}
			string arg = "";
			string text = "";
			try
			{
				// For the preview, strips '*' and '#' from the variable and uses the rest as a
				// format string on a sample number. A format such as "{0:F2}" gives "123.46", and
				// commas become dots. A bad format is swallowed and leaves arg empty.
				text = allTextListStruct.Variable.Replace("*", "");
				text = text.Replace("#", "");
				if (text != "{}")
				{
					arg = string.Format(text, 123.456789).Replace(",", ".");
				}
			}
			catch
			{
			}
			// The message number is padded to three digits, so 7 becomes "Msg007:".
			MsgFullLabel.Text = "Msg" + plcMessageNumber.ToString().PadLeft(3, '0') + ":" + allTextListStruct.TextI + arg + allTextListStruct.TextII;
			if (addMess)
			{
				LanguageList.Add(allTextListStruct.Language, allTextListStruct);
			}
		}

		/// <summary>
		/// Focus only refreshes the preview for that box's language.
		/// </summary>
		private void RowTb_GotFocus(object sender, EventArgs e)
		{
			string[] names = ((TextBox)sender).Name.Split('_');
			ApplyMessageChange(names, ((TextBox)sender).Text, false);
		}

		/// <summary>
		/// Typing stores the new text in LanguageList and refreshes the preview.
		/// </summary>
		private void RowTb_TextChanged(object sender, EventArgs e)
		{
			string[] names = ((TextBox)sender).Name.Split('_');
			ApplyMessageChange(names, ((TextBox)sender).Text, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the initial designer layout; OnResize recomputes most positions and sizes on the
		/// first resize.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			LNumber = new TelmeDor.VELRETORLabel();
			numericUpDown1 = new NumericUpDown();
			comboBox1 = new ComboBox();
			MsgNrLabel = new TelmeDor.VELRETORLabel();
			MsgFullLabel = new TelmeDor.VELRETORLabel();
			LPriority = new TelmeDor.VELRETORLabel();
			LVariable = new TelmeDor.VELRETORLabel();
			OkButton1 = new TelmeDor.VELRETORButton();
			CancelButton2 = new TelmeDor.VELRETORButton();
			velretorPanel1 = new TelmeDor.VELRETORPanel(components);
			vScrollBar1 = new VScrollBar();
			LTexts = new TelmeDor.VELRETORLabel();
			base.SuspendLayout();
			LNumber.BorderColor = SystemColors.GrayText;
			LNumber.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			LNumber.Location = new Point(33, 3);
			LNumber.MultiLine = false;
			LNumber.Name = "LNumber";
			LNumber.ScrollEnable = false;
			LNumber.Size = new Size(100, 25);
			LNumber.TabIndex = 0;
			LNumber.Text = "Msg Nr";
			LNumber.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			LNumber.VisibleAllText = true;
			numericUpDown1.Location = new Point(149, 34);
			numericUpDown1.Name = "numericUpDown1";
			numericUpDown1.Size = new Size(100, 24);
			numericUpDown1.TabIndex = 1;
			numericUpDown1.ValueChanged += numericUpDown1_ValueChanged;
			comboBox1.Location = new Point(265, 34);
			comboBox1.Name = "comboBox1";
			comboBox1.Size = new Size(100, 23);
			comboBox1.TabIndex = 2;
			comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
			MsgNrLabel.BorderColor = SystemColors.GrayText;
			MsgNrLabel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Lowered;
			MsgNrLabel.Location = new Point(33, 34);
			MsgNrLabel.MultiLine = false;
			MsgNrLabel.Name = "MsgNrLabel";
			MsgNrLabel.ScrollEnable = false;
			MsgNrLabel.Size = new Size(100, 25);
			MsgNrLabel.TabIndex = 3;
			MsgNrLabel.Text = "velretorLabel2";
			MsgNrLabel.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			MsgNrLabel.VisibleAllText = true;
			MsgFullLabel.BorderColor = SystemColors.GrayText;
			MsgFullLabel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
			MsgFullLabel.Location = new Point(33, 64);
			MsgFullLabel.MultiLine = false;
			MsgFullLabel.Name = "MsgFullLabel";
			MsgFullLabel.ScrollEnable = false;
			MsgFullLabel.Size = new Size(100, 25);
			MsgFullLabel.TabIndex = 3;
			MsgFullLabel.Text = "Example:";
			MsgFullLabel.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			MsgFullLabel.VisibleAllText = true;
			LPriority.BorderColor = SystemColors.GrayText;
			LPriority.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			LPriority.Location = new Point(149, 3);
			LPriority.MultiLine = false;
			LPriority.Name = "LPriority";
			LPriority.ScrollEnable = false;
			LPriority.Size = new Size(100, 25);
			LPriority.TabIndex = 4;
			LPriority.Text = "Priority";
			LPriority.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			LPriority.VisibleAllText = true;
			LVariable.BorderColor = SystemColors.GrayText;
			LVariable.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			LVariable.Location = new Point(265, 3);
			LVariable.MultiLine = false;
			LVariable.Name = "LVariable";
			LVariable.ScrollEnable = false;
			LVariable.Size = new Size(100, 25);
			LVariable.TabIndex = 5;
			LVariable.Text = "Variable";
			LVariable.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			LVariable.VisibleAllText = true;
			OkButton1.BorderColor = SystemColors.GrayText;
			OkButton1.BorderRounded = true;
			OkButton1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Faltet;
			OkButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			OkButton1.CaptureFocus = true;
			OkButton1.EnableBeepByDown = false;
			OkButton1.EnableStay = false;
			OkButton1.GlyphImage = null;
			OkButton1.ImageChangeClick = true;
			OkButton1.ImageChecked = false;
			OkButton1.ImageFromTwoBitmap = false;
			OkButton1.ImageNextText = false;
			OkButton1.ImageZoomFit = false;
			OkButton1.Inactiv = false;
			OkButton1.InactivVisible = false;
			OkButton1.Location = new Point(68, 189);
			OkButton1.Multiline = false;
			OkButton1.Name = "OkButton1";
			OkButton1.SelectedColor = SystemColors.Highlight;
			OkButton1.Size = new Size(100, 28);
			OkButton1.TabIndex = 6;
			OkButton1.Text = "OK";
			OkButton1.VisibleFocus = true;
			OkButton1.Click += OkButton1_Click;
			CancelButton2.BorderColor = SystemColors.GrayText;
			CancelButton2.BorderRounded = true;
			CancelButton2.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Faltet;
			CancelButton2.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			CancelButton2.CaptureFocus = true;
			CancelButton2.EnableBeepByDown = false;
			CancelButton2.EnableStay = false;
			CancelButton2.GlyphImage = null;
			CancelButton2.ImageChangeClick = true;
			CancelButton2.ImageChecked = false;
			CancelButton2.ImageFromTwoBitmap = false;
			CancelButton2.ImageNextText = false;
			CancelButton2.ImageZoomFit = false;
			CancelButton2.Inactiv = false;
			CancelButton2.InactivVisible = false;
			CancelButton2.Location = new Point(230, 189);
			CancelButton2.Multiline = false;
			CancelButton2.Name = "CancelButton2";
			CancelButton2.SelectedColor = SystemColors.Highlight;
			CancelButton2.Size = new Size(100, 28);
			CancelButton2.TabIndex = 7;
			CancelButton2.Text = "Cancel";
			CancelButton2.VisibleFocus = true;
			CancelButton2.Click += CancelButton2_Click;
			velretorPanel1.AutoScroll = true;
			velretorPanel1.BorderColor = SystemColors.GrayText;
			velretorPanel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
			velretorPanel1.Location = new Point(14, 84);
			velretorPanel1.Name = "velretorPanel1";
			velretorPanel1.Size = new Size(351, 96);
			vScrollBar1.Location = new Point(375, 65);
			vScrollBar1.Name = "vScrollBar1";
			vScrollBar1.Size = new Size(18, 114);
			vScrollBar1.TabIndex = 8;
			vScrollBar1.ValueChanged += vScrollBar1_ValueChanged;
			LTexts.BorderColor = SystemColors.GrayText;
			LTexts.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			LTexts.Location = new Point(33, 58);
			LTexts.MultiLine = false;
			LTexts.Name = "LTexts";
			LTexts.ScrollEnable = false;
			LTexts.Size = new Size(313, 25);
			LTexts.TabIndex = 10;
			LTexts.Text = "Message texts";
			LTexts.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			LTexts.VisibleAllText = true;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(398, 225);
			base.Controls.Add(LTexts);
			base.Controls.Add(vScrollBar1);
			base.Controls.Add(velretorPanel1);
			base.Controls.Add(CancelButton2);
			base.Controls.Add(OkButton1);
			base.Controls.Add(LVariable);
			base.Controls.Add(LPriority);
			base.Controls.Add(MsgNrLabel);
			base.Controls.Add(MsgFullLabel);
			base.Controls.Add(comboBox1);
			base.Controls.Add(numericUpDown1);
			base.Controls.Add(LNumber);
			base.Location = new Point(0, 0);
			base.Name = "PlcMessageWriter";
			base.SavedBounds = new Rectangle(16, 39, 398, 225);
			base.Text = "PlcMessageWriter";
			base.Load += PlcMessageWriteer_Load;
			base.ResumeLayout(false);
		}
	}
}
