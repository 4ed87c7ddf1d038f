/*
 * Holds the text comment shown beside a right-hand cell. It draws, compares and copies the text,
 * and writes and reads it as one length-prefixed string. Each assigned value is recorded on an
 * undo stack that Undo rolls back.
 */
namespace MelbeDor.Elements
{
    using AlnoTo;
    using MelbeDor.Undo;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using JetBrains.Annotations;

    [UsedImplicitly]
    [SuppressMessage(
        "ReSharper",
        "ClassNeverInstantiated.Global",
        Justification = "subclassed, no purpose for standalone instances")]
    public class RightComment
    {
        public string Comment
        {
            get => fComment;
            set
            {
                // That exact string is stored as an empty comment.
                if (value == "0000.00")
                {
                    value = "";
                }

                fComment = value;
                // Every assignment is pushed onto the stack, including the one Undo makes.
                CommentStack.Push(value);
            }
        }

        protected string fComment = "";
        private UndoStack<string> CommentStack = new UndoStack<string>();

        public bool Compare(RightComment rc) => fComment == rc.fComment;

        public void Draw(
            Graphics g,
            Point loc,
            Brush CommentBrush,
            int bmpSize,
            Font LittleFont)
        {
            // The text is skipped for a zero-size font.
            if (LittleFont.Size > 0)
            {
                // The text is drawn to the right of the cell and slightly above its middle. With
                // bmpSize 75, the y offset is 37 - 10 = 27.
                g.DrawString(
                    fComment,
                    LittleFont,
                    CommentBrush,
                    bmpSize + loc.X,
                    ((bmpSize / 2) - ((10 * bmpSize) / 75)) + loc.Y);
            }
        }

        public RightComment Clone()
        {
            // The copy gets a fresh undo stack from the field initializer, so only the text is
            // carried over.
            return new RightComment { fComment = fComment };
        }

        public void Save(BinaryWriter bw)
        {
            // Null is written as an empty string, so Open always finds a string to read.
            if (fComment == null)
            {
                bw.Write(string.Empty);
            }
            else
            {
                bw.Write(fComment);
            }
        }

        /// <summary>
        /// Reading sets the field directly, so a loaded comment is not pushed onto the undo stack.
        /// </summary>
        public void Open(BinaryReader br) => fComment = br.ReadString();

        public void Undo() => Comment = CommentStack.Rollback();
    }
}
