using System.Diagnostics;
using System.Net.Sockets;
using Eco.Server.Tests;

// The tests set environment variables and the working folder, which the whole process shares.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Eco.Core.Tests
{
    /// <summary>One of the stand-in servers of stubs/servers, run with python3 on a free port.</summary>
    sealed class StandIn : IDisposable
    {
        readonly Process process;
        public int Port { get; } = ServerRun.FreePort();
        public string Url => $"http://127.0.0.1:{this.Port}";

        public StandIn(string name, string extraArgs = "")
        {
            var script = Path.GetFullPath(Path.Combine(Here(), "..", "..", "stubs", "servers", name, "server.py"));
            this.process = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {this.Port} {extraArgs}") { UseShellExecute = false });
            for (var i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", this.Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception($"stand-in {name} did not start");
        }

        static string Here([System.Runtime.CompilerServices.CallerFilePath] string file = "") => Path.GetDirectoryName(file);

        public void Dispose() { if (!this.process.HasExited) this.process.Kill(); }
    }
}
