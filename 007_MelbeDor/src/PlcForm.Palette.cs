/*
 * Builds the editor's instruction palette and handles element deletion plus a few status and menu
 * updates. Each Create*Group method makes ToolBarIcon objects that pair a LadderImages bitmap with
 * an element Type and a cursor. It appends them in a fixed order to one group's iconList and makes
 * the first one that group's Icon. ExecuteDelete needs a focused element on ActiveLadder. It hands
 * the results of PrepareDelete and PrepareLast to DeleteItems and, after a cut, clears the rows
 * the clipboard spanned. The remaining handlers copy wait-cursor, compile-error and undo-engine
 * notifications into the status bar, errorList and the Undo/Redo menu texts.
 */
using CalraDor;
using TelmeDor;
using MelbeDor;
using MelbeDor.Elements;
using MelbeDor.Icons;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace MelbeDor
{
    public partial class PlcForm : CalraDor.TouchForm
    {
        /// <summary>
        /// Read-only view of ActiveLadder, evaluated on every access, so callers always get
        /// whichever ladder is active at that moment rather than a copy captured earlier; there is
        /// no setter, so switching ladders has to go through ActiveLadder itself.
        /// </summary>
        public LadderDiagramCtrl TheLadderDiagram
        {
            get { return ActiveLadder; }
        }

        /// <summary>
        /// Hidden from the WinForms designer's property grid; the label has no backing field of its
        /// own, so getting and setting it reads and writes miCurrElem.Text directly and the menu
        /// item always shows the current value.
        /// </summary>
        [Browsable(false)]
        public string CurrentElemLab
        {
            get { return miCurrElem.Text; }
            set { miCurrElem.Text = value; }
        }

        /// <summary>
        /// Fills outsGroup with seven icons in a fixed order: Out, OutNot, Set, Reset, Difu, Difd,
        /// Section. The order of the Add calls is the order in iconList. Only the first two get
        /// dedicated cursors (Out_cur, OutNot_cur); the other five share Instruction_cur like every
        /// other group in this file.
        /// </summary>
        private void CreateOutsGroup()
        {
            ToolBarIcon toolBarIcon = new ToolBarIcon();
            // Each icon carries three things: the bitmap to draw, the Type of element it stands
            // for, and the cursor to use with it; all three are set before the icon is added.
            toolBarIcon.MyImage = LadderImages.OutBmpIcon;
            toolBarIcon.Elem = typeof(Out);
            // Out_cur is used only by this icon; OutNot_cur, below, is likewise used only by the
            // second icon.
            toolBarIcon.Cursor_type = Out_cur;
            outsGroup.iconList.Add(toolBarIcon);
            // The group's Icon is the same object that was just added as entry 0, not a separate
            // instance, so changing one changes what both show.
            outsGroup.Icon = toolBarIcon;
           
                // From here on each block repeats the same pattern: new icon, image, element type,
                // cursor, then Add, which keeps the images and types paired one to one.
                ToolBarIcon toolBarIcon2 = new ToolBarIcon();

                toolBarIcon2.MyImage = LadderImages.OutNotIcon;

                toolBarIcon2.Elem = typeof(OutNot);

                toolBarIcon2.Cursor_type = OutNot_cur;

                outsGroup.iconList.Add(toolBarIcon2);

                ToolBarIcon toolBarIcon3 = new ToolBarIcon();

                toolBarIcon3.MyImage = LadderImages.SetIcon;

                toolBarIcon3.Elem = typeof(Set);

                // Set, Reset, Difu, Difd and Section all use the shared Instruction_cur rather
                // than a cursor of their own.
                toolBarIcon3.Cursor_type = Instruction_cur;

                outsGroup.iconList.Add(toolBarIcon3);

                ToolBarIcon toolBarIcon4 = new ToolBarIcon();

                toolBarIcon4.MyImage = LadderImages.ResetIcon;

                toolBarIcon4.Elem = typeof(Reset);

                toolBarIcon4.Cursor_type = Instruction_cur;

                outsGroup.iconList.Add(toolBarIcon4);

                ToolBarIcon toolBarIcon5 = new ToolBarIcon();

                toolBarIcon5.MyImage = LadderImages.DifuIcon;

                toolBarIcon5.Elem = typeof(Difu);

                toolBarIcon5.Cursor_type = Instruction_cur;

                outsGroup.iconList.Add(toolBarIcon5);

                ToolBarIcon toolBarIcon6 = new ToolBarIcon();

                toolBarIcon6.MyImage = LadderImages.DifdIcon;

                toolBarIcon6.Elem = typeof(Difd);

                toolBarIcon6.Cursor_type = Instruction_cur;

                outsGroup.iconList.Add(toolBarIcon6);

                ToolBarIcon toolBarIcon7 = new ToolBarIcon();

                toolBarIcon7.MyImage = LadderImages.SectionIcon;

                toolBarIcon7.Elem = typeof(Section);

                toolBarIcon7.Cursor_type = Instruction_cur;

                outsGroup.iconList.Add(toolBarIcon7);
        }

        /// <summary>
        /// Fills timGroup with six icons in order: Tmr, Tmd, Tpulse, NewCnt, NewCntR, Shtr. All use
        /// Instruction_cur and Tmr becomes the group's Icon.
        /// </summary>
        private void CreateTimGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.TmrIcon;

            toolBarIcon.Elem = typeof(Tmr);

            toolBarIcon.Cursor_type = Instruction_cur;

            timGroup.iconList.Add(toolBarIcon);

            // Icon is assigned after the first Add, so it always refers to entry 0 of iconList.
            timGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.TmdIcon;

            toolBarIcon2.Elem = typeof(Tmd);

            toolBarIcon2.Cursor_type = Instruction_cur;

            timGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.TpulseIcon;

            toolBarIcon3.Elem = typeof(Tpulse);

            toolBarIcon3.Cursor_type = Instruction_cur;

            timGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.NewCntIcon;

            toolBarIcon4.Elem = typeof(NewCnt);

            toolBarIcon4.Cursor_type = Instruction_cur;

            timGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            toolBarIcon5.MyImage = LadderImages.NewCntrIcon;

            // The image is NewCntrIcon while the type is NewCntR; the pairing is exactly as
            // written here, so renaming either side must keep the two in step.
            toolBarIcon5.Elem = typeof(NewCntR);

            toolBarIcon5.Cursor_type = Instruction_cur;

            timGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.ShtrIcon;

            toolBarIcon6.Elem = typeof(Shtr);

            toolBarIcon6.Cursor_type = Instruction_cur;

            timGroup.iconList.Add(toolBarIcon6);
        }

        /// <summary>
        /// Fills fixcompGroup with six icons in order: CompareRelay, Cne, Clt, Cle, Cgt, Cge, each
        /// with Instruction_cur; the first also becomes the group's Icon.
        /// </summary>
        private void CreateFixCompGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            // The bitmap is CprIcon but the element type is CompareRelay; the pairing is explicit
            // here and does not follow from matching names.
            toolBarIcon.MyImage = LadderImages.CprIcon;

            toolBarIcon.Elem = typeof(CompareRelay);

            toolBarIcon.Cursor_type = Instruction_cur;

            fixcompGroup.iconList.Add(toolBarIcon);

            fixcompGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.CneIcon;

            toolBarIcon2.Elem = typeof(Cne);

            toolBarIcon2.Cursor_type = Instruction_cur;

            fixcompGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.CltIcon;

            toolBarIcon3.Elem = typeof(Clt);

            toolBarIcon3.Cursor_type = Instruction_cur;

            fixcompGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.CleIcon;

            toolBarIcon4.Elem = typeof(Cle);

            toolBarIcon4.Cursor_type = Instruction_cur;

            fixcompGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            toolBarIcon5.MyImage = LadderImages.CgtIcon;

            toolBarIcon5.Elem = typeof(Cgt);

            toolBarIcon5.Cursor_type = Instruction_cur;

            fixcompGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.CgeIcon;

            toolBarIcon6.Elem = typeof(Cge);

            toolBarIcon6.Cursor_type = Instruction_cur;

            fixcompGroup.iconList.Add(toolBarIcon6);
        }

        /// <summary>
        /// Fills floatcompGroup with six icons in order: Fleq, Flne, Fllt, Flle, Flgt, Flge, laid
        /// out in the same sequence as the six entries of fixcompGroup; Fleq becomes the group's
        /// Icon.
        /// </summary>
        private void CreateFloatCompGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.FleqIcon;

            toolBarIcon.Elem = typeof(Fleq);

            toolBarIcon.Cursor_type = Instruction_cur;

            floatcompGroup.iconList.Add(toolBarIcon);

            // As in the other groups, the default Icon is entry 0 and is set only once, right
            // after that entry is added.
            floatcompGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.FlneIcon;

            toolBarIcon2.Elem = typeof(Flne);

            toolBarIcon2.Cursor_type = Instruction_cur;

            floatcompGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.FlltIcon;

            toolBarIcon3.Elem = typeof(Fllt);

            toolBarIcon3.Cursor_type = Instruction_cur;

            floatcompGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.FlleIcon;

            toolBarIcon4.Elem = typeof(Flle);

            toolBarIcon4.Cursor_type = Instruction_cur;

            floatcompGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            toolBarIcon5.MyImage = LadderImages.FlgtIcon;

            toolBarIcon5.Elem = typeof(Flgt);

            toolBarIcon5.Cursor_type = Instruction_cur;

            floatcompGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.FlgeIcon;

            toolBarIcon6.Elem = typeof(Flge);

            toolBarIcon6.Cursor_type = Instruction_cur;

            floatcompGroup.iconList.Add(toolBarIcon6);
        }

        /// <summary>
        /// Fills msgGroup with six icons in order: Msg, MsgFloat, Alr, Alrf, Rem, Remf, all using
        /// Instruction_cur; Msg becomes the group's Icon.
        /// </summary>
        private void CreateMsgGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.MsgIcon;

            toolBarIcon.Elem = typeof(Msg);

            toolBarIcon.Cursor_type = Instruction_cur;

            msgGroup.iconList.Add(toolBarIcon);

            msgGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.MsgfIcon;

            // The image is MsgfIcon while the type is MsgFloat; as elsewhere, the image and the
            // type are tied only by being set on the same icon.
            toolBarIcon2.Elem = typeof(MsgFloat);

            toolBarIcon2.Cursor_type = Instruction_cur;

            msgGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.AlrIcon;

            toolBarIcon3.Elem = typeof(Alr);

            toolBarIcon3.Cursor_type = Instruction_cur;

            msgGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.AlrfIcon;

            toolBarIcon4.Elem = typeof(Alrf);

            toolBarIcon4.Cursor_type = Instruction_cur;

            msgGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            toolBarIcon5.MyImage = LadderImages.RemIcon;

            toolBarIcon5.Elem = typeof(Rem);

            toolBarIcon5.Cursor_type = Instruction_cur;

            msgGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.RemfIcon;

            toolBarIcon6.Elem = typeof(Remf);

            toolBarIcon6.Cursor_type = Instruction_cur;

            msgGroup.iconList.Add(toolBarIcon6);
        }

        /// <summary>
        /// Fills movGroup with sixteen icons, the largest group in this file, in order: Mov, Mvn,
        /// FPMov, Ashl, Ashr, Artl, Artr, MacR, MacW, RegW, MaxW, SchW, Scp, MoveCommand, MRead,
        /// MWrite. Mov becomes the group's Icon and every entry uses Instruction_cur.
        /// </summary>
        private void CreateMovGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.MovIcon;

            toolBarIcon.Elem = typeof(Mov);

            toolBarIcon.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon);

            // Icon is set right after the first Add, so Mov is the default whatever is appended
            // later.
            movGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.MvnIcon;

            toolBarIcon2.Elem = typeof(Mvn);

            toolBarIcon2.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            // FPMov sits in this group rather than in floatGroup; which group an element appears
            // in is decided only by which group's iconList it is added to.
            toolBarIcon3.MyImage = LadderImages.FPMovIcon;

            toolBarIcon3.Elem = typeof(FPMov);

            toolBarIcon3.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.AshlIcon;

            toolBarIcon4.Elem = typeof(Ashl);

            toolBarIcon4.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            toolBarIcon5.MyImage = LadderImages.AshrIcon;

            toolBarIcon5.Elem = typeof(Ashr);

            toolBarIcon5.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.ArtlIcon;

            toolBarIcon6.Elem = typeof(Artl);

            toolBarIcon6.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon6);

            ToolBarIcon toolBarIcon7 = new ToolBarIcon();

            toolBarIcon7.MyImage = LadderImages.ArtrIcon;

            toolBarIcon7.Elem = typeof(Artr);

            toolBarIcon7.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon7);

            ToolBarIcon toolBarIcon8 = new ToolBarIcon();

            toolBarIcon8.MyImage = LadderImages.MacrIcon;

            // The type names use different casing from their images (MacR/MacrIcon,
            // MacW/MacwIcon), so a search by image name will not find the type.
            toolBarIcon8.Elem = typeof(MacR);

            toolBarIcon8.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon8);

            ToolBarIcon toolBarIcon9 = new ToolBarIcon();

            toolBarIcon9.MyImage = LadderImages.MacwIcon;

            toolBarIcon9.Elem = typeof(MacW);

            toolBarIcon9.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon9);

            ToolBarIcon toolBarIcon10 = new ToolBarIcon();

            toolBarIcon10.MyImage = LadderImages.RegWIcon;

            toolBarIcon10.Elem = typeof(RegW);

            toolBarIcon10.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon10);

            ToolBarIcon toolBarIcon11 = new ToolBarIcon();

            toolBarIcon11.MyImage = LadderImages.MaxWIcon;

            toolBarIcon11.Elem = typeof(MaxW);

            toolBarIcon11.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon11);

            ToolBarIcon toolBarIcon12 = new ToolBarIcon();

            toolBarIcon12.MyImage = LadderImages.SchWIcon;

            toolBarIcon12.Elem = typeof(SchW);

            toolBarIcon12.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon12);

            ToolBarIcon toolBarIcon13 = new ToolBarIcon();

            toolBarIcon13.MyImage = LadderImages.ScpIcon;

            toolBarIcon13.Elem = typeof(Scp);

            toolBarIcon13.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon13);

            ToolBarIcon toolBarIcon14 = new ToolBarIcon();

            toolBarIcon14.MyImage = LadderImages.MoveCommandIcon;

            toolBarIcon14.Elem = typeof(MoveCommand);

            toolBarIcon14.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon14);

            ToolBarIcon toolBarIcon15 = new ToolBarIcon();

            toolBarIcon15.MyImage = LadderImages.MReadIcon;

            toolBarIcon15.Elem = typeof(MRead);

            toolBarIcon15.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon15);

            ToolBarIcon toolBarIcon16 = new ToolBarIcon();

            toolBarIcon16.MyImage = LadderImages.MWriteIcon;

            toolBarIcon16.Elem = typeof(MWrite);

            toolBarIcon16.Cursor_type = Instruction_cur;

            movGroup.iconList.Add(toolBarIcon16);
        }

        /// <summary>
        /// Fills adbGroup with fourteen icons in order: NewAdd, NewSub, NewMul, NewDiv, then Add,
        /// Subtract, Multiply, Divide, then Neg, NewAnd, NewOr, NewXor, Compare, Cmpx. NewAdd
        /// becomes the group's Icon and all use Instruction_cur.
        /// </summary>
        private void CreateAdbGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.NewAddIcon;

            toolBarIcon.Elem = typeof(NewAdd);

            toolBarIcon.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon);

            adbGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.NewSubIcon;

            toolBarIcon2.Elem = typeof(NewSub);

            toolBarIcon2.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.NewMulIcon;

            toolBarIcon3.Elem = typeof(NewMul);

            toolBarIcon3.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.NewDivIcon;

            toolBarIcon4.Elem = typeof(NewDiv);

            toolBarIcon4.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            // Add, Subtract, Multiply and Divide are separate element types from NewAdd to NewDiv
            // above, each with its own image, and both sets are offered side by side in this one
            // group.
            toolBarIcon5.MyImage = LadderImages.AddIcon;

            toolBarIcon5.Elem = typeof(Add);

            toolBarIcon5.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.SubtractIcon;

            toolBarIcon6.Elem = typeof(Subtract);

            toolBarIcon6.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon6);

            ToolBarIcon toolBarIcon7 = new ToolBarIcon();

            toolBarIcon7.MyImage = LadderImages.MultiplyIcon;

            toolBarIcon7.Elem = typeof(Multiply);

            toolBarIcon7.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon7);

            ToolBarIcon toolBarIcon8 = new ToolBarIcon();

            toolBarIcon8.MyImage = LadderImages.DivideIcon;

            toolBarIcon8.Elem = typeof(Divide);

            toolBarIcon8.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon8);

            ToolBarIcon toolBarIcon9 = new ToolBarIcon();

            toolBarIcon9.MyImage = LadderImages.NegIcon;

            toolBarIcon9.Elem = typeof(Neg);

            toolBarIcon9.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon9);

            ToolBarIcon toolBarIcon10 = new ToolBarIcon();

            toolBarIcon10.MyImage = LadderImages.NewAndIcon;

            toolBarIcon10.Elem = typeof(NewAnd);

            toolBarIcon10.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon10);

            ToolBarIcon toolBarIcon11 = new ToolBarIcon();

            toolBarIcon11.MyImage = LadderImages.NewOrIcon;

            toolBarIcon11.Elem = typeof(NewOr);

            toolBarIcon11.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon11);

            ToolBarIcon toolBarIcon12 = new ToolBarIcon();

            toolBarIcon12.MyImage = LadderImages.NewXorIcon;

            toolBarIcon12.Elem = typeof(NewXor);

            toolBarIcon12.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon12);

            ToolBarIcon toolBarIcon13 = new ToolBarIcon();

            // CMPIcon is paired with the Compare type and CmpxIcon with Cmpx; the image names do
            // not follow the type names, so the pairing holds only because of these assignments.
            toolBarIcon13.MyImage = LadderImages.CMPIcon;

            toolBarIcon13.Elem = typeof(Compare);

            toolBarIcon13.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon13);

            ToolBarIcon toolBarIcon14 = new ToolBarIcon();

            toolBarIcon14.MyImage = LadderImages.CmpxIcon;

            toolBarIcon14.Elem = typeof(Cmpx);

            toolBarIcon14.Cursor_type = Instruction_cur;

            adbGroup.iconList.Add(toolBarIcon14);
        }

        /// <summary>
        /// Fills floatGroup with fifteen icons in order: FPAdd, FPSubtract, FPMultiply, FPDivide,
        /// FPCmp, FPPwr, FPSqrt, FPSin, FPCos, FPTan, FPAsin, FPAcos, FPAtan, FPExp, FPLog. FPAdd
        /// becomes the group's Icon and every entry uses Instruction_cur.
        /// </summary>
        private void CreateFloatGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.FPAddIcon;

            toolBarIcon.Elem = typeof(FPAdd);

            toolBarIcon.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon);

            floatGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.FPSubtractIcon;

            toolBarIcon2.Elem = typeof(FPSubtract);

            toolBarIcon2.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.FPMultiplyIcon;

            toolBarIcon3.Elem = typeof(FPMultiply);

            toolBarIcon3.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.FPDivideIcon;

            toolBarIcon4.Elem = typeof(FPDivide);

            toolBarIcon4.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            // The image is FPCompareIcon while the type is FPCmp; the two are tied only by this
            // icon.
            toolBarIcon5.MyImage = LadderImages.FPCompareIcon;

            toolBarIcon5.Elem = typeof(FPCmp);

            toolBarIcon5.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.FPPwrIcon;

            toolBarIcon6.Elem = typeof(FPPwr);

            toolBarIcon6.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon6);

            ToolBarIcon toolBarIcon7 = new ToolBarIcon();

            toolBarIcon7.MyImage = LadderImages.FPSqrtIcon;

            toolBarIcon7.Elem = typeof(FPSqrt);

            toolBarIcon7.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon7);

            ToolBarIcon toolBarIcon8 = new ToolBarIcon();

            toolBarIcon8.MyImage = LadderImages.FPSinIcon;

            toolBarIcon8.Elem = typeof(FPSin);

            toolBarIcon8.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon8);

            ToolBarIcon toolBarIcon9 = new ToolBarIcon();

            toolBarIcon9.MyImage = LadderImages.FPCosIcon;

            toolBarIcon9.Elem = typeof(FPCos);

            toolBarIcon9.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon9);

            ToolBarIcon toolBarIcon10 = new ToolBarIcon();

            toolBarIcon10.MyImage = LadderImages.FPTanIcon;

            toolBarIcon10.Elem = typeof(FPTan);

            toolBarIcon10.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon10);

            ToolBarIcon toolBarIcon11 = new ToolBarIcon();

            toolBarIcon11.MyImage = LadderImages.FPAsinIcon;

            toolBarIcon11.Elem = typeof(FPAsin);

            toolBarIcon11.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon11);

            ToolBarIcon toolBarIcon12 = new ToolBarIcon();

            toolBarIcon12.MyImage = LadderImages.FPAcosIcon;

            toolBarIcon12.Elem = typeof(FPAcos);

            toolBarIcon12.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon12);

            ToolBarIcon toolBarIcon13 = new ToolBarIcon();

            toolBarIcon13.MyImage = LadderImages.FPAtanIcon;

            toolBarIcon13.Elem = typeof(FPAtan);

            toolBarIcon13.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon13);

            ToolBarIcon toolBarIcon14 = new ToolBarIcon();

            toolBarIcon14.MyImage = LadderImages.FPExpIcon;

            toolBarIcon14.Elem = typeof(FPExp);

            toolBarIcon14.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon14);

            ToolBarIcon toolBarIcon15 = new ToolBarIcon();

            // The image field is FPlogIcon with a lower-case l, while the type is FPLog.
            toolBarIcon15.MyImage = LadderImages.FPlogIcon;

            toolBarIcon15.Elem = typeof(FPLog);

            toolBarIcon15.Cursor_type = Instruction_cur;

            floatGroup.iconList.Add(toolBarIcon15);
        }

        /// <summary>
        /// Fills convertGroup with six icons in order: BIN, BCD, FPFlt, FPFix, FPDeg, FPRad, each
        /// with Instruction_cur; BIN becomes the group's Icon.
        /// </summary>
        private void CreateConvertGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.BINIcon;

            toolBarIcon.Elem = typeof(BIN);

            toolBarIcon.Cursor_type = Instruction_cur;

            convertGroup.iconList.Add(toolBarIcon);

            convertGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.BCDIcon;

            toolBarIcon2.Elem = typeof(BCD);

            toolBarIcon2.Cursor_type = Instruction_cur;

            convertGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.FPFltIcon;

            toolBarIcon3.Elem = typeof(FPFlt);

            toolBarIcon3.Cursor_type = Instruction_cur;

            convertGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            toolBarIcon4.MyImage = LadderImages.FPFixIcon;

            toolBarIcon4.Elem = typeof(FPFix);

            toolBarIcon4.Cursor_type = Instruction_cur;

            convertGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            // FPRad2DegIcon is paired with FPDeg and, in the next block, FPDed2RadIcon with FPRad;
            // keep these two pairings together if either entry is moved.
            toolBarIcon5.MyImage = LadderImages.FPRad2DegIcon;

            toolBarIcon5.Elem = typeof(FPDeg);

            toolBarIcon5.Cursor_type = Instruction_cur;

            convertGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.FPDed2RadIcon;

            toolBarIcon6.Elem = typeof(FPRad);

            toolBarIcon6.Cursor_type = Instruction_cur;

            convertGroup.iconList.Add(toolBarIcon6);
        }

        /// <summary>
        /// toolGroup holds a single icon, Rot, which is both entry 0 of iconList and the group's
        /// Icon, so the group offers no alternatives.
        /// </summary>
        private void CreateToolGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.RotIcon;

            toolBarIcon.Elem = typeof(Rot);

            toolBarIcon.Cursor_type = Instruction_cur;

            toolGroup.iconList.Add(toolBarIcon);

            toolGroup.Icon = toolBarIcon;

        }

        /// <summary>
        /// Fills sbsGroup with six icons in order: SBS, SBN, RET, END, Jmp, Jme, each using
        /// Instruction_cur; SBS becomes the group's Icon.
        /// </summary>
        private void CreateSbsGroup()
        {

            ToolBarIcon toolBarIcon = new ToolBarIcon();

            toolBarIcon.MyImage = LadderImages.SBSIcon;

            toolBarIcon.Elem = typeof(SBS);

            toolBarIcon.Cursor_type = Instruction_cur;

            sbsGroup.iconList.Add(toolBarIcon);

            sbsGroup.Icon = toolBarIcon;

            ToolBarIcon toolBarIcon2 = new ToolBarIcon();

            toolBarIcon2.MyImage = LadderImages.SBNIcon;

            toolBarIcon2.Elem = typeof(SBN);

            toolBarIcon2.Cursor_type = Instruction_cur;

            sbsGroup.iconList.Add(toolBarIcon2);

            ToolBarIcon toolBarIcon3 = new ToolBarIcon();

            toolBarIcon3.MyImage = LadderImages.RETIcon;

            toolBarIcon3.Elem = typeof(RET);

            toolBarIcon3.Cursor_type = Instruction_cur;

            sbsGroup.iconList.Add(toolBarIcon3);

            ToolBarIcon toolBarIcon4 = new ToolBarIcon();

            // The image is EndIcon while the type is END; the pairing is set here explicitly.
            toolBarIcon4.MyImage = LadderImages.EndIcon;

            toolBarIcon4.Elem = typeof(END);

            toolBarIcon4.Cursor_type = Instruction_cur;

            sbsGroup.iconList.Add(toolBarIcon4);

            ToolBarIcon toolBarIcon5 = new ToolBarIcon();

            toolBarIcon5.MyImage = LadderImages.JmpIcon;

            toolBarIcon5.Elem = typeof(Jmp);

            toolBarIcon5.Cursor_type = Instruction_cur;

            sbsGroup.iconList.Add(toolBarIcon5);

            ToolBarIcon toolBarIcon6 = new ToolBarIcon();

            toolBarIcon6.MyImage = LadderImages.JmeIcon;

            toolBarIcon6.Elem = typeof(Jme);

            toolBarIcon6.Cursor_type = Instruction_cur;

            sbsGroup.iconList.Add(toolBarIcon6);

        }     

        /// <summary>
        /// Public entry point for the delete command. It always passes false for
        /// usePrivateClipboard, so every clipboard read in ExecuteDelete goes through
        /// getClipBoard(false); only AfterCut is chosen by the caller.
        /// </summary>
        public void DelButton_Command(bool AfterCut)
        {
            ExecuteDelete(AfterCut, false);
        }

        /// <summary>
        /// Deletes what PrepareDelete and PrepareLast on ActiveLadder return. When AfterCut is true
        /// and the clipboard is not empty, it also passes the lowest and highest row index of the
        /// clipboard elements to ClearEmptyPlace. usePrivateClipboard only selects which clipboard
        /// getClipBoard reads; the same choice is used for every read.
        /// </summary>
        private void ExecuteDelete(bool AfterCut, bool usePrivateClipboard)
        {
            // Without a focused element there is nothing to delete; the method returns silently,
            // shows no message and leaves the ladder and clipboard untouched.
            if (ActiveLadder.YellowFocused == null)
            {
                return;
            }
            // Both bounds start at 0. They stay 0 only when the clipboard is empty, and in that
            // case ClearEmptyPlace is never called, so the zeros are never used.
            int firstRow = 0;
            int lastRow = 0;
            try
            {
                if (AfterCut)
                {
                    // An empty clipboard skips the row scan entirely, but the deletion below still
                    // runs.
                    if (ActiveLadder.getClipBoard(usePrivateClipboard).Length != 0)
                    {
                        // Both bounds are seeded from the first element's row and then widened by
                        // the loop. Example: rows 4, 2 and 7 start with first = last = 4; row 2
                        // lowers firstRow to 2 and row 7 raises lastRow to 7, giving the span
                        // 2..7.
                        firstRow = ActiveLadder.getClipBoard(usePrivateClipboard)[0].myIndex.Y;
                        lastRow = ActiveLadder.getClipBoard(usePrivateClipboard)[0].myIndex.Y;
                        LadderElement[] clipBoard = ActiveLadder.getClipBoard(usePrivateClipboard);
                        // The loop also revisits element 0; this is harmless because its row
                        // equals the seed and cannot change either bound.
                        foreach (LadderElement ladderElement in clipBoard)
                        {
                            // Null slots in the clipboard array are skipped, so gaps do not affect
                            // the row span.
                            if (ladderElement != null)
                            {
                                if (firstRow > ladderElement.myIndex.Y)
                                {
                                    firstRow = ladderElement.myIndex.Y;
                                }
                                if (lastRow < ladderElement.myIndex.Y)
                                {
                                    lastRow = ladderElement.myIndex.Y;
                                }
                            }
                        }
                    }
                    // The row span is measured before DeleteItems runs. The arguments are
                    // evaluated left to right, so PrepareDelete is called before PrepareLast.
                    DeleteItems(ActiveLadder.PrepareDelete(), ActiveLadder.PrepareLast());
                    // The clipboard length is read again after the deletion, so ClearEmptyPlace
                    // runs only if the clipboard is still non-empty at this point, using the span
                    // measured earlier.
                    if (ActiveLadder.getClipBoard(usePrivateClipboard).Length != 0)
                    {
                        ActiveLadder.ClearEmptyPlace(firstRow, lastRow);
                    }
                }
                else
                {
                    // The non-cut path performs the same deletion, but it does not scan the
                    // clipboard or call ClearEmptyPlace, so the emptied rows are left in place.
                    DeleteItems(ActiveLadder.PrepareDelete(), ActiveLadder.PrepareLast());
                }
            }
            catch
            {
                // Any exception from either path, whether from the clipboard scan, DeleteItems or
                // ClearEmptyPlace, ends up here. It is reported in a message box owned by this
                // form and not rethrown, so callers of DelButton_Command never see the failure.
                VELRETORMessageBox.Show(this, "Cut error");
            }
        }

        /// <summary>
        /// The reverse of ldc_WaitCursorOn: the cursor is restored first and then the status reads
        /// Ready, so the status never shows Ready while the wait cursor is still up.
        /// </summary>
        private void ldc_WaitCursorOff()
        {
            WaitCursorOff();
            WriteToStatus(PLC_Language.State_Ready);
        }

        private void ldc_WaitCursorOn()
        {
            // The status text is updated before the wait cursor appears; it is the language's
            // compiling text with "..." appended.
            WriteToStatus(PLC_Language.State_Compiling + "...");
            WaitCursorOn();
        }

        /// <summary>
        /// Each reported error is appended to errorList in arrival order; nothing here clears the
        /// list, so it keeps growing until cleared elsewhere.
        /// </summary>
        private void ldc_CompileError(string err)
        {
            errorList.Add(err);
        }

        /// <summary>
        /// Rebuilds the Redo menu text from the undo engine's message. For example, a message of
        /// "Delete" gives "Redo: Delete  (Ctrl+Y)", with two spaces before the shortcut hint.
        /// </summary>
        private void theUndoEngine_ShowRedoMessage(string msg)
        {
            miRedo.Text = "Redo: " + msg + "  (Ctrl+Y)";
        }

        private void theUndoEngine_ShowUndoMessage(string msg)
        {
            // Same format as the Redo text. For example, a message of "Paste" gives "Undo: Paste
            // (Ctrl+Z)"; the shortcut is only shown in the text and is not bound here.
            miUndo.Text = "Undo: " + msg + "  (Ctrl+Z)";
        }
    }
}
