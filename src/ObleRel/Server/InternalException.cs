/*
 * An exception type whose constructors can build the message from a format string, optionally
 * wrapping an inner exception.
 */
using System;

namespace ObleRel.Server
{
    public class InternalException : Exception
    {
        public InternalException(string message) : base(message)
        { }
        /// <summary>
        /// The message goes through string.Format, so unmatched braces or too few parameters throw
        /// a FormatException instead.
        /// </summary>
        public InternalException(string message, params string[] parameters)
            : base(string.Format(message, parameters))
        { }

        public InternalException(string message, Exception innerException) : base(message, innerException)
        { }

        public InternalException(string message, Exception innerException, params string[] parameters)
            : base(string.Format(message, parameters), innerException)
        { }
    }
}
