/*
 * An exception whose message can be built with string.Format from string arguments, optionally
 * wrapping an inner exception.
 */
using System;

namespace ObleRel.Client
{
    public class InternalException : Exception
    {
        public InternalException(string message) : base(message)
        { }

        /// <summary>
        /// string.Format throws FormatException when the message uses a placeholder index beyond
        /// the given parameters, e.g. "{1}" with one argument.
        /// </summary>
        public InternalException(string message, params string[] parameters)
            : base(string.Format(message, parameters))
        { }

        public InternalException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public InternalException(string message, Exception innerException, params string[] parameters)
            : base(string.Format(message, parameters), innerException)
        { }
    }
}
