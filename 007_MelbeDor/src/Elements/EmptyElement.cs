/*
 * Fills a blank ladder cell with every neighbour link disabled, and its Save writes nothing.
 */
using System.IO;

namespace MelbeDor.Elements
{
	/// <summary>
	/// 空白を表す LadderElement です。
	/// 貼り付け時の空白のコピーに利用されます。
	/// </summary>
	public class EmptyElement : LadderElement
	{
		public EmptyElement(LadderDiagramCtrl par)
			: base(par)
		{
            this.NeighBourEnabled = new bool[4];
        }

		public override void Save(BinaryWriter bw)
		{
		}
	}
}
