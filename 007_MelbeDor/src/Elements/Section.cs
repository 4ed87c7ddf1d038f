/*
 * Defines a right-hand cell that holds only a section number and compiles to a SectionCmd. It
 * keeps the RightHandElement box, mnemonic and comment but shows no name, value or symbol comment,
 * and it never repaints because of PLC memory.
 */
namespace MelbeDor.Elements
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using AlnoTo;
    using MelbeDor.Commands;
    using MelbeDor.Undo;

    [UsedImplicitly]
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "appears in file")]
    public sealed class Section : RightHandElement
    {
        public Section(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Sec. number");

            NeighBourEnabled = new[] { false, false, false, true };
        }

        /// <summary>
        /// Always false, so changes in PLC memory never invalidate this cell.
        /// </summary>
        public override bool InvalidateValue() => false;

        public override string ElemName
        {
            // The name is fixed at "0", and assignments are discarded.
            get => "0";
            set { }
        }

        protected override void DrawName(Graphics g, Point current) =>
            PreviousTextBrush = TextBrush;

        protected override void DrawValue(Graphics g, Point current)
        {
        }

        protected override void DrawSymbolComment(Graphics g, Point current)
        {
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // RightHandElement.CloneImpl requires this instance and copies the comment onto it.
            clone = new Section(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand> { new SectionCmd(Tail.Value, fName, LineNumber) };
            }
        }
    }
}
