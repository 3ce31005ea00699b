using Xunit;

namespace Eco.Server.Tests
{
    /// <summary>The server window under an X display (CI runs the tests in xvfb-run), used with xdotool as a user would.</summary>
    public class ServerWindowTests
    {
        static bool HasDisplay => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));

        /// <summary>Places in the window, from its top left corner: the File menu and its items, the Network settings grid's port value,
        /// the menu after File (Route Probing's commands), the Dev tab and a part of its display text clear of the caret.</summary>
        const int FileX = 32, FileY = 13, OpenY = 36, SaveY = 58, PortX = 678, PortY = 182, CommandsX = 108, DevX = 181, TabsY = 41, TextX = 60, TextY = 100;

        static void AssertSoon(string file, string text)
        {
            for (var tries = 0; tries < 50 && !(File.Exists(file) && File.ReadAllText(file).Contains(text)); tries++) Thread.Sleep(100);
            Assert.Contains(text, File.ReadAllText(file));
        }

        /// <summary>The window opens with a tab per plugin category and closes when the server stops.</summary>
        [Fact]
        public void WindowOpensWithCategoryTabsAndClosesOnExit()
        {
            if (!HasDisplay) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open, tabs: ");
            Assert.Contains("Network", server.Output.Substring(server.Output.IndexOf("Server window open")));
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("Shutdown finished", server.Output);
        }

        /// <summary>A port typed into the settings grid above its [Range] is clamped, and the network plugin keeps it in its config file.</summary>
        [Fact]
        public void SettingsGridClampsAnEditAndThePluginSavesIt()
        {
            if (!HasDisplay) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open");
            var window = XUser.Window("Eco Server");
            XUser.Click(window, PortX, PortY);
            XUser.Click(window, PortX, PortY);
            XUser.Xdotool("key ctrl+a");
            XUser.Enter("70000");
            AssertSoon(Path.Combine(server.Folder, "Configs", "Network.eco"), "\"GameServerPort\": 65535");
        }

        /// <summary>File > Save writes the selected plugin's config file; File > Open reads another into the plugin, which saves it.</summary>
        [Fact]
        public void FileSaveWritesAndFileOpenReadsThePluginsConfig()
        {
            if (!HasDisplay) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open");
            var config = Path.Combine(server.Folder, "Configs", "Network.eco");
            File.Delete(config);
            var window = XUser.Window("Eco Server");
            XUser.Click(window, FileX, FileY);
            XUser.Click(window, FileX + 30, SaveY);
            AssertSoon(config, $"\"GameServerPort\": {server.Port}");

            var other = Path.Combine(server.Folder, "other.eco");
            File.WriteAllText(other, "{ \"Description\": \"read back\" }");
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)); // Mono's file dialog opens there
            XUser.Click(window, FileX, FileY);
            XUser.Click(window, FileX + 30, OpenY);
            XUser.Window("Open");
            XUser.Enter(other);
            AssertSoon(config, "\"Description\": \"read back\"");
        }

        /// <summary>A display tab's text refreshes by itself: Route Probing's page shows its tick count moving on.</summary>
        [Fact]
        public void DisplayTabTextRefreshes()
        {
            if (!HasDisplay) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open");
            var window = XUser.Window("Eco Server");
            XUser.Click(window, DevX, TabsY);
            // Blank, then the first text, then a refreshed one.
            var seen = new HashSet<string>();
            for (var tries = 0; tries < 40 && seen.Count < 3; tries++, Thread.Sleep(250))
                seen.Add(Convert.ToBase64String(XUser.Pixels(window, TextX, TextY, 300, 45)));
            Assert.Equal(3, seen.Count);
        }

        /// <summary>A plugin's command menu item runs its command: Route Probing > Re-Scan rebuilds the route cache, so the next save writes it.</summary>
        [Fact]
        public void CommandMenuItemRunsThePluginsCommand()
        {
            if (!HasDisplay) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open");
            Thread.Sleep(1000); // the route cache's first full build, after the quick one of a new world
            var saved = Path.Combine(server.Folder, "Storage", "RouteProbing.json");
            File.Delete(saved); // written again only once the cache changes
            var window = XUser.Window("Eco Server");
            XUser.Click(window, CommandsX, FileY);
            XUser.Click(window, CommandsX + 14, OpenY);
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("\"RegionID\"", File.ReadAllText(saved));
        }

        /// <summary>Closing the window stops the server as `exit` does: the world is saved and the exit code is 0.</summary>
        [Fact]
        public void ClosingTheWindowSavesAndStopsTheServer()
        {
            if (!HasDisplay) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open");
            var saved = Path.Combine(server.Folder, "Storage", "Time.json");
            File.Delete(saved);
            XUser.Close(XUser.Window("Eco Server"));
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("Shutdown finished", server.Output);
            Assert.True(File.Exists(saved));
        }
    }
}
