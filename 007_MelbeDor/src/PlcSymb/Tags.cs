namespace PlcSymb
{
    /// <summary>
    /// Symbol type codes below zero; a type of zero or more is a bit number.
    /// </summary>
    public class Tags
    {
        public enum TagType
        {
            Int = -1,
            Float = -2,
            ConstFloat = -3,
            Const = -4
        }
    }
}
