using Eco.Core.Plugins;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat;

namespace Eco.Gameplay.Tests
{
    /// <summary>The gameplay core as the server sets it up, in a run folder of its own: storage, users (with "Admin" as admin) and the chat.</summary>
    sealed class GameplayRun : IDisposable
    {
        readonly string previousFolder = Environment.CurrentDirectory;
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "eco-gameplay-" + Guid.NewGuid().ToString("N"));
        public ChatManager Chat { get; private set; }

        public GameplayRun()
        {
            Directory.CreateDirectory(this.Folder);
            Environment.CurrentDirectory = this.Folder;
            this.Restart();
        }

        /// <summary>Loads the save again, as a server start does.</summary>
        public void Restart()
        {
            new StorageManager();
            new UserManager();
            UserManager.Config.Admins.Add("Admin");
            this.Chat = new ChatManager();
        }

        public static User LoggedIn(string name)
        {
            UserManager.RequireAuthentication = false;
            var user = UserManager.GetOrCreateUser(null, null, name);
            UserManager.LogIn(user);
            return user;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = this.previousFolder;
            try { Directory.Delete(this.Folder, true); } catch (IOException) { }
        }
    }
}
