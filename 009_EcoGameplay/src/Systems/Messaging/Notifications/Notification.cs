namespace Eco.Gameplay.Systems.Messaging.Notifications
{
    using System;
    using Eco.Shared.Localization;
    using Eco.Shared.Services;

    /// <summary>A message that reached a user.</summary>
    public class Notification
    {
        public Notification(LocString text, NotificationCategory category, NotificationStyle style)
        {
            this.Text     = text;
            this.Category = category;
            this.Style    = style;
        }

        public LocString Text { get; }
        public NotificationCategory Category { get; }
        public NotificationStyle Style { get; }
        public DateTime Time { get; } = DateTime.UtcNow;

        public override string ToString() => this.Text;
    }
}
