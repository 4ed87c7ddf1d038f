/*
 * Dialog that collects a PLC symbol name together with either a direct physical address or a
 * reference made of an existing base symbol, an offset and an optional bit. One constructor fills
 * the boxes for editing and keeps the original name and address so that they pass validation
 * unchanged; the other opens with empty boxes. OK and Apply both run ApplyAddSymbol, which copies
 * the box texts into fields, checks them against mySymListView and Config.NumberPlcMemSize, and
 * shows the first failure in a message box. Callers read the results through the read-only
 * properties once DialogResult is OK or Yes.
 */
using System;
using System.Drawing;
using PlcSymb;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using System.Runtime.InteropServices;
using MelbeDor.PlcInterpreter;

namespace MelbeDor
{
	/// <summary>
	/// AddSymbolForm の概要の説明です
	/// </summary>
	public class AddSymbolForm : AcceptForm
	{
		/// <summary>
		/// Set by ApplyAddSymbol: it is reset to false at the start of each run and becomes true
		/// once the reference branch is taken.
		/// </summary>
		bool fReference;
		/// <summary>
		/// These fields are filled by ApplyAddSymbol from the boxes; fSymbolicText holds the name
		/// with its spaces removed.
		/// </summary>
		string fSymbolicText = "";
		string fNewText = "";
		string fRemark = "";
		string fBase = "";
		string fOffset = "";
		string fBit = "";
		bool fFromElementAdd = false;

		/// <summary>
		/// Edit mode only: oldSym and oldNew hold the prefilled name and address. CheckSymbolicText
		/// and CheckPhysicalAddress accept them without further checks, so an edited symbol is not
		/// rejected as already registered.
		/// </summary>
		bool  IsEdit = false;
		string oldSym;
		string oldNew;


		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private SymbolicListView mySymListView;
		/// <summary>
		/// Visual Designer で使用
		/// </summary>
		private System.ComponentModel.IContainer components;

		public TelmeDor.NumericTextBox OriginalTextBox;
		private TelmeDor.NumericTextBox PhysAddrBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private CancelAcceptButton OKBut;
		private CancelAcceptButton CancelBut;
		private System.Windows.Forms.Label label3;
		private TelmeDor.NumericTextBox RemarkBox;
		private System.Windows.Forms.RadioButton ValueButton;
		private System.Windows.Forms.RadioButton ReferenceButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private TelmeDor.NumericTextBox BaseBox;
		private TelmeDor.NumericTextBox OffsetBox;
		private TelmeDor.NumericTextBox BitBox;
		private System.Windows.Forms.Label label6;
		private TelmeDor.VELRETORButton ApplyBtn;

		public bool FromElementAdd
		{
			set{fFromElementAdd = value;}
			get{return fFromElementAdd;}
		}


		public string Bit { get{return fBit;}}

		public string SymbolicText{
			get {return fSymbolicText;}
		}

