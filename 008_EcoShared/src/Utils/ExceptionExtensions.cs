/*
 * Walks an exception and each of its inner exceptions, outermost first, writing each one's full
 * type name, message and stack trace into one text.
 */
namespace Eco.Shared.Utils
{
    using System;
    using System.Text;

    public static class ExceptionExtensions
    {
        /// <summary>The exception and each inner one, type, message and stack trace, outermost first.</summary>
        public static string ToStringPretty(this Exception exception)
        {
            var text = new StringBuilder();
            for (var e = exception; e != null; e = e.InnerException)
            {
                // The builder is empty only before the first exception, so the separator falls
                // only between entries.
                if (text.Length > 0) text.AppendLine("--- Inner exception ---");
                text.AppendLine($"{e.GetType().FullName}: {e.Message}");
                if (e.StackTrace != null) text.AppendLine(e.StackTrace);
            }
            return text.ToString();
        }
    }
}
