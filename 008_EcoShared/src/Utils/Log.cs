namespace Eco.Shared.Utils
{
    using System;
    using System.Threading;
    using Eco.Shared.Localization;

    /// <summary>The server log. Lines go to <see cref="Writer"/>, or to the console until one is set.</summary>
    public static class Log
    {
        static int errorCount;
        static int warningCount;

        /// <summary>The writer that receives every line.</summary>
        public static ILogWriter Writer { get; set; }

        public static void Write(LocString message)             => Send(w => w.Write(message), message);
        public static void WriteLine(LocString message)         => Write(new LocString(message + Environment.NewLine));
        public static void WriteWarningLine(LocString message)  { Interlocked.Increment(ref warningCount); Send(w => w.WriteWarning(message + Environment.NewLine), message); }
        public static void WriteErrorLine(LocString message)    { Interlocked.Increment(ref errorCount); Send(w => w.WriteError(message + Environment.NewLine), message); }
        public static void WriteErrorLineLocStr(string message)            => WriteErrorLine(Localizer.DoStr(message));
        public static void WriteErrorLineLoc(FormattableString message)    => WriteErrorLine(Localizer.Do(message));
        public static void WriteWarningLineLocStr(string message)          => WriteWarningLine(Localizer.DoStr(message));
        public static void Debug(string message)                => Writer?.Debug(message);

        /// <summary>Logs an error with its exception; with <paramref name="stackTrace"/> false only the exception's message is added.</summary>
        public static void WriteError(LocString message, Exception exception, bool stackTrace = true) =>
            WriteErrorLine(new LocString(message + ": " + (stackTrace ? exception.ToStringPretty() : exception.Message)));

        public static void WriteException(Exception exception) => WriteErrorLine(new LocString(exception.ToStringPretty()));

        /// <summary>Logs how many errors and warnings were logged since the start.</summary>
        public static void WriteErrorsSummary() => WriteLine(new LocString($"{errorCount} errors and {warningCount} warnings were logged."));

        static void Send(Action<ILogWriter> action, string message)
        {
            if (Writer != null) action(Writer);
            else Console.Write(message);
        }
    }
}