		public string NewText{
			get{
				if (fNewText == null || fNewText == "") return "";
				// A non-empty text that does not start with '#' and is neither 4 nor 7 characters
				// long brings up a prompt each time the property is read. For "12345" the prompt
				// shows "Address length is:5"; Cancel makes the property return "", and OK returns
				// the text unchanged.
				if (   (fNewText.Length != 7 && fNewText.Length != 4 && fNewText[0] != '#') 
					|| (fNewText.Length > 4 && fNewText.Length < 2 && fNewText[0] == '#')  ){
					string LFN = Convert.ToString(fNewText.Length);
					if (VELRETORMessageBox.Show(this, "Address length is:" + LFN, "Format error",
						VELRETORMessageBoxButtons.OKCancel, VELRETORMessageBoxIcon.Hand, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Cancel)
					{
						return "";
					}
				}
				return fNewText;
			}
		}

		public string Remark {
			get {return fRemark;}
		}

		public string Offset {
			get {return fOffset;}
		}

		public string Base {
			get {return fBase;}
		}

		// タッチ入力専用
		public void DisableTextBoxes()
		{
			// Stops keyboard editing of the name, address, remark, base and offset boxes and locks
			// the mode radio buttons; BitBox is left as it is.
			OriginalTextBox.ReadOnly = true;
			PhysAddrBox.ReadOnly = true;
			BaseBox.ReadOnly = true;
			OffsetBox.ReadOnly = true;
			RemarkBox.ReadOnly = true;
			ValueButton.Enabled = false;
			ReferenceButton.Enabled = false;
		}
		

		/// <summary>
		/// Lets OnPaint focus and select the name box on the first paint only, so later repaints
		/// leave the caret where the user put it.
		/// </summary>
		bool FirstPaint =true;

		/// <summary>
		/// Edit constructor: the given texts fill the boxes, and a non-empty iBase switches the
		/// form to reference mode.
		/// </summary>
		public AddSymbolForm(string iSymbolicText, string iPhysAddr, string iRemark, string iBase, string iOffset, string iBit, SymbolicListView slw, int iLocationX, int iLocationY)
		{
			// エディット追加
			oldSym = iSymbolicText;
			oldNew = iPhysAddr;
			IsEdit = true;
			mySymListView = slw;

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			AcceptButton = OKBut;
			CancelButton = CancelBut;
			ApplyButton = ApplyBtn;
			CloseReally = true;

			OriginalTextBox.AllEnabled = true;
			PhysAddrBox.AllEnabled = true;
			RemarkBox.AllEnabled = true;
			BaseBox.AllEnabled = true;
			OffsetBox.AllEnabled = false;
			BitBox.AllEnabled = false;

			OriginalTextBox.Text = iSymbolicText;
			PhysAddrBox.Text = iPhysAddr;
			RemarkBox.Text = iRemark;
			BaseBox.Text = iBase;
			OffsetBox.Text = iOffset;
			BitBox.Text = iBit;

			// The Apply button is hidden by both constructors, so only OK and Cancel are shown.
			ApplyBtn.Hide();

			// On PCVersion the touch caption bar is removed and the dialog becomes an ordinary
			// sizable window. The height is reduced by Display.MenuBarHeight before Location is
			// computed, so the centring uses the reduced height.
			if(PlcForm.PCVersion)	{
				isTouchForm=false;	// タッチフォームでない場合
				this.Controls.Remove(captionBar);			// キャプションバーを消す
				ControlBox=true;	// タイトルバーに×を表示
				MinimizeBox=false;	// タイトルバーに－を表示しない
				MaximizeBox=false;	// タイトルバーにちを表示しない
				ClientPanel.Dock = DockStyle.Fill;			// クライアント領域をFillに
				ClientPanel.BackColor = SystemColors.Control;
				FormBorderStyle = FormBorderStyle.Sizable;	// 通常の境界

				OffsetSoftkeyHeight = -4;			// ソフトキー幅のずれ調整
				OffsetStatusHeight = -4;			// ステータスバー高さずれ調整
				XPLocationExamine = false;	// XPのときの調整
				CloseReally = true;
				Height -= Display.MenuBarHeight;
			}
			else {
				SetMyFormStyle();
			}

			// Centres the form on the given point: with iLocationX 400 and Width 358 the left edge
			// is 221.
			Location = new System.Drawing.Point(iLocationX - Width/2, iLocationY - Height/2);

			if (iBase != null && iBase != "")
			{
				// 初期選択をアドレスにする
				this.ValueButton.Checked = false;
				// Setting ReferenceButton.Checked raises ReferenceButton_CheckedChanged, which
				// toggles the boxes and clears PhysAddrBox.Text; the base, offset and bit texts
				// stay as they were passed in.
				this.ReferenceButton.Checked = true;
				this.PhysAddrBox.Enabled = false;
				this.BaseBox.Enabled = true    ;
				this.OffsetBox.Enabled = true;
				this.BitBox.Enabled    = true;
			}

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			if (FirstPaint)
			{
				OriginalTextBox.Focus();
				OriginalTextBox.SelectAll();
				FirstPaint = false;
			}
		}

		/// <summary>
		/// Add constructor: every box starts empty and ValueButton starts checked, so the
		/// direct-address mode is active.
		/// </summary>
		public AddSymbolForm(SymbolicListView slw, int iLocationX, int iLocationY)
		{
			mySymListView = slw;
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			AcceptButton = OKBut;
			CancelButton = CancelBut;
			ApplyButton = ApplyBtn;
			CloseReally = true;

			OriginalTextBox.AllEnabled = true;
			PhysAddrBox.AllEnabled = true;
			RemarkBox.AllEnabled = true;
			BaseBox.AllEnabled = true;
			OffsetBox.AllEnabled = false;
			BitBox.AllEnabled = false;

			ApplyBtn.Hide();

			if(PlcForm.PCVersion)	{
				isTouchForm=false;	// タッチフォームでない場合
				this.Controls.Remove(captionBar);			// キャプションバーを消す
				ControlBox=true;	// タイトルバーに×を表示
				MinimizeBox=false;	// タイトルバーに－を表示しない
				MaximizeBox=false;	// タイトルバーにちを表示しない
				ClientPanel.Dock = DockStyle.Fill;			// クライアント領域をFillに
				ClientPanel.BackColor = SystemColors.Control;
				FormBorderStyle = FormBorderStyle.Sizable;	// 通常の境界

				OffsetSoftkeyHeight = -4;			// ソフトキー幅のずれ調整
				OffsetStatusHeight = -4;			// ステータスバー高さずれ調整
				XPLocationExamine = false;	// XPのときの調整
				CloseReally = true;
				Height -= Display.MenuBarHeight;
			}
			else{
				// The edit constructor calls SetMyFormStyle on its own, but this constructor goes
				// through the virtual SetFormStyle and so also runs the base styling.
				SetFormStyle();
			}

			Location = new System.Drawing.Point(iLocationX - Width/2, iLocationY - Height/2);

		}
    
		public override void SetFormStyle()
		{
			base.SetFormStyle ();

			SetMyFormStyle();
		}

		private void SetMyFormStyle()
		{
			this.SuspendLayout();
			this.ResumeLayout();
		}

		public override void SetControlsColor()
		{
			// Base colouring is applied only when PCVersion is off, so the PC build keeps the
			// system colours.
			if (!PlcForm.PCVersion)
				base.SetControlsColor (); 
		}

		// 文字コードが数値か               
		static private bool IsNum(char c) 
		{                    
			if ('0' <= c && c <= '9')  return true;
			else return false;    
		}               
		// 文字コードが記号に使用できる文字か                
		static public bool IsSymbolicCharacter(char c)
		{                  
			// Only ASCII letters, digits and the underscore are accepted; spaces, punctuation and
			// non-ASCII letters return false.
			if (IsNum(c)) return true;
			if ('a' <= c && c <= 'z') return true;      
			if ('A' <= c && c <= 'Z') return true;      
			if (c == '_')   return true;      

			return false;    
		}               
		// 記号名称(例 HIDE)が使用できるか
		private bool CheckSymbolicText(string stext)
		{                  
			// The order matters: the edit shortcut comes before the character, leading-digit and
			// duplicate checks, so the unchanged original name is accepted even though
			// mySymListView already contains it.
			if (stext == null) return false;
			if (stext == "") return false; 

			// エディット追加
			if (IsEdit && stext == oldSym) return true;	// 初期値から変更されていなければtrue

			foreach (char ch in stext){
				if (!IsSymbolicCharacter(ch)) return false; 
			}
			// A name may not start with a digit: "1AB" fails, while "_1" and "A1" pass.
			if (IsNum(stext[0])) return false;

			if (mySymListView.ContainsSym(stext)) return false; // 登録済み
			
			return true;
		}

		// 文字列がすべて数値か
		static public bool AllNum(string txt) 
		{                    
			// An empty string returns true because the loop never runs; CheckNewTextStatic rejects
			// empty input before it calls this method.
			foreach (char c in txt){
				if (!IsNum(c)) return false;
			}         
			return true;    
		}


		// 文字列が見かけ上の物理アドレスを表しているか         
		public bool CheckPhysicalAddress(string nText) 
		{                  
			if (nText == null || nText == "") return false;
			// Text starting with '#' or '*' is checked as an integer or float constant on the rest
			// of the string. This happens before the edit shortcut, so an unchanged constant is
			// still checked again.
			if (nText[0] == '#') return MelbeDor.PlcInterpreter.PlcArg.IsConst(nText.Substring(1));
			if (nText[0] == '*') return MelbeDor.PlcInterpreter.PlcArg.IsFloatConst(nText.Substring(1));

			// エディット追加
			if (IsEdit && nText == oldNew) return true;	// 初期値から変更されていなければtrue


			return CheckNewTextStatic(nText);
			
			
		}

		// 物理アドレスはめちゃくちゃ長いのでstaticメソッドにして、チェック箇所を一箇所にしました。
		static public bool  CheckNewTextStatic(string nText)
		{
			if (nText == null) return false;
			if (nText == "") return false;  
				
			// An all-digit address must parse as an Int32 and be below Config.NumberPlcMemSize.
			// With a size of 1000, "999" passes and "1000" fails; a digit string too long for
			// Int32 fails TryParse.
			if (AllNum(nText)){
				int n;
				if (!Int32.TryParse(nText, out n) || Config.NumberPlcMemSize <= n) {
					return false;
				}
				return true;
			}    
				
			// The only other form accepted is four digits, a dot and two digits, such as
			// "0012.05"; this form gets no range check.
			if (nText.Length == 7 && IsNum(nText[0]) && IsNum(nText[1]) && IsNum(nText[2]) && IsNum(nText[3]) 
				&& nText[4] == '.' && IsNum(nText[5]) && IsNum(nText[6])) {
				return true;
			}
			return false;
		}


		private bool CheckOffset(string  offs)
		{
			// Only digits are allowed, with no sign; an empty offset returns true.
			foreach (char c in offs){
				if (c < '0' || '9' < c) return false;
			}  
			return true;
		}

		//アドレスを追加するメソッド
		private bool ApplyAddSymbol()
		{
			// Every box text is copied into the fields before validation, so the properties hold
			// the last input even when a check fails.
			fSymbolicText = "";
			fNewText = PhysAddrBox.Text;
			fRemark = RemarkBox.Text;
			fBase = BaseBox.Text;
			fOffset = OffsetBox.Text;
			fBit = BitBox.Text;

			if (fReference) fReference = false;

			// Only spaces are dropped: " AB C" becomes "ABC". Other whitespace stays in the name
			// and then fails CheckSymbolicText.
			foreach (char c in OriginalTextBox.Text){
				if (c != ' ') fSymbolicText += c;
			}
			if (!CheckSymbolicText(fSymbolicText)) {
				VELRETORMessageBox.Show(this, PLC_Language.Err47);
				return false;	
			}

			if (ValueButton.Checked){
				if (!CheckPhysicalAddress(fNewText)) {
					VELRETORMessageBox.Show(this, PLC_Language.Err48);
					return false;
				}
			} else {
				fReference = true; // 変位型アドレス

				// BASE参照できるかチェック
				tPlcSymb baseRf = mySymListView.GetSymb(fBase);
				// The base must be a registered symbol, and it must itself be a direct address. A
				// base that has its own BaseName is refused, so references go only one level deep.
				if (baseRf == null){
					VELRETORMessageBox.Show(this, PLC_Language.Err49);
					return false;
				}
				// ベース参照アドレスのベース参照だめよん
				if (baseRf.BaseName != null && baseRf.BaseName != ""){
					VELRETORMessageBox.Show(this, PLC_Language.Err50);
					return false;
				}
				if (!CheckOffset(fOffset)){
					VELRETORMessageBox.Show(this, PLC_Language.Err51);
					return false;
				}
				// The offset plus the base Index must stay below Config.NumberPlcMemSize: with a
				// size of 1000, base Index 990 and offset 10 give 1000, which is rejected. A
				// conversion exception lands in the empty catch, and the range check is then
				// skipped.
				try{
					// オフセット+ベース参照アドレスが、最大値より大きくならないかのチェック
					if (Config.NumberPlcMemSize <= (Convert.ToInt32(fOffset) + baseRf.Index)){
						VELRETORMessageBox.Show(this, PLC_Language.Err52);
						return false;
					}
				}
				catch{
					// ここにきたらありえない
				}
				try{
					// An empty BitBox skips the bit check entirely.
					if (BitBox.Text != ""){
						int Bit		= Convert.ToInt32(BitBox.Text);	// 参照アドレスのビット
						int type	= Convert.ToInt32(baseRf.Type);	// 参照アドレスタイプ
						int index	= Bit;
						// A negative Type leaves index equal to Bit. Otherwise Bit 20 on Type 16
						// gives 36, which the next check rejects, while Type 0 allows bits 0 to
						// 31.
						if (type >= 0)	index = Bit + type;


						// ビット番号はアドレスサイズが最大のタイマ（32bit幅）で0～31
						if (Bit < 0 || Bit > 31 || (index < 0 || index > 31))	throw new System.ApplicationException();	// 例外にしちゃってごめんなさい

					}
				}
				catch{
					// Out-of-range values are thrown as an ApplicationException, and non-numeric
					// text throws during conversion, so both cases end here with the same Err53
					// message.
					VELRETORMessageBox.Show(this, PLC_Language.Err53);
					return false;
				}

			}

			return true;
		}

		private void OKBut_Click(object sender, System.EventArgs e)
		{

			// When a check fails, the message has already been shown and the form stays open so
			// the input can be corrected.
			if (!ApplyAddSymbol()) return;
			this.DialogResult = DialogResult.OK;
			this.Close();

		}

		private void CancelBut_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ValueButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the button that has just been checked acts; the unchecking event of the other
			// button is ignored. Clearing the reference boxes keeps old base, offset and bit texts
			// out of the next ApplyAddSymbol.
			if (ValueButton.Checked){
				PhysAddrBox.Enabled = true;
				BaseBox.Enabled = false;
				OffsetBox.Enabled = false;
				BitBox.Enabled = false;

				BaseBox.Text	= "";
				OffsetBox.Text	= "";
				BitBox.Text		= "";
			}
		}

