namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System;

    /// <summary>Marks a class whose chat-command methods the chat manager registers at start.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ChatCommandHandlerAttribute : Attribute
    {
    }
}
