namespace ServiceApps
{
	partial class AnalisatorLine
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.TriggerCheck = new System.Windows.Forms.CheckBox();
            this.MustTrueBox = new System.Windows.Forms.CheckBox();
            this.DispRedLineLab = new System.Windows.Forms.Label();
            this.digitalSignalCtrl1 = new ServiceApps.DigitalSignalCtrl();
            this.pickAndTranslateBox1 = new ServiceApps.PickAndTranslateBox();
            this.SuspendLayout();
            // 
            // TriggerCheck
            // 
            this.TriggerCheck.Location = new System.Drawing.Point(466, 3);
            this.TriggerCheck.Name = "TriggerCheck";
            this.TriggerCheck.Size = new System.Drawing.Size(60, 20);
            this.TriggerCheck.TabIndex = 1;
            this.TriggerCheck.Text = "Trig";
            // 
            // MustTrueBox
            // 
            this.MustTrueBox.Location = new System.Drawing.Point(515, 3);
            this.MustTrueBox.Name = "MustTrueBox";
            this.MustTrueBox.Size = new System.Drawing.Size(60, 20);
            this.MustTrueBox.TabIndex = 3;
            this.MustTrueBox.Text = "True";
            // 
            // DispRedLineLab
            // 
            this.DispRedLineLab.Location = new System.Drawing.Point(978, 3);
            this.DispRedLineLab.Name = "DispRedLineLab";
            this.DispRedLineLab.Size = new System.Drawing.Size(22, 20);
            this.DispRedLineLab.Text = "0";
            // 
            // digitalSignalCtrl1
            // 
            this.digitalSignalCtrl1.Location = new System.Drawing.Point(581, 2);
            this.digitalSignalCtrl1.Name = "digitalSignalCtrl1";
            this.digitalSignalCtrl1.Size = new System.Drawing.Size(391, 25);
            this.digitalSignalCtrl1.TabIndex = 2;
            this.digitalSignalCtrl1.DisplayRedDigit += new ServiceApps.DigitalSignalCtrl.DisplayRedDigitDelegate(this.digitalSignalCtrl1_DisplayRedDigit);
            // 
            // pickAndTranslateBox1
            // 
            this.pickAndTranslateBox1.Location = new System.Drawing.Point(3, 2);
            this.pickAndTranslateBox1.Name = "pickAndTranslateBox1";
            this.pickAndTranslateBox1.Size = new System.Drawing.Size(460, 27);
            this.pickAndTranslateBox1.TabIndex = 8;
            // 
            // AnalisatorLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pickAndTranslateBox1);
            this.Controls.Add(this.DispRedLineLab);
            this.Controls.Add(this.MustTrueBox);
            this.Controls.Add(this.digitalSignalCtrl1);
            this.Controls.Add(this.TriggerCheck);
            this.Name = "AnalisatorLine";
            this.Size = new System.Drawing.Size(1000, 30);
            this.ResumeLayout(false);

		}


		#endregion

		/// <summary>
		/// Gets a value indicating whether this instance is empty.
		/// If SetBitBox,p1 and p2 boxes do not have any text, the AnalizatorLine is empty.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
		/// </value>
		public bool IsEmpty
		{ get { return (SetBitBoxText == "" && this.pickAndTranslateBox1.p1box.Text == "" && this.pickAndTranslateBox1.p2box.Text == ""); } }
		/// <summary>
		/// Event will be risen, if Trigger value changes.
		/// </summary>
		public event DigitalSignalCtrl.delTriggerValueChanged TriggerValueChanged;
		/// <summary>
		/// For internal use only. Same as TrigerValueChanged event.
		/// </summary>
		/// <param name="val"></param>
		private void digitalSignalCtrl1_TriggerValueChanged(int val)
		{
			if (TriggerValueChanged != null) TriggerValueChanged(val);
		}

        private void digitalSignalCtrl1_DisplayRedDigit(bool value)
        {
            if (value == true)
            {
                DispRedLineLab.Text = "1";
            }
            else
            {
                DispRedLineLab.Text = "0";
            }
        }	
		/// <summary>
		/// Gets or sets the set of internal signals.
		/// Set is used to pick out, for example, ISN from ISBN signal { ISN, BIT, (1,23,3,16,24) }
		/// </summary>
		/// <value>
		/// The set bit box text.
		/// </value>
		public string SetBitBoxText
		{
			get {return pickAndTranslateBox1.SetBitBoxText;}
			set {pickAndTranslateBox1.SetBitBoxText=value;}
		}


        public System.Windows.Forms.CheckBox TriggerCheck;
		public System.Windows.Forms.CheckBox MustTrueBox;
		public DigitalSignalCtrl digitalSignalCtrl1;
        private System.Windows.Forms.Label DispRedLineLab;

        public PickAndTranslateBox pickAndTranslateBox1;

    }
}
