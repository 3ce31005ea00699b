using Xunit;

namespace Eco.Server.Tests
{
    public class AnimalRunTests
    {
        /// <summary>The animal simulation spawns the default hares and foxes of a new world once its walkable ground is known, and they live on without errors.</summary>
        [Fact]
        public void ANewWorldGetsTheDefaultAnimalsAndRunsThem()
        {
            using var server = new ServerRun("");
            server.WaitFor("Spawned 20 Hare", 120);
            server.WaitFor("Spawned 4 Fox");
            Thread.Sleep(5000);
            server.Process.StandardInput.WriteLine("exit");
            Assert.True(server.WaitForExit() == 0, server.Output);
            Assert.Contains("0 errors and 0 warnings were logged", server.Output);
        }
    }
}
