/*
 * Checks that a user saved in Storage/Users.json is loaded at start-up and written back on
 * shutdown. The test writes one user holding 7 logs, waits for initialization and the start-up
 * backup, then deletes the file before sending exit. The file found afterwards can only come from
 * the shutdown save.
 */
using Xunit;

namespace Eco.Server.Tests
{
    public class GameplayStartTests
    {
        [Fact]
        public void SavedUsersAndTheirItemsAreLoadedAndSavedAgain()
        {
            using var server = new ServerRun("-consoleIPC", prepare: folder =>
            {
                Directory.CreateDirectory(Path.Combine(folder, "Storage"));
                File.WriteAllText(Path.Combine(folder, "Storage", "Users.json"),
                    "[{\"Id\":4,\"Name\":\"Keeper\",\"Inventory\":{\"Toolbar\":{\"stacks\":[{\"Item\":{\"$type\":\"Eco.Mods.TechTree.LogItem, Eco.Gameplay\"},\"Quantity\":7}]}}}]");
            });
            server.WaitFor("#IPC#SERVER_INITIALIZATION_FINISHED");
            Assert.Contains("Chat: ", server.Output);
            server.WaitFor("Backup saved to"); // the start-up backup copies Storage after the IPC line
            // Deleting the file before exit ensures the file read below was written by the
            // shutdown save, not left over from preparation.
            File.Delete(Path.Combine(server.Folder, "Storage", "Users.json"));
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());

            var saved = File.ReadAllText(Path.Combine(server.Folder, "Storage", "Users.json"));
            // The input was compact JSON, but the saved file is matched with a space after each
            // colon, the formatting the server writes.
            Assert.Contains("\"Name\": \"Keeper\"", saved);
            Assert.Contains("Eco.Mods.TechTree.LogItem", saved);
            Assert.Contains("\"Quantity\": 7", saved);
        }
    }
}