		private void ReferenceButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ReferenceButton.Checked){
				PhysAddrBox.Enabled = false;
				BaseBox.Enabled = true;
				OffsetBox.Enabled = true;
				BitBox.Enabled = true;

				// Clearing the address keeps an old value out of NewText while reference mode is
				// in use.
				PhysAddrBox.Text = "";
			}
		}



		private void ApplyBut_Click(object sender, System.EventArgs e)
		{
			if (!ApplyAddSymbol()) return;
			// Yes rather than OK marks a result applied through the Apply button; no explicit
			// Close is called here.
			DialogResult = DialogResult.Yes;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSymbolForm));
			this.OriginalTextBox = new TelmeDor.NumericTextBox();
			this.PhysAddrBox = new TelmeDor.NumericTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.OKBut = new CancelAcceptButton();
			this.CancelBut = new CancelAcceptButton();
			this.label3 = new System.Windows.Forms.Label();
			this.RemarkBox = new TelmeDor.NumericTextBox();
			this.ValueButton = new System.Windows.Forms.RadioButton();
			this.ReferenceButton = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.BaseBox = new TelmeDor.NumericTextBox();
			this.OffsetBox = new TelmeDor.NumericTextBox();
			this.BitBox = new TelmeDor.NumericTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.ApplyBtn = new TelmeDor.VELRETORButton();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.ApplyBtn);
			this.ClientPanel.Controls.Add(this.label6);
			this.ClientPanel.Controls.Add(this.BitBox);
			this.ClientPanel.Controls.Add(this.OffsetBox);
			this.ClientPanel.Controls.Add(this.BaseBox);
			this.ClientPanel.Controls.Add(this.label5);
			this.ClientPanel.Controls.Add(this.label4);
			this.ClientPanel.Controls.Add(this.ReferenceButton);
			this.ClientPanel.Controls.Add(this.ValueButton);
			this.ClientPanel.Controls.Add(this.RemarkBox);
			this.ClientPanel.Controls.Add(this.label3);
			this.ClientPanel.Controls.Add(this.CancelBut);
			this.ClientPanel.Controls.Add(this.OKBut);
			this.ClientPanel.Controls.Add(this.label2);
			this.ClientPanel.Controls.Add(this.label1);
			this.ClientPanel.Controls.Add(this.PhysAddrBox);
			this.ClientPanel.Controls.Add(this.OriginalTextBox);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			// 
			// OriginalTextBox
			// 
			this.OriginalTextBox.AllEnabled = true;
			this.OriginalTextBox.HideSelection = false;
			resources.ApplyResources(this.OriginalTextBox, "OriginalTextBox");
			this.OriginalTextBox.Name = "OriginalTextBox";
			this.OriginalTextBox.VisibleDecimal = true;
			this.OriginalTextBox.VisibleHashMark = false;
			this.OriginalTextBox.VisibleIncrement = true;
			this.OriginalTextBox.VisibleNegative = true;
			// 
			// PhysAddrBox
			// 
			this.PhysAddrBox.AllEnabled = true;
			this.PhysAddrBox.HideSelection = false;
			resources.ApplyResources(this.PhysAddrBox, "PhysAddrBox");
			this.PhysAddrBox.Name = "PhysAddrBox";
			this.PhysAddrBox.VisibleDecimal = true;
			this.PhysAddrBox.VisibleHashMark = false;
			this.PhysAddrBox.VisibleIncrement = true;
			this.PhysAddrBox.VisibleNegative = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// OKBut
			// 
			resources.ApplyResources(this.OKBut, "OKBut");
			this.OKBut.Name = "OKBut";
			this.OKBut.Click += new System.EventHandler(this.OKBut_Click);
			// 
			// CancelBut
			// 
			resources.ApplyResources(this.CancelBut, "CancelBut");
			this.CancelBut.Name = "CancelBut";
			this.CancelBut.Click += new System.EventHandler(this.CancelBut_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// RemarkBox
			// 
			this.RemarkBox.AllEnabled = true;
			this.RemarkBox.HideSelection = false;
			resources.ApplyResources(this.RemarkBox, "RemarkBox");
			this.RemarkBox.Name = "RemarkBox";
			this.RemarkBox.VisibleDecimal = true;
			this.RemarkBox.VisibleHashMark = false;
			this.RemarkBox.VisibleIncrement = true;
			this.RemarkBox.VisibleNegative = true;
			// 
			// ValueButton
			// 
			this.ValueButton.Checked = true;
			resources.ApplyResources(this.ValueButton, "ValueButton");
			this.ValueButton.Name = "ValueButton";
			this.ValueButton.TabStop = true;
			this.ValueButton.CheckedChanged += new System.EventHandler(this.ValueButton_CheckedChanged);
			// 
			// ReferenceButton
			// 
			resources.ApplyResources(this.ReferenceButton, "ReferenceButton");
			this.ReferenceButton.Name = "ReferenceButton";
			this.ReferenceButton.CheckedChanged += new System.EventHandler(this.ReferenceButton_CheckedChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// BaseBox
			// 
			this.BaseBox.AllEnabled = true;
			resources.ApplyResources(this.BaseBox, "BaseBox");
			this.BaseBox.HideSelection = false;
			this.BaseBox.Name = "BaseBox";
			this.BaseBox.VisibleDecimal = true;
			this.BaseBox.VisibleHashMark = false;
			this.BaseBox.VisibleIncrement = true;
			this.BaseBox.VisibleNegative = false;
			// 
			// OffsetBox
			// 
			this.OffsetBox.AllEnabled = true;
			resources.ApplyResources(this.OffsetBox, "OffsetBox");
			this.OffsetBox.Name = "OffsetBox";
			this.OffsetBox.VisibleDecimal = true;
			this.OffsetBox.VisibleHashMark = false;
			this.OffsetBox.VisibleIncrement = false;
			this.OffsetBox.VisibleNegative = true;
			// 
			// BitBox
			// 
			this.BitBox.AllEnabled = true;
			resources.ApplyResources(this.BitBox, "BitBox");
			this.BitBox.HideSelection = false;
			this.BitBox.Name = "BitBox";
			this.BitBox.VisibleDecimal = true;
			this.BitBox.VisibleHashMark = false;
			this.BitBox.VisibleIncrement = true;
			this.BitBox.VisibleNegative = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// ApplyBtn
			// 
			this.ApplyBtn.BorderColor = System.Drawing.SystemColors.GrayText;
			this.ApplyBtn.BorderRounded = true;
			this.ApplyBtn.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Flat;
			this.ApplyBtn.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.ApplyBtn.CaptureFocus = true;
			this.ApplyBtn.EnableBeepByDown = false;
			this.ApplyBtn.EnableStay = false;
			this.ApplyBtn.GlyphImage = null;
			this.ApplyBtn.ImageChangeClick = true;
			this.ApplyBtn.ImageChecked = false;
			this.ApplyBtn.ImageFromTwoBitmap = false;
			this.ApplyBtn.ImageMiddle = false;
			this.ApplyBtn.ImageNextText = false;
			this.ApplyBtn.ImageTransparent = false;
			this.ApplyBtn.ImageZoomFit = false;
			this.ApplyBtn.Inactiv = false;
			this.ApplyBtn.InactivVisible = false;
			resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
			this.ApplyBtn.Multiline = false;
			this.ApplyBtn.Name = "ApplyBtn";
			this.ApplyBtn.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.ApplyBtn.VisibleFocus = true;
			this.ApplyBtn.Click += new System.EventHandler(this.ApplyBut_Click);
			// 
			// AddSymbolForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSizeMain = new System.Drawing.Size(354, 259);
			this.Name = "AddSymbolForm";
			this.SavedBounds = new System.Drawing.Rectangle(15, 176, 358, 285);
			this.ClientPanel.ResumeLayout(false);
			this.ClientPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
