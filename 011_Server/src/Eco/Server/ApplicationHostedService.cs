/*
 * Runs the server inside a .NET generic host. StartAsync reads the command line, starts the
 * server, then leaves it running on a background task. It also links stop requests from plugins
 * and from an optional parent process to the host's stop. StopAsync fires shutdown hooks and hands
 * back that task, so the host waits for the run to finish.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Eco.Shared.Utils;
using Microsoft.Extensions.Hosting;
using Eco.Shared.Localization;


namespace Eco.Server;

public class ApplicationHostedService : IHostedService
{
    private readonly IHostApplicationLifetime hostApplicationLifetime;
    private Task appTask; // Task on which app will be running
    public ApplicationHostedService(IHostApplicationLifetime hostApplicationLifetime)
    {
        this.hostApplicationLifetime = hostApplicationLifetime;
    }

    /// <summary>Start server with passed command-line arguments, handle exceptions.</summary>
    /// <exception cref="Exception">Unhandled exception during startup/runtime</exception>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        CommandLine.SetCmdLine(Environment.GetCommandLineArgs());

        StartupInfo startupInfo = StartupInfo.FromCommandLine();
        // A plugin that asks the server to stop (PluginManager.Controller.FireShutdown) stops the host.
        Eco.Core.PluginManager.OnFireShutdown = _ => hostApplicationLifetime.StopApplication();

        if (!await Startup.StartAsync(startupInfo)) // if startup failed, stop the application
        {
            // Setting this exit code here matters because StopAsync later copies
            // Environment.ExitCode into MainClass.ExitCode, which becomes the process result.
            Environment.ExitCode = 1000;
            await Startup.StopAsync();
            // appTask is still null on this path, so the StopAsync that follows returns at once
            // without firing shutdown hooks.
            hostApplicationLifetime.StopApplication();
            return;
        }

        // The task is stored rather than awaited, so StartAsync returns and the host can finish
        // starting while the server keeps running.
        appTask = Startup.RunAsync(hostApplicationLifetime, startupInfo); // app will be running on this task

        // This only happens when a numeric parentPID argument is given; a missing or non-numeric
        // value skips the parent watch.
        if (int.TryParse(CommandLine.GetValueArg("parentPID"), out int parentPID))
        {
            CloseWithParent(parentPID);

        }
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        // This runs before the null check, so a failed startup's exit code is carried over as
        // well.
        MainClass.ExitCode = Environment.ExitCode;
        if (appTask == null)
            return Task.CompletedTask;
        ShutdownHooks.FireShutdown();
        // The host awaits this task, up to the ShutdownTimeout configured in MainClass.
        return appTask;
    }
    private void CloseWithParent(int parentPID)
    {
        try
        {
            Process parent = Process.GetProcessById(parentPID);
            // Without this, .NET never raises Exited.
            parent.EnableRaisingEvents = true;
            parent.Exited += (x, y) =>
            {
                Log.WriteLine(Localizer.DoStr("Parent process exited, shutting down."));
                hostApplicationLifetime.StopApplication();
            };
        }
        catch (Exception e)
        {
            // GetProcessById throws when no such process is running, so a parent already gone
            // means stopping right away.
            Log.WriteLine(Localizer.Do($"Can't get parent process with ID: {parentPID}. Seems it already exited, shutting down. Error message: {e.Message}"));
            hostApplicationLifetime.StopApplication();
        }
    }
}
