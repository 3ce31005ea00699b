using Xunit;

namespace Eco.Server.Tests
{
    public class ServerWindowTests
    {
        /// <summary>Under an X display (CI runs the tests in xvfb-run) the window opens with a tab per plugin category and closes when the server stops.</summary>
        [Fact]
        public void WindowOpensWithCategoryTabsAndClosesOnExit()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            using var server = new ServerRun("", gui: true);
            server.WaitFor("Server window open, tabs: ");
            Assert.Contains("Network", server.Output.Substring(server.Output.IndexOf("Server window open")));
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("Shutdown finished", server.Output);
        }
    }
}
