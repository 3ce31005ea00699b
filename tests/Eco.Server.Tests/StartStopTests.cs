using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

// Each test starts a server under Mono; run them one at a time so their start-up times hold on a busy machine.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Eco.Server.Tests
{
    public class StartStopTests
    {
        [Fact]
        public void ExitOnStdinSavesShutsDownAndReportsOverIpc()
        {
            using var server = new ServerRun("-consoleIPC");
            server.WaitFor($"#IPC#SERVER_INITIALIZATION_FINISHED {{\"Port\":{server.Port}}}");
            Assert.Contains("Initializing NetworkManager", server.Output);
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("Shutdown finished", server.Output);
            Assert.Contains("#IPC#SERVER_SHUTDOWN", server.Output);
            Assert.True(Directory.Exists(Path.Combine(server.Folder, "Storage")));
            Assert.NotEmpty(Directory.GetDirectories(Path.Combine(server.Folder, "Backup")));
        }

        [Fact]
        public void WithoutRunFolderFailsWithExitCode1000()
        {
            using var server = new ServerRun("-consoleIPC", withRunFolder: false);
            Assert.Equal(1000 & 0xFF, server.WaitForExit()); // the OS keeps the low byte of the exit code
            Assert.Contains("#IPC#SERVER_INITIALIZATION_FAILED", server.Output);
            Assert.Contains("Could not find the required files", server.Output);
        }

        [Fact]
        public void TakenPortFailsWithAddressUnavailableAndTestReports()
        {
            var taken = new TcpListener(IPAddress.Loopback, ServerRun.FreePort());
            taken.Start();
            try
            {
                using var server = new ServerRun("-consoleIPC -testmode=ci", port: ((IPEndPoint)taken.LocalEndpoint).Port);
                Assert.Equal(1000 & 0xFF, server.WaitForExit()); // the OS keeps the low byte of the exit code
                Assert.Contains("#IPC#SERVER_ADDRESS_UNAVAILABLE", server.Output);
                foreach (var report in new[] { "AutomatedTestReport.log", "AutomatedFULLTestReport.log", "AutomatedRESULTSONLYTestReport.log" })
                    Assert.StartsWith("Server failed to start", File.ReadAllText(Path.Combine(server.Folder, "Dump", report)));
            }
            finally { taken.Stop(); }
        }

        [Fact]
        public void SigtermShutsDownGracefully()
        {
            using var server = new ServerRun("");
            server.WaitFor("Saving world done");
            Process.Start("kill", $"-TERM {server.Process.Id}").WaitForExit();
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("Shutdown finished", server.Output);
        }

        [Fact]
        public void ExitOfParentProcessShutsDown()
        {
            using var parent = Process.Start(new ProcessStartInfo("sleep", "120") { UseShellExecute = false });
            using var server = new ServerRun($"-parentPID {parent.Id}");
            server.WaitFor("Saving world done");
            parent.Kill();
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("Parent process exited, shutting down.", server.Output);
            Assert.Contains("Shutdown finished", server.Output);
        }
    }
}
