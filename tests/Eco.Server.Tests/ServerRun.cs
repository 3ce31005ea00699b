/*
 * Starts the server executable under mono as a child process in a new temporary folder with its
 * own loopback port, and gathers its stdout and stderr into one buffer that tests poll. The
 * constructor builds the folder, optionally with Mods, Configs and a Network.eco naming the port.
 * It then lets the caller add files, and starts the process with asynchronous reads. WaitFor polls
 * the buffer for a text, and WaitForExit waits for the process and for the end of stdout before it
 * returns the exit code. Dispose kills a process that is still running and deletes the folder.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Eco.Server.Tests
{
    /// <summary>The server started under Mono as a user would, in a run folder of its own.</summary>
    sealed class ServerRun : IDisposable
    {
        /// <summary>
        /// Both output handlers append here from pool threads, so every read and write locks this
        /// builder; stderr lines land among stdout lines in the order they arrive.
        /// </summary>
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// Set by the stdout handler when it sees the end-of-stream event, whose Data is null, so
        /// WaitForExit can tell that the last stdout line has been appended.
        /// </summary>
        readonly ManualResetEventSlim outputClosed = new ManualResetEventSlim();
        public Process Process { get; }
        public string Folder { get; }
        public int Port { get; }

        /// <summary>
        /// A port of 0 picks a free one. prepare runs after the folders exist and before the
        /// process starts, so any files it writes are in place at startup.
        /// </summary>
        public ServerRun(string args, bool withRunFolder = true, int port = 0, bool gui = false, Action<string> prepare = null)
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid().ToString("N"));
            this.Port = port == 0 ? FreePort() : port;
            Directory.CreateDirectory(this.Folder);
            if (withRunFolder)
            {
                Directory.CreateDirectory(Path.Combine(this.Folder, "Mods"));
                Directory.CreateDirectory(Path.Combine(this.Folder, "Configs"));
                File.WriteAllText(Path.Combine(this.Folder, "Configs", "Network.eco"), $"{{ \"GameServerPort\": {this.Port}, \"IPAddress\": \"127.0.0.1\" }}");
            }
            prepare?.Invoke(this.Folder);
            // The server's own build folder, with its binding redirects and packages.
            var exe = Path.Combine(RepoRoot(), "011_Server", "bin", "Debug", "Eco.Server.exe");
            // The exe path is quoted in case the repo root holds spaces; without gui, -nogui comes
            // before the caller's args.
            var info = new ProcessStartInfo("mono", $"\"{exe}\" {(gui ? "" : "-nogui")} {args}")
            {
                WorkingDirectory = this.Folder, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            this.Process = new Process { StartInfo = info };
            this.Process.OutputDataReceived += (_, e) => { if (e.Data == null) this.outputClosed.Set(); else lock (this.output) this.output.AppendLine(e.Data); };
            // Unlike stdout, stderr's null end marker is not filtered, so it adds one empty line
            // to the output.
            this.Process.ErrorDataReceived  += (_, e) => { lock (this.output) this.output.AppendLine(e.Data); };
            this.Process.Start();
            // The handlers were attached before Start; the asynchronous reads can only begin once
            // the process is running.
            this.Process.BeginOutputReadLine();
            this.Process.BeginErrorReadLine();
        }

        public string Output { get { lock (this.output) return this.output.ToString(); } }

        public void WaitFor(string text, int seconds = 60)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!this.Output.Contains(text))
            {
                // The loop ends when the text appears, or it throws on timeout or on process exit;
                // it checks every 100 ms.
                if (stopwatch.Elapsed.TotalSeconds > seconds || this.Process.HasExited && !this.Output.Contains(text))
                    throw new Exception($"'{text}' not seen. Output:\n{this.Output}");
                Thread.Sleep(100);
            }
        }

        public int WaitForExit(int seconds = 60)
        {
            if (!this.Process.WaitForExit(seconds * 1000)) throw new Exception("Server did not exit. Output:\n" + this.Output);
            // The timed wait can return before the redirected output handlers finish; this untimed
            // call waits for that processing too.
            this.Process.WaitForExit();
            this.outputClosed.Wait(TimeSpan.FromSeconds(10)); // Mono may still be delivering the last lines
            return this.Process.ExitCode;
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so going two folders up
        /// from tests/Eco.Server.Tests gives the repo root; the source tree must be present where
        /// the tests run.
        /// </summary>
        internal static string RepoRoot([System.Runtime.CompilerServices.CallerFilePath] string thisFile = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped straight away so the
            // server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!this.Process.HasExited) this.Process.Kill();
            // An IOException is swallowed, which leaves the folder behind.
            try { Directory.Delete(this.Folder, true); } catch (IOException) { }
        }
    }
}
