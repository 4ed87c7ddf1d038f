namespace MelbeDor.PlcInterpreter.HelperClasses
{
    /// <summary>
    /// Tail of the elements that always pass their result on. It cannot be switched off and
    /// writes nothing to the file.
    /// </summary>
    public class AlwaysTail : TailBase
    {
        public override bool Value
        {
            get { return true; }
            set { }
        }
    }
}
