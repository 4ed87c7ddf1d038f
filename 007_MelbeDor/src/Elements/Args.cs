using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Interface for LadderElements with only one argument
    /// </summary>
    internal interface IArg1 : IIlPart
    {
        /// <summary>
        /// The first argument
        /// </summary>
        PlcArg SV { get; set; }
    }

    /// <summary>
    /// Interface for LadderElements with two arguments
    /// </summary>
    internal interface IArg2 : IIlPart
    {
        /// <summary>
        /// The first argument
        /// </summary>
        PlcArg SV { get; set; }

       
        /// <summary>
        /// returns true if the two objects have the same argument(s)
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        bool Compare(LadderElement le);
    }

    /// <summary>
    /// Interface for LadderElements with three arguments
    /// </summary>
    internal interface IArg3 : IArg2
    {
        /// <summary>
        /// The second argument
        /// </summary>
        PlcArg SV2 { get; set; }
    }

    /// <summary>
    /// Interface for LadderElements with four arguments
    /// </summary>
    internal interface IArg4 : IArg3
    {
        /// <summary>
        /// The third argument
        /// </summary>
        PlcArg SV3 { get; set; }
    }

    /// <summary>
    /// Interface for LadderElements with five arguments
    /// </summary>
    internal interface IArg5 : IArg4
    {
        /// <summary>
        /// The forth argument
        /// </summary>
        PlcArg SV4 { get; set; }
    }
}
