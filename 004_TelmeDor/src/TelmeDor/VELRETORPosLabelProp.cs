/*
 * Builds a new VELRETORPosLabel from an existing one by reading each listed property of the
 * original and assigning it to the new object. Size is not taken from the original. Any property
 * not assigned here keeps whatever the new object's constructor gave it. A null original throws
 * NullReferenceException when its first property is read.
 */
using AlnoTo;

namespace TelmeDor
{
	public class VELRETORPosLabelProp{
		/// <summary>
		/// Метод копирующий св-ва VELRETORPosLabel
		/// </summary>
		/// <param name="OriginalPosLabel">VELRETORPosLabel объекта из которого копируем</param>
		/// <returns>Возвращаем новый объект VELRETORPosLabel с скопированными св-ми</returns>
		public static VELRETORPosLabel CopyVELRETORPosLabelProp(VELRETORPosLabel OriginalPosLabel){
			VELRETORPosLabel NewVELRETORPosLabel = new VELRETORPosLabel(); 
			NewVELRETORPosLabel.Size = new System.Drawing.Size(2, 2);//тут просто что бы работал конструктор, на работу не влияет

			NewVELRETORPosLabel.EnabledGraph = OriginalPosLabel.EnabledGraph;
			// The Font reference is assigned as is, so both labels point to the same Font object.
			NewVELRETORPosLabel.Font = OriginalPosLabel.Font;
			NewVELRETORPosLabel.LengthAxisName = OriginalPosLabel.LengthAxisName;
			NewVELRETORPosLabel.LengthChannel = OriginalPosLabel.LengthChannel;
			NewVELRETORPosLabel.LengthFrac = OriginalPosLabel.LengthFrac;
			NewVELRETORPosLabel.LengthReal = OriginalPosLabel.LengthReal;
			NewVELRETORPosLabel.PropertyAny = OriginalPosLabel.PropertyAny;
			NewVELRETORPosLabel.PropertyBraked = OriginalPosLabel.PropertyBraked;
			NewVELRETORPosLabel.PropertyNoloop = OriginalPosLabel.PropertyNoloop;
			NewVELRETORPosLabel.PropertyRefOK = OriginalPosLabel.PropertyRefOK;
			NewVELRETORPosLabel.SignEnabled = OriginalPosLabel.SignEnabled;
			NewVELRETORPosLabel.TextAxis = OriginalPosLabel.TextAxis;
			NewVELRETORPosLabel.TextChannel = OriginalPosLabel.TextChannel;
			NewVELRETORPosLabel.TextUnit = OriginalPosLabel.TextUnit;
			NewVELRETORPosLabel.Value = OriginalPosLabel.Value;
			NewVELRETORPosLabel.WidthFullAxisName = OriginalPosLabel.WidthFullAxisName;
            NewVELRETORPosLabel.PropertyDiam = OriginalPosLabel.PropertyDiam;
            NewVELRETORPosLabel.VisibleDiam = OriginalPosLabel.VisibleDiam;

			// The copy is returned standalone. The caller must place it, size it and attach it
			// wherever it is to be shown.
			return NewVELRETORPosLabel;
		}
	}
}
