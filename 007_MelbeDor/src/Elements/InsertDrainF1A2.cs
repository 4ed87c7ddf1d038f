/*
 * Ladder element with one foot and two arguments that adds a right-hand comment and its own tail.
 * Save writes the base data, then the tail, then the comment. Open reads them in the same order
 * but reads the comment only for file version 20 and later, so older files still load. The comment
 * is drawn only while the tail value is false. Cloning gives the copy its own tail, bound to the
 * copy, and its own comment. TailForF1A3, defined below, keeps neighbour slot 1 of its parent in
 * step with its value.
 */
using System;
using System.IO;
using MelbeDor.PlcInterpreter.HelperClasses;
using System.Drawing;

namespace MelbeDor.Elements
{
  public class InsertDrainF1A2 : Feet1Arg2, InsertDrainIfNoTail, IComment
  {
    private TailForF1A3 fmyTail;

    public override bool Compare(LadderElement le)
    {
      // The casts of le run only after base.Compare has returned true, because && stops at the
      // first false part.
      return base.Compare(le) && fComment.Compare(((InsertDrainF1A2)le).fComment) && fmyTail.Compare(((InsertDrainF1A2)le).fmyTail);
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
        // Marking the diagram modified makes a comment edit count as an unsaved change.
        ParentDiagram.Modified = true;
      }
    }
    protected override void DrawComment(Graphics g, Point current)
    {
      Point cpnt = PaintLocation(current);
      // A true tail suppresses the right-hand comment; the base comment is drawn in either case.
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

    public InsertDrainF1A2(LadderDiagramCtrl par)
      : base(par)
    {
      // The tail gets this element as its parent so that its Open can update this element's
      // NeighBourEnabled[1].
      fmyTail = new TailForF1A3(this);
    }

    #region Save/Open
    public override void Open(BinaryReader br)
    {
      base.Open(br);
      // The tail must be read right after the base data and before the comment, mirroring the
      // order used in Save.
      fmyTail.Open(br);
      /* File Version control	*/
      if (FileVersion >= 20)
        fComment.Open(br);
    }

    public override void Save(BinaryWriter bw)
    {
      base.Save(bw);
      // The comment is always written, so any saved file must be read back as version 20 or later
      // for Open to consume it.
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
    /// Unlike the concrete command elements, this expects an already created clone from a subclass;
    /// a null clone throws.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone == null)
      {
        throw new ApplicationException("clone == null");
      }
      base.CloneImpl(clone);
      ((InsertDrainF1A2)clone).fmyTail = (TailForF1A3)fmyTail.Clone((InsertDrainF1A2)clone);
      ((InsertDrainF1A2)clone).fComment = fComment.Clone();
      return clone;
    }
  }

  /// <summary>
  /// Tail used by InsertDrainF1A2 and InsertDrainF1A3. Its value also sets whether neighbour slot 1
  /// of the parent element is enabled.
  /// </summary>
  public class TailForF1A3 : TailF1A4
  {
    public TailForF1A3(LadderElement iParent)
      : base(iParent)
    {
    }

    public TailForF1A3(LadderElement iParent, bool iValue)
      : base(iParent, iValue)
    {
    }

    #region Save/Open

    public override void Open(BinaryReader br)
    {
      // Only versions above 18 store the flag; for example, a version 18 file has no byte here and
      // the value defaults to true.
      if (Parent.FileVersion > 18)
      {
        fValue = br.ReadBoolean();
      }
      else
      {
        fValue = true;
      }
      // Copies the flag into NeighBourEnabled[1], so a true tail enables that neighbour slot and a
      // false one disables it.
      if (fValue)
      {
        Parent.NeighBourEnabled[1] = true;
      }
      else
      {
        Parent.NeighBourEnabled[1] = false;
      }
    }
    #endregion // Save/Open
    public override Elements.TailF1A4 Clone(LadderElement iCloneParent)
    {
      // The copy keeps the current value but is bound to the clone's element, not to this one.
      return new TailForF1A3(iCloneParent, fValue);
    }
  }
}
