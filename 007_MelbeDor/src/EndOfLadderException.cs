/*
 * Declares a parameterless application exception with no extra message or data.
 */
using System;

namespace MelbeDor
{
    public class EndOfLadderException : ApplicationException
    {
        public EndOfLadderException() : base()
        {
        }
    }
}
