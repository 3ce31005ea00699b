/*
 * Holds the server's process entry point. Main sets the console to UTF-8 and logs any unhandled
 * exception. It then builds a generic host whose hosted service is ApplicationHostedService and
 * blocks until the host stops. The exit code it returns is the value
 * ApplicationHostedService.StopAsync writes into ExitCode.
 */
namespace Eco.Server
{
    using System;
    using System.IO;
    using System.Text;
    using Eco.Plugins.Networking;
    using Eco.Shared.Utils;
    using Eco.Gameplay.Economy;
    using Eco.Shared;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Eco.Shared.Serialization;
    using Newtonsoft.Json;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Eco.Shared.Localization;

    public static class MainClass
    {
        /// <summary>
        /// This stays 0 unless StopAsync copies a nonzero Environment.ExitCode here before Main
        /// returns.
        /// </summary>
        public static int ExitCode = 0;

        /// <summary>Entry point of the Server</summary>
        private static int Main(string[] args)
        {
            Console.InputEncoding = Encoding.UTF8;
            Console.OutputEncoding = Encoding.UTF8;
            // This handler only logs; it does not stop the runtime from terminating.
            AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
            
            try
            {
                var host = new HostBuilder()
                    .ConfigureHostConfiguration(configHost =>
                    {
                        configHost.SetBasePath(Directory.GetCurrentDirectory());
                    })
                    .ConfigureAppConfiguration((hostContext, configApp) =>
                    {
                        configApp.SetBasePath(Directory.GetCurrentDirectory());
                    })
                    .ConfigureServices((hostContext, services) =>
                    {
                        services.AddLogging();
                        services.AddHostedService<ApplicationHostedService>();
                        services.AddOptions<HostOptions>()
                            .Configure(opts =>
                            {
                                // This gives StopAsync up to ten minutes to let the server task
                                // finish before the host stops waiting.
                                opts.ShutdownTimeout = TimeSpan.FromMinutes(10);
                            });
                    })
                    .Build();

                // Run blocks through StartAsync, the running server and StopAsync, so ExitCode is
                // set by the time it returns.
                host.Run();
            }
            catch (Exception e)
            {
                Log.WriteError(Localizer.DoStr("Unhandled error"), e);
                // After logging, the exception is rethrown, so in that case Main does not return
                // ExitCode.
                throw;
            }
            return ExitCode;
        }

        private static void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.WriteException((Exception)e.ExceptionObject);
        }
    }
}
