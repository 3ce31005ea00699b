/*
 * Routes integration-test output to three sinks: a colored console line, a lazily created
 * "integration_test" file log and, optionally, the main server log. Failures are also recorded on
 * the current TestRunner's logger, whose exception and message lists grow in step. Also holds
 * small checks for a user's connection and for name blacklisting.
 */
using System;
using System.Linq;
using Eco.Core.Utils;
using Eco.Core.Utils.IO;
using Eco.Core.Utils.Logging;
using Eco.Gameplay.Players;
using Eco.Plugins.Networking;
using Eco.Shared.Localization;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Framework;
public static class Helpers
{
    private static ILogWriter integrationTestsLog;

    private static ILogWriter FileLog => integrationTestsLog ??= NLogManager.GetLogWriter("integration_test");

    internal static void WriteColoredLine(ConsoleColor color, string message)
    {
        // Color set, write and reset run in one posted callback, so they stay together on the
        // console context.
        ConsoleSynchronizationContext.Instance.Post((_) =>
        {
            Console.ForegroundColor = color;
            Console.WriteLine(message);
            Console.ResetColor();
        }, null);
    }

    public static bool CheckIfUserIsOnline(User user, bool logInfo = false)
    {
        // A user with no client counts as online, so tests without a connected client are never
        // stopped here.
        if (user.Client is null) { return true; }
        if (logInfo && !user.Client.Connected)
        {
            AddToTestLog(new InvalidOperationException(), "The user has disconnected");
            WriteMessage("User disconnected - Stopping current test.", ConsoleColor.Cyan);
        }
        return user.Client.Connected;
    }

    public static void Log(Exception e, string msg)
    {
        string message = msg + " - " + e.ToStringPretty();
        AddToTestLog(e, message);
        WriteMessage(message, ConsoleColor.Red);
    }

    /// <summary>
    /// Only the last dotted segment of the type name is appended, e.g. "A.B.Widget" adds "Widget".
    /// </summary>
    public static void Log(Exception e, Type t, string msg) => Log(e, msg + t.ToString().Split('.').Last());

    public static void Success(long elapsedMS, string msg)
    {
        WriteMessage(msg + $"{elapsedMS}ms", ConsoleColor.Green);
    }

    private static void WriteMessage(string msg, ConsoleColor color)
    {
        WriteColoredLine(color, msg);
        FileLog.Write(msg);
        if (CommandLine.GetValuelessArg("addTestLogsToMainLog"))
        {
            Eco.Shared.Utils.Log.Write(Localizer.NotLocalizedStr(msg));
        }
    }

    private static void AddToTestLog(Exception e, string message)
    {
        // With no current runner or logger, nothing is recorded.
        var logger = TestRunner.Current?.TestLogger;
        logger?.Exceptions.Add(e);
        logger?.ExceptionMessage.Add(message);
    }

    public static bool IgnoreThisObject(string objname, string[] blacklist)
    {
        foreach (var item in blacklist)
        {
            if (objname.Contains(item)) { return true; }
        }
        return false;
    }
}
