/*
 * Builds the MOV ladder element, which compiles to a single MovCmd carrying its tail value, result
 * name, operand SV, line number and RightHandDifu. The constructor sets which address forms each
 * argument accepts and replaces the popup labels. Cloning creates a fresh Mov for the base class
 * to populate.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
    /// <summary>
    /// MOV copies (conditionally) the content of one register to another, and may be followed
    /// </summary>
    public sealed class Mov : InsertDrainF1A2
    {
        #region Public Constructors

        public Mov(LadderDiagramCtrl par)
            : base(par)
        {
            SV.TypeEnable.Register = true;
            SV.TypeEnable.Constant = true;
            SV.TypeEnable.RegisterAndOffset = true;
            SV.ModifierEnable.Indirect = true;

            // Unlike the operand, the result address is not given Constant here, though it too
            // allows register plus offset and indirect use.
            fName.TypeEnable.Register = true;
            fName.TypeEnable.RegisterAndOffset = true;
            fName.ModifierEnable.Indirect = true;
            fHasDifferentiatedForm = true;
            // The labels replace any inherited ones. Index 0 labels the popup's name box and index
            // 1 its index box.
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override object CloneImpl(object clone)
        {
            // The caller must pass null; the new Mov is then filled by the base class.
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new Mov(ParentDiagram);
            return base.CloneImpl(clone);
        }

        #endregion Protected Methods

        /// <summary>
        /// Returns the command needed for MelbeDor
        /// </summary>
        public override List<PlcCommand> CommandList
        {
            get
            {
                // A new list is built on each read, so it reflects the current argument values.
                return new List<PlcCommand>
					{
						new MovCmd(Tail.Value, fName, SV, LineNumber, RightHandDifu)
					};
            }
        }
    }
}
