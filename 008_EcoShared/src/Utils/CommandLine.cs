namespace Eco.Shared.Utils
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The process's command line. Arguments start with '-' (or '/'); a value follows as "-name=value"
    /// or as the next argument; names match without regard to case.
    /// </summary>
    public static class CommandLine
    {
        static string[] args = Array.Empty<string>();

        /// <summary>Sets the arguments to read; the first one is the program itself when it comes from <see cref="Environment.GetCommandLineArgs"/>.</summary>
        public static void SetCmdLine(string[] cmdLine) => args = cmdLine ?? Array.Empty<string>();

        /// <summary>The value given to an argument, or null when the argument is not there or has no value.</summary>
        public static string GetValueArg(string name)
        {
            for (var i = 0; i < args.Length; i++)
            {
                if (!TryGetName(args[i], out var argName, out var value) || !argName.Equals(name, StringComparison.OrdinalIgnoreCase)) continue;
                if (value != null) return value;
                // An absolute path ("/...") after the argument is its value, not a switch.
                return i + 1 < args.Length && (args[i + 1].StartsWith("/") || !TryGetName(args[i + 1], out _, out _)) ? args[i + 1] : null;
            }
            return null;
        }

        /// <summary>Whether a switch is given.</summary>
        public static bool GetValuelessArg(string name)
        {
            foreach (var arg in args)
                if (TryGetName(arg, out var argName, out _) && argName.Equals(name, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        static bool TryGetName(string arg, out string name, out string value)
        {
            name = value = null;
            if (string.IsNullOrEmpty(arg) || arg.Length < 2 || (arg[0] != '-' && arg[0] != '/') || char.IsDigit(arg[1])) return false;
            var body = arg.TrimStart('-', '/');
            var equals = body.IndexOf('=');
            name  = equals < 0 ? body : body.Substring(0, equals);
            value = equals < 0 ? null : body.Substring(equals + 1);
            return true;
        }
    }
}
