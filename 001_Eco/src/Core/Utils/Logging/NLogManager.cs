/*
 * Writes named logs straight to files. Each writer from GetLogWriter appends lines tagged with the
 * time and level to its own file under Logs, and it opens and closes the file on every write.
 */
namespace Eco.Core.Utils.Logging
{
    using System;
    using System.IO;
    using Eco.Shared.Utils;

    /// <summary>Log writers of their own, each writing to Logs/{name}.log.</summary>
    public static class NLogManager
    {
        /// <summary>A writer whose lines go, with their time, to Logs/{name}.log only.</summary>
        public static ILogWriter GetLogWriter(string name) => new FileLogWriter(Path.Combine("Logs", name + ".log"));

        class FileLogWriter : ILogWriter
        {
            readonly string path;

            public FileLogWriter(string path) => this.path = path;

            public void Write(string message) => this.Append("INFO", message);
            public void WriteWarning(string message) => this.Append("WARN", message);
            public void WriteError(string message) => this.Append("ERROR", message);
            /// <summary>
            /// Format arguments are applied only when some are given, so a message containing
            /// braces but no arguments is written as it is.
            /// </summary>
            public void Debug(string message, params object[] args) => this.Append("DEBUG", args.Length > 0 ? string.Format(message, args) : message);

            void Append(string level, string message)
            {
                // Locking the writer keeps lines from two threads on the same writer apart.
                // Separate writers made for the same name do not share this lock.
                lock (this)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(this.path));
                    File.AppendAllText(this.path, $"[{DateTime.Now:HH:mm:ss.fff}] [{level}] {message}{Environment.NewLine}");
                }
            }
        }
    }
}
