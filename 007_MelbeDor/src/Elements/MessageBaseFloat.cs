/*
 * Sets the argument types shared by float message elements. The name and the first two arguments
 * accept constants, registers or a register plus an offset.
 */
namespace MelbeDor.Elements
{
    /// <summary>
    /// common superclass of message for double float (fkm, fcm)
    /// </summary>
    public abstract class MessageBaseFloat : MessageAndMessageFBase
    {
        /// <summary>
        /// Constructor for Xols 5
        /// </summary>
        public MessageBaseFloat(LadderDiagramCtrl par)
            : base(par)
        {
            fName.TypeEnable.Constant = true;
            fName.TypeEnable.Register = true;
            fName.TypeEnable.RegisterAndOffset = true;

            SV.TypeEnable.Constant = true;
            SV.TypeEnable.Register = true;
            SV.TypeEnable.RegisterAndOffset = true;

            SV2.TypeEnable.Constant = true;
            SV2.TypeEnable.Register = true;
            SV2.TypeEnable.RegisterAndOffset = true;

            // This is the only argument that differs from MessageBase: it accepts double constants
            // rather than plain constants, so a float value can be entered directly.
            SV3.TypeEnable.DoubleConstant = true;
            SV3.TypeEnable.Register = true;
            SV3.TypeEnable.RegisterAndOffset = true;
        }
    }
}
