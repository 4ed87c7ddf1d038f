using System.Drawing;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Common superclass for regular messages
    /// </summary>
    public abstract class MessageBase : MessageAndMessageFBase
    {
        #region Public Constructors

        /// <summary>
        /// Constructor for Xols 5
        /// </summary>
        public MessageBase(LadderDiagramCtrl par)
            : base(par)
        {
            // The message number, channel index and arbitrary index each accept a constant, a
            // register, or a register plus offset.
            fName.TypeEnable.Constant = true;
            fName.TypeEnable.Register = true;
            fName.TypeEnable.RegisterAndOffset = true;

            SV.TypeEnable.Constant = true;
            SV.TypeEnable.Register = true;
            SV.TypeEnable.RegisterAndOffset = true;

            SV2.TypeEnable.Constant = true;
            SV2.TypeEnable.Register = true;
            SV2.TypeEnable.RegisterAndOffset = true;

            // The optional variable also accepts integer constants here, unlike the float variant,
            // which takes a double constant instead.
            SV3.TypeEnable.Constant = true;
            SV3.TypeEnable.Register = true;
            SV3.TypeEnable.RegisterAndOffset = true;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// MESSAGE will never calculate a value and not draw any line inside
        /// </summary>
        /// <param name="g"></param>
        /// <param name="current"></param>
        protected override void DrawValue(Graphics g, Point current)
        {
        }

        /// <summary>
        /// MESSAGE will never calculate a value
        /// </summary>
        /// <returns></returns>
        public override bool InvalidateValue()
        {
            // Always false, so a message element never reports a changed value that would need
            // redrawing.
            return false;
        }

        #endregion Protected Methods
    }
}
