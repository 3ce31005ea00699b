namespace Eco.Shared.Services
{
    /// <summary>Where a message sent to a user belongs.</summary>
    public enum NotificationCategory
    {
        Notifications,
        Chat,
    }
}
