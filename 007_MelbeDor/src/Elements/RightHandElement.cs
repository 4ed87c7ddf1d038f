/*
 * Base for cells at the right end of a rung. It draws a box with the instruction mnemonic, fills
 * the box green when powered, keeps a RightComment beside it and reads PLC memory to decide when
 * its value needs repainting. Edge refresh pulls from the left neighbour. Cloning and saving add
 * the comment after the base data, and Open also reads a flag from older files.
 */
namespace MelbeDor.Elements
{
    using AlnoTo;
    using MelbeDor.Undo;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using JetBrains.Annotations;

    [UsedImplicitly]
    [SuppressMessage(
        "ReSharper",
        "ClassNeverInstantiated.Global",
        Justification = "subclassed, no purpose for standalone instances")]
    public class RightHandElement : ActiveElements, IComment
    {
	    public static int widthInMatrix = 10;

        /// <summary>
        /// This is the mnemonic of the first command. CommandList getters such as Rot's build a new
        /// list on every read, so each access creates a command.
        /// </summary>
        public override string IconName => CommandList[0].MnemonicCommandName;

        protected RightComment fComment = new RightComment();

        /// <summary>
        /// The cell counts as powered from the left edge, or from above or below only while that
        /// side is linked. Unlike Relay, it has no semi-green state.
        /// </summary>
        protected override CurrentImageEnum CurrentImage =>
            fEdgeValues[(int)Direction.Left] || (fEdgeValues[(int)Direction.Up] && UpLink)
                                             || (fEdgeValues[(int)Direction.Down] && DownLink)
                ? CurrentImageEnum.GreenImage
                : CurrentImageEnum.Image;

        protected override void PerformDrawing(Graphics g, Point current, Pen mainPen, Brush backBrush)
        {
            base.PerformDrawing(g, current, mainPen, backBrush);
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;

            DrawRectangle(
                mainPen,
                ptLeft + ldc.left,
                ptTop + ldc.top,
                ldc.right - ldc.left,
                ldc.bottom - ldc.top,
                g,
                true,
                false);
            DrawLine(mainPen, ptLeft, ptTop + ldc.mid, ptLeft + ldc.left - 1, ptTop + ldc.mid, g, true);
            string name = IconName;
            Brush ntBrush = BlackBrush;
            // The text is skipped when the cell is too small: 2 * bmpSize / 15 is 0 up to bmpSize
            // 7 and 1 from bmpSize 8.
            if ((2 * ldc.bmpSize) / 15 > 0)
            {
                g.DrawString(name, ldc.BigFont, ntBrush, ptLeft + ldc.StringPoint[2].X, ptTop + ldc.StringPoint[2].Y);
            }
        }

        protected override void DrawActiveState(Graphics g, Point current)
        {
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;
            // Only the full green state fills the box, and never with a transparent green brush.
            if (CurrentImage == CurrentImageEnum.GreenImage && GreenBrush.Color != Color.Transparent)
            {
                g.FillRectangle(GreenBrush, ptLeft + ldc.left, ptTop + ldc.top, ldc.right - ldc.left, ldc.bottom - ldc.top);
            }
        }

        public override void RefreshEdgeValues()
        {
            ParentDiagram.BludChanged.Remove(this);
            // The left neighbour is asked to refresh with the Right index, which is its side
            // facing this cell.
            LadderElement neighbour = GetNeighbour(Direction.Left);
            if (neighbour != null)
            {
                neighbour.SetEdgeValues((int)Direction.Right);
            }

            UpLinkRefreshEdgeValues();
        }

        public RightHandElement(LadderDiagramCtrl par)
            : base(par)
        {
            realSize = 5;
        }

        public override bool IsRightHand => true;

        public override bool Compare(LadderElement le) =>
            base.Compare(le) && fComment.Compare(((RightHandElement)le).fComment);

        public override string Comment
        {
            get => fComment.Comment;
            set
            {
                fComment.Comment = value;
                // Any change to the comment marks the diagram as modified.
                ParentDiagram.Modified = true;
            }
        }

        protected override void DrawComment(Graphics g, Point current)
        {
            var pt = PaintLocation(current);
            fComment.Draw(g, pt, CommentBrush, ldc.bmpSize, ldc.LittleFont);
            base.DrawComment(g, current);
        }

        public override bool InvalidateValue()
        {
            // The cell repaints only when the memory word at fName's binary coded address, as
            // text, differs from the displayed Value.
            if (AlnoTo.PLC.PLCStates.PlcMemory[fName.BinaryCodedAddress].ToString() != Value)
            {
                Invalidate();
                return true;
            }

            return false;
        }

        protected override void DrawValue(Graphics g, Point current) => DrawIntegerValue(g, current);

        protected override object CloneImpl(object clone)
        {
            if (clone == null)
            {
                // The subclass must create the instance and pass it in; this level only adds the
                // comment.
                throw new ApplicationException("clone == null");
            }

            base.CloneImpl(clone);
            ((RightHandElement)clone).fComment = fComment.Clone();
            return clone;
        }

        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            // The comment is written after the base data, and Open reads them in the same order.
            fComment.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            fComment.Open(br);
            // Files with FileVersion 2 to 14 carry an extra differentiation flag after the
            // comment. Save never writes this flag, so newer files lack it.
            if (FileVersion > 1 && FileVersion < 15)
            {
                fRightHandDifu = br.ReadBoolean();
            }
        }

        public override void UndoComment() => fComment.Undo();
    }
}
