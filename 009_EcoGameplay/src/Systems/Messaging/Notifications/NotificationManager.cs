namespace Eco.Gameplay.Systems.Messaging.Notifications
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Services;
    using Eco.Shared.Utils;

    /// <summary>Sends messages to users; every second it also sends the aggregated messages that are due.</summary>
    public class NotificationManager : Singleton<NotificationManager>, IServerPlugin, IWorkerPlugin
    {
        public AggregatedNotifications AggregatedNotifications { get; } = new AggregatedNotifications();

        public string GetStatus()   => string.Empty;
        public string GetCategory() => Localizer.DoStr("Gameplay");

        /// <summary>Delivers a message to one user.</summary>
        public static void ServerMessageToPlayer(LocString message, User user, NotificationCategory category = NotificationCategory.Notifications, NotificationStyle style = NotificationStyle.Chat)
        {
            user.Receive(new Notification(message, category, style));
            Log.Debug($"To {user.Name}: {message}");
        }

        /// <summary>Delivers a message to every user online.</summary>
        public static void GlobalNotification(LocString message)
        {
            foreach (var user in UserManager.OnlineUsers) ServerMessageToPlayer(message, user, NotificationCategory.Notifications, NotificationStyle.Info);
            Log.WriteLine(message);
        }

        public async Task DoWork(CancellationToken token)
        {
            foreach (var (users, message) in this.AggregatedNotifications.GetAndClearReadyAggregatedMessages())
                users.ForEach(user => ServerMessageToPlayer(message, user));
            try { await Task.Delay(1000, token); } catch (TaskCanceledException) { }
        }
    }
}
