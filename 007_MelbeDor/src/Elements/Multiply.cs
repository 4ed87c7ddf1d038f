/*
 * A multiply element with a result address and two operands. All three accept the
 * register-plus-offset form, and the element offers a differentiated form. It compiles to a single
 * MultiplyCmd built from the tail flag, the three arguments, the line number and RightHandDifu.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	public sealed class Multiply : InsertDrainF1A3
		{
		public Multiply (LadderDiagramCtrl par)
			: base (par)
			
			{
			fHasDifferentiatedForm = true;
			fName.TypeEnable.RegisterAndOffset = true;
			SV.TypeEnable.RegisterAndOffset = true;
			SV2.TypeEnable.RegisterAndOffset = true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of result");
			ArgumentNames.Add("1st operand");
			ArgumentNames.Add("2nd operand");
			}
		
		protected override object CloneImpl(object clone)
			{
			// Must be called with null. A new Multiply is built here and base.CloneImpl copies
			// state into it, so passing in an existing object throws.
			if (clone != null)
				{
				throw new ApplicationException("clone != null");
				}
			clone = new Multiply (this.ParentDiagram);
			return base.CloneImpl (clone);
			}

		public override List<PlcCommand> CommandList
			{
			get
				{
				return new List<PlcCommand> (new PlcCommand[] { new MultiplyCmd(Tail.Value, fName, SV, SV2, LineNumber, RightHandDifu) });
				}
			}
		}
	}
