using TelmeDor;
using CalraDor;
using AlnoTo;

namespace ServiceApps
{
    partial class NewSymIOTest
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private VelretorMenuItem miNew;
        private VelretorMenuItem miOpen;
        private VelretorMenuItem miSave;

        private VelretorMenuItem miFullSym;
        private TelmeDor.VelretorMenuItem miSym5;
        private TelmeDor.VelretorMenuItem miSym6;
        private TelmeDor.VelretorMenuItem miSym7;
        private TelmeDor.VelretorMenuItem miSym8;
        private TelmeDor.VelretorMenuItem miSym9;

        private AnalPickBoxes analPickBoxes1;
        private FileDialogOpenNew ofd;

        private FileDialogSaveNew sfd;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.miNew = new VelretorMenuItem();
            this.miOpen = new VelretorMenuItem();
            this.miSave = new VelretorMenuItem();

            this.miFullSym = new VelretorMenuItem();
            this.miSym5 = new VelretorMenuItem();
            this.miSym6 = new VelretorMenuItem();
            this.miSym7 = new VelretorMenuItem();
            this.miSym8 = new VelretorMenuItem();
            this.miSym9 = new VelretorMenuItem();

            this.analPickBoxes1 = new AnalPickBoxes();
            this.ofd = new FileDialogOpenNew(this.components);
            this.sfd = new FileDialogSaveNew(this.components);
            this.SuspendLayout();

            this.mainMenuVELRETOR.MenuItems.Add(this.miNew);
            this.mainMenuVELRETOR.MenuItems.Add(this.miOpen);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSave);

            this.mainMenuVELRETOR.MenuItems.Add(this.miSym5);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSym6);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFullSym);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSym7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSym8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSym9);

            // miNew
            this.miNew.MenuImage = null;
            this.miNew.Text = "New";
            this.miNew.Type = TelmeDor.VelretorMenuItem.tItemMode.IndexSwitch|TelmeDor.VelretorMenuItem.tItemMode.CommandFirstUse;
            this.miNew.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miNew_Command);
            // miOpen
            this.miOpen.MenuImage = null;
            this.miOpen.Text = "Open";
            this.miOpen.Type = miNew.Type;
            this.miOpen.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOpen_Command);
            // miSave
            this.miSave.MenuImage = null;
            this.miSave.Text = "Save";
            this.miSave.Type = miNew.Type;
            this.miSave.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSave_Command);
            // miFullSym
            this.miFullSym.MenuImage = null;
            this.miFullSym.Text = "Full IO";
            this.miFullSym.Type = miNew.Type;
            this.miFullSym.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFullSym_Command);



            // analPickBoxes1
            this.analPickBoxes1.Location = new System.Drawing.Point(0, 0);
            this.analPickBoxes1.Name = "analPickBoxes1";
            this.analPickBoxes1.Size = new System.Drawing.Size(500, 488);
            this.analPickBoxes1.TabIndex = 0;
            this.analPickBoxes1.Text = "analPickBoxes1";

            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 516);
            this.ClientPanel.Controls.Add(this.analPickBoxes1);

            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NewSymIOTest";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
