namespace Eco.Internal
{
    using System;

    /// <summary>An inconsistency inside the OCL compiler.</summary>
    public class EBoldOCLInternalError : EBoldOCLError
    {
        /// <summary>An error with a message.</summary>
        public EBoldOCLInternalError(string message) : base(message)
        {
        }

        /// <summary>An error with a message format and its arguments.</summary>
        public EBoldOCLInternalError(string message, object[] args, ErrorOptions options) : base(message, args, options)
        {
        }

        /// <summary>An error that wraps another exception.</summary>
        public EBoldOCLInternalError(string message, object[] args, Exception inner, ErrorKind kind) : base(message, args, inner, kind)
        {
        }
    }
}
