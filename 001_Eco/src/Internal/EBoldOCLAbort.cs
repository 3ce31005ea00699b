namespace Eco.Internal
{
    using System;

    /// <summary>An error that stops the parse or check of an expression.</summary>
    public class EBoldOCLAbort : EBoldOCLError
    {
        /// <summary>An error with a message.</summary>
        public EBoldOCLAbort(string message) : base(message)
        {
        }

        /// <summary>An error with a message format and its arguments.</summary>
        public EBoldOCLAbort(string message, object[] args, ErrorOptions options) : base(message, args, options)
        {
        }

        /// <summary>An error that wraps another exception.</summary>
        public EBoldOCLAbort(string message, object[] args, Exception inner, ErrorKind kind) : base(message, args, inner, kind)
        {
        }
    }
}
