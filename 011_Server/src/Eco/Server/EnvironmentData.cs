using Eco.Shared.Utils;
using System;

namespace Eco.Server;
public static class EnvironmentData
{
    /// <summary>Whether we can present UI for the user (GUI and interactive console input)</summary>
    public static bool IsInteractive => Environment.UserInteractive && !CommandLine.GetValuelessArg("nogui");
}
