/*
 * Configures arg1 and the result name for MOV-type elements. Both accept registers, register plus
 * offset and indirect use, and only arg1 also accepts constants.
 */
namespace MelbeDor.Elements
{
    /// <summary>
    /// Abstract superclass for MOV and MODU
    /// </summary>
    public abstract class MovBase : OneArgBase
    {
        #region Public Constructors

        public MovBase(LadderDiagramCtrl par)
            : base(par)
        {
            arg1.TypeEnable.Register = true;
            arg1.TypeEnable.Constant = true;
            arg1.TypeEnable.RegisterAndOffset = true;
            arg1.ModifierEnable.Indirect = true;

            fName.TypeEnable.Register = true;
            fName.TypeEnable.RegisterAndOffset = true;
            fName.ModifierEnable.Indirect = true;
        }

        #endregion Public Constructors
    }
}
