/*
 * Exception carrying a PosError code, which is normally prefixed to its message in brackets.
 */
using System;

namespace SolviTo.Pos
{

    public enum PosError
    {
        General = 1000,
        Parameters = 1001,
    }

    public class PosException : Exception
    {
        public PosError PosError { get; }

        public PosException(PosError code) : base("[" + code + "]")
        {
            PosError = code;
        }

        /// <summary>
        /// Unless skipCodeInMessage is set, code General with message "x" yields "[General] x".
        /// </summary>
        public PosException(PosError code, string message, bool skipCodeInMessage = false) : base(skipCodeInMessage
            ? message
            : "[" + code + "] " + message)
        {
            PosError = code;
        }
    }
}
