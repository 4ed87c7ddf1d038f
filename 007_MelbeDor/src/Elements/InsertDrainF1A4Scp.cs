/*
 * Variant of InsertDrainF1A4 built on Feet1Arg4Scp. It has the same right-hand comment and
 * TailF1A4 tail and the same save order: base data, tail, comment. Open reads the comment only
 * from version 20 onward. The comment is drawn only while the tail value is false, and cloning
 * gives the copy its own tail and comment.
 */
using System;
using System.IO;
using MelbeDor.PlcInterpreter.HelperClasses;
using System.Drawing;

namespace MelbeDor.Elements
{
  public class InsertDrainF1A4Scp : Feet1Arg4Scp, InsertDrainIfNoTail, IComment
  {
    private TailF1A4 fmyTail;

    public override bool Compare(LadderElement le)
    {
      // The casts of le run only after base.Compare has returned true.
      return base.Compare(le) && fComment.Compare(((InsertDrainF1A4Scp)le).fComment) && fmyTail.Compare(((InsertDrainF1A4Scp)le).fmyTail);
    }

    #region IComment Members
    public override string Comment
    {
      get
      {
        return fComment.Comment;
      }
      set
      {
        fComment.Comment = value;
        // A comment edit marks the diagram as modified.
        ParentDiagram.Modified = true;
      }
    }
    protected override void DrawComment(Graphics g, Point current)
    {
      Point cpnt = PaintLocation(current);
      // A true tail hides the right-hand comment.
      if(!Tail.Value)
      {
        fComment.Draw(g, cpnt, CommentBrush, ldc.bmpSize, ldc.LittleFont);
      }
      base.DrawComment (g, current);
    }

    public override void UndoComment()
    {
      fComment.Undo();
    }

    #endregion // IComment

    protected RightComment fComment = new RightComment();

    public InsertDrainF1A4Scp(LadderDiagramCtrl par)
      : base(par)
    {
      // The tail is bound to this element as parent.
      fmyTail = new TailF1A4(this);
    }

    #region Save/Open
    public override void Open(BinaryReader br)
    {
      base.Open(br);
      // Must stay in step with Save: base data, then tail, then the comment for version 20 or
      // later.
      fmyTail.Open(br);
      /* File Version control	*/
      if (FileVersion >= 20)
        fComment.Open(br);
    }

    public override void Save(BinaryWriter bw)
    {
      base.Save(bw);
      fmyTail.Save(bw);
      fComment.Save(bw);
    }
    #endregion //Save/Open
    public override TailBase Tail
    {
      get
      {
        return fmyTail;
      }
    }

    /// <summary>
    /// Needs a clone already created by a subclass; a null clone throws.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone == null)
      {
        throw new ApplicationException("clone == null");
      }
      base.CloneImpl(clone);
      ((InsertDrainF1A4Scp)clone).fmyTail = fmyTail.Clone((InsertDrainF1A4Scp)clone);
      ((InsertDrainF1A4Scp)clone).fComment = fComment.Clone();
      return clone;
    }
  }
}
