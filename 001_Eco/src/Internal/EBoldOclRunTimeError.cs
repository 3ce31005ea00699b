namespace Eco.Internal
{
    using System;

    /// <summary>An error while an expression is evaluated.</summary>
    public class EBoldOclRunTimeError : EBoldOCLError
    {
        /// <summary>An error with a message.</summary>
        public EBoldOclRunTimeError(string message) : base(message)
        {
        }

        /// <summary>An error with a message format and its arguments.</summary>
        public EBoldOclRunTimeError(string message, object[] args, ErrorOptions options) : base(message, args, options)
        {
        }

        /// <summary>An error that wraps another exception.</summary>
        public EBoldOclRunTimeError(string message, object[] args, Exception inner, ErrorKind kind) : base(message, args, inner, kind)
        {
        }
    }
}
