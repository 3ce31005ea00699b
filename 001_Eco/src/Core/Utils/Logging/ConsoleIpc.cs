namespace Eco.Core.Utils.Logging
{
    /// <summary>
    /// Lines for a parent program that reads the server's standard output: one line per message,
    /// "#IPC#" then the message name, a space, and its JSON.
    /// </summary>
    public static class ConsoleIpc
    {
        public const string Prefix = "#IPC#";

        public static string FormatLine(string name, string json) => $"{Prefix}{name} {json}";
    }
}
