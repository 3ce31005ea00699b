namespace Eco.Internal
{
    using System;
    using System.Globalization;

    /// <summary>
    /// An error in an OCL expression. The message is a format with arguments; by convention the
    /// first argument is the character offset in the expression where the error lies.
    /// </summary>
    public class EBoldOCLError : Exception
    {
        /// <summary>How the error is handled.</summary>
        public enum ErrorOptions
        {
            /// <summary>Passed on to the caller.</summary>
            None,

            /// <summary>Handled where it is raised.</summary>
            HandleLocally
        }

        /// <summary>The kind of a wrapped error.</summary>
        public enum ErrorKind
        {
            /// <summary>No particular kind.</summary>
            None
        }

        private readonly string fFormat;
        private readonly object[] fArgs;
        private string fMessage;

        /// <summary>An error with a message.</summary>
        public EBoldOCLError(string message) : this(message, new object[0], ErrorOptions.None)
        {
        }

        /// <summary>An error with a message format and its arguments.</summary>
        public EBoldOCLError(string message, object[] args, ErrorOptions options) : base(message)
        {
            fFormat = message;
            fArgs = args ?? new object[0];
            Options = options;
        }

        /// <summary>An error that wraps another exception.</summary>
        public EBoldOCLError(string message, object[] args, Exception inner, ErrorKind kind) : base(message, inner)
        {
            fFormat = message;
            fArgs = args ?? new object[0];
            Kind = kind;
        }

        /// <summary>The expression the error was found in.</summary>
        public string OCL { get; set; }

        /// <summary>How the error is handled.</summary>
        public ErrorOptions Options { get; }

        /// <summary>The kind of a wrapped error.</summary>
        public ErrorKind Kind { get; }

        /// <summary>The message's arguments.</summary>
        public object[] Args
        {
            get { return fArgs; }
        }

        /// <summary>The character offset of the error in the expression, or -1 when not known.</summary>
        public int Position
        {
            get { return fArgs.Length > 0 && fArgs[0] is int pos ? pos : -1; }
        }

        /// <summary>The message format filled in with the arguments.</summary>
        public override string Message
        {
            get
            {
                if (fMessage == null)
                {
                    FixError();
                }
                return fMessage;
            }
        }

        /// <summary>Fills the message format in with the arguments.</summary>
        public void FixError()
        {
            try
            {
                fMessage = fArgs.Length > 0 ? string.Format(CultureInfo.CurrentCulture, fFormat, fArgs) : fFormat;
            }
            catch (FormatException)
            {
                fMessage = fFormat;
            }
        }
    }
}
