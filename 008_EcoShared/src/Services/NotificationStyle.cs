namespace Eco.Shared.Services
{
    /// <summary>How a message sent to a user is shown.</summary>
    public enum NotificationStyle
    {
        Chat,
        Info,
        Error,
    }
}
