/*
 * Bridges Microsoft.Extensions.Logging into the server's log. The builder extension registers a
 * singleton provider, and the provider makes one logger per category. Each logger formats the
 * message, prefixes it with the category, and routes it by level to the matching server log call.
 */
namespace Eco.Core.Utils.Logging
{
    using System;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging;

    public static class EcoMicrosoftLoggerExtensions
    {
        /// <summary>Writes what libraries log through Microsoft.Extensions.Logging to the server's log.</summary>
        public static ILoggingBuilder AddEcoMicrosoftLogger(this ILoggingBuilder builder)
        {
            builder.Services.AddSingleton<ILoggerProvider, EcoLoggerProvider>();
            return builder;
        }

        sealed class EcoLoggerProvider : ILoggerProvider
        {
            public ILogger CreateLogger(string categoryName) => new EcoLogger(categoryName);
            public void Dispose() { }
        }

        sealed class EcoLogger : ILogger
        {
            readonly string category;
            public EcoLogger(string category) { this.category = category; }

            public IDisposable BeginScope<TState>(TState state) => null;
            /// <summary>
            /// Every level except None counts as enabled, so this logger drops nothing itself.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                var message = new LocString($"[{this.category}] {formatter(state, exception)}");
                // Error and Critical go to the error log, with the exception when one is given.
                // Warning goes to the warning log, and Trace, Debug and Information go to debug.
                // For example, Information text from category "Db" is logged as debug "[Db] text".
                if (logLevel >= LogLevel.Error) { if (exception != null) Eco.Shared.Utils.Log.WriteError(message, exception); else Eco.Shared.Utils.Log.WriteErrorLine(message); }
                else if (logLevel == LogLevel.Warning) Eco.Shared.Utils.Log.WriteWarningLine(message);
                else Eco.Shared.Utils.Log.Debug(message);
            }
        }
    }
}
