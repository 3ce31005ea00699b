namespace Eco.Gameplay.Systems.Chat
{
    using Eco.Shared.Localization;
    using Eco.Shared.Services;

    /// <summary>Someone who chats and receives messages: a user or their player.</summary>
    public interface IChatClient
    {
        string Name { get; }

        /// <summary>Delivers a message to the client.</summary>
        void Msg(LocString message, NotificationStyle style = NotificationStyle.Chat);
    }
}
