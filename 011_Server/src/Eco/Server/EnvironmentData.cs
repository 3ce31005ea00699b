using Eco.Shared.Utils;
using System;

namespace Eco.Server;
public static class EnvironmentData
{
    /// <summary>Whether we can present UI for the user (GUI and interactive console input). Mono always reports UserInteractive false, so an X display counts too.</summary>
    public static bool IsInteractive => (Environment.UserInteractive || Environment.GetEnvironmentVariable("DISPLAY").IsSet()) && !CommandLine.GetValuelessArg("nogui");
}
