using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor;

public class VELRETORFormResizes : VELRETORForm
{
    private int oLeft;
    private int oTop;
    private int orWidth;
    private int orHeight;

    public struct tControlOriginals{
        public Control ControlReference;
        public int Left;
        public int Top;
        public int Width;
        public int Height;
        public float Fontsize;
    }
    
    private ArrayList ControlOriginals = new ArrayList();

    private IContainer components;
    public VELRETORFormResizes()
    {
        InitializeComponent();

        //save form orginal dimensions
        Load += new System.EventHandler(this.VELRETORFormResizes_Load);

        //do resizes
        this.Resize += new System.EventHandler(this.VELRETORFormResizes_Resize);
    }

    private void VELRETORFormResizes_Resize(object sender, EventArgs e)
    {
        ResizeControls();
    }

    private void VELRETORFormResizes_Load(object sender, EventArgs e)
    {
        StoreOriginalSizes();
    }

    /// <summary>
    /// Call again after adding or moving controls at runtime; only direct children of the form are
    /// recorded, nested controls are not scaled.
    /// </summary>
    public void StoreOriginalSizes()
    {
        //save form orginal dimensions
        oTop = this.Top;
        oLeft = this.Left;
        orHeight = this.Height;
        orWidth = this.Width;

        if (ControlOriginals.Count > 0)
        {
            ControlOriginals.Clear();
        }

        //save all conntrol's dimensions and font sizes
        foreach (Control Ctrl in this.Controls)
        {
            tControlOriginals myTag = new tControlOriginals
            {
                ControlReference = Ctrl,
                Left = Ctrl.Left,
                Top = Ctrl.Top,
                Width = Ctrl.Width,
                Height = Ctrl.Height
            };
            try
            {
                myTag.Fontsize = Ctrl.Font.Size;
            }
            catch
            {
                // Zero marks "no font" so ResizeControls skips font scaling for this control.
                myTag.Fontsize = 0; //for controls that dont take a font like FlashShockwave
            }

            //then add the tag of controls to the arraylist
            ControlOriginals.Add(myTag);
        }
    }

    public void ResizeControls()
    {
        float width_factor = 0;
        float height_factor = 0;
        float min_factor = 0; //a shortcut to store the lesser (with or height) factor

        //get the ratio multiplicators
        width_factor = (float)(this.Width) / (float)orWidth;
        height_factor = (float)(this.Height) / (float)orHeight;

        //from here the min_factor becomes the smaller of the two ie; width_factor or height_factor
        //both controls equally factor resizing.
        if (width_factor > height_factor)
        {
            min_factor = height_factor;
        }
        else
        {
            min_factor = width_factor;
        }

        this.SuspendLayout();

        // Bounds come from stored originals each time, so repeated resizes never accumulate
        // rounding error.
        foreach (tControlOriginals CtrlOrg in ControlOriginals)
        {

            //to make sure that sub controls dont move all over the place during a resize, suspend layout
            CtrlOrg.ControlReference.SuspendLayout();

            //resize each control based on the original dimensions and the resize factor.
            CtrlOrg.ControlReference.Bounds = new Rectangle(
                (CtrlOrg.Left * this.Width) / orWidth,
                (CtrlOrg.Top * this.Height) / orHeight,
                (CtrlOrg.Width * this.Width) / orWidth,
                (CtrlOrg.Height * this.Height) / orHeight
            );


            //resize the font. but this means that font_factor needs to be the lesser of height_factor or width_factor.
            //if the change of width has factor of 2 and change of height has factor of 3 then result factor is 2
            if (CtrlOrg.Fontsize > 0)
            {
                try
                {
                    // Size is computed from the stored original, not the current font, so scaling
                    // never compounds across resizes.
                    CtrlOrg.ControlReference.Font = new Font(CtrlOrg.ControlReference.Font.Name, CtrlOrg.Fontsize * min_factor, CtrlOrg.ControlReference.Font.Style);
                }
                catch
                {
                    /*just some controls can't have their fonts resized e.g tabs so just catch and do nothing*/
                }
            }

            // False defers layout to the form's ResumeLayout below, avoiding a relayout per
            // control.
            CtrlOrg.ControlReference.ResumeLayout(false);
        }
        //re-draw form
        this.Invalidate();

        this.ResumeLayout();
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = AutoScaleMode.Dpi;
    }
}
