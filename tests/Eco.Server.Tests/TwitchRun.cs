/*
 * Runs the Twitch plugin inside the test process against ebs, a separate dotnet process on a free
 * loopback port. The constructor builds ebs if its dll is missing, starts it and waits until its
 * admin API answers. It then moves the current directory to a temporary folder, writes Twitch.eco
 * with the backend URL, creates the managers the plugin uses, and initializes and runs the plugin.
 * Tests drive ebs through its /admin endpoints to mark channels live, send viewer actions and read
 * the messages it received. Dispose shuts the plugin down, logs users out, kills ebs and restores
 * the directory.
 */
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using Eco.Core.Plugins;
using Eco.Core.Utils;
using Eco.Gameplay.Civics.Elections;
using Eco.Gameplay.Players;
using Eco.Gameplay.Settlements;
using Eco.Gameplay.Systems.Messaging.Chat;
using Eco.Integrations.Twitch;
using Eco.Plugins.Networking;
using Eco.Shared.Localization;
using Newtonsoft.Json.Linq;

namespace Eco.Server.Tests
{
    /// <summary>The Twitch plugin in a run folder of its own, pointed at the backend stand-in (stubs/servers/ebs) on a free port.</summary>
    sealed class TwitchRun : IDisposable
    {
        /// <summary>
        /// One client is shared by every run and every request.
        /// </summary>
        static readonly HttpClient http = new HttpClient();
        /// <summary>
        /// This is captured at field initialization, before the constructor changes the directory,
        /// so Dispose can put it back.
        /// </summary>
        readonly string previousFolder = Environment.CurrentDirectory;
        readonly Process ebs;
        readonly string ebsUrl;

        /// <summary>The backend stand-in's address.</summary>
        public string Url => this.ebsUrl;
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "eco-twitch-" + Guid.NewGuid().ToString("N"));
        public TwitchPlugin Plugin { get; }
        public ChatManager Chat { get; }

        public TwitchRun()
        {
            var stub = Path.Combine(ServerRun.RepoRoot(), "stubs", "servers", "ebs");
            var dll = Path.Combine(stub, "bin", "Debug", "net10.0", "ebs.dll");
            // The build runs only when the dll is missing, and the wait lasts at most five
            // minutes; its exit code is not checked.
            if (!File.Exists(dll)) Process.Start(new ProcessStartInfo("dotnet", $"build \"{stub}\"") { UseShellExecute = false }).WaitForExit(300000);
            this.ebsUrl = $"http://127.0.0.1:{ServerRun.FreePort()}";
            // Stdout is redirected and read asynchronously with no handler, so the output of ebs
            // is drained rather than shown.
            this.ebs = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {this.ebsUrl}") { UseShellExecute = false, RedirectStandardOutput = true });
            this.ebs.BeginOutputReadLine();
            // A refused connection surfaces from .Result as an AggregateException and counts as
            // not ready. If 20 seconds pass, ebs is killed before the TimeoutException is
            // rethrown, so it does not outlive the failed constructor.
            try { Wait(() => { try { return this.Get("/admin/channels") != null; } catch (AggregateException) { return false; } }); }
            catch (TimeoutException) { this.ebs.Kill(); throw; }

            Directory.CreateDirectory(Path.Combine(this.Folder, "Configs"));
            // The relative Configs/Twitch.eco below resolves against this folder.
            Environment.CurrentDirectory = this.Folder;
            File.WriteAllText("Configs/Twitch.eco", $"{{ \"BackendUrl\": \"{this.ebsUrl}\" }}");
            new StorageManager();
            new UserManager();
            // UserManager.Config is used only after new UserManager() above.
            UserManager.Config.Admins.Add("Admin");
            UserManager.RequireAuthentication = false;
            new NetworkManager();
            new ElectionManager();
            // Clears the static registrar of settlements, which would otherwise carry over between
            // runs in the same test process.
            Eco.Core.Systems.Registrars.Get<Settlement>().Clear();
            this.Plugin = new TwitchPlugin();
            // Initialize comes before Run, and the ChatManager is created only after the plugin is
            // running.
            this.Plugin.Initialize(new TimedTask(Localizer.DoStr("Twitch")));
            this.Plugin.Run();
            this.Chat = new ChatManager();
        }

        public static User LoggedIn(string name, string twitchId = null)
        {
            var user = UserManager.GetOrCreateUser(null, null, name);
            user.TwitchId = twitchId;
            UserManager.LogIn(user);
            return user;
        }

        /// <summary>
        /// A bool prints as True or False, so for example the query becomes ?live=True; .Result
        /// blocks, and EnsureSuccessStatusCode throws on a non-success status.
        /// </summary>
        public void SetLive(string channel, bool live) => http.PutAsync($"{this.ebsUrl}/admin/channels/{channel}/live?live={live}", null).Result.EnsureSuccessStatusCode();

        public JToken Get(string path) => JToken.Parse(http.GetStringAsync(this.ebsUrl + path).Result);

        /// <summary>The payloads of the messages of the method the stand-in received.</summary>
        public IEnumerable<JToken> Messages(string method) => this.Get("/admin/messages?method=" + method).Select(m => m["payload"]);

        /// <summary>Has the stand-in send the action to the game server, as a viewer's click would; gives the request id.</summary>
        public string SendAction(string channel, string invoker, string action, object request)
        {
            // actionData is sent as a JSON string inside the body, not as a nested object.
            var body = new JObject { ["channelId"] = channel, ["invokerId"] = invoker, ["actionName"] = action, ["actionData"] = JObject.FromObject(request).ToString() };
            var response = http.PostAsync(this.ebsUrl + "/admin/actions", new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result;
            // Casting a missing requestId to string gives null.
            return (string)JToken.Parse(response.Content.ReadAsStringAsync().Result)["requestId"];
        }

        /// <summary>Waits up to 20 seconds for the condition.</summary>
        public static void Wait(Func<bool> condition)
        {
            // The condition is checked before any sleep, so one already true returns at once;
            // after that it is checked every 200 ms.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(20)) throw new TimeoutException();
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            // The wait gives up after 10 seconds, and clean-up goes on either way.
            this.Plugin.ShutdownAsync().Wait(10000);
            // Online users are copied first so the loop does not run over a collection that LogOut
            // may change.
            UserManager.OnlineUsers.ToList().ForEach(UserManager.LogOut);
            if (!this.ebs.HasExited) this.ebs.Kill();
            // The directory is restored before the delete, since the folder is the current
            // directory until then.
            Environment.CurrentDirectory = this.previousFolder;
            try { Directory.Delete(this.Folder, true); } catch (IOException) { }
        }
    }
}
