namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System;

    /// <summary>Makes a method a chat command, typed as "/MethodName args" (or "/shortcut args").</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ChatCommandAttribute : Attribute
    {
        public string HelpText { get; }
        public string ShortCut { get; }
        public ChatAuthorizationLevel Level { get; }

        public ChatCommandAttribute(string helpText, ChatAuthorizationLevel level = ChatAuthorizationLevel.User) : this(helpText, null, level) { }

        public ChatCommandAttribute(string helpText, string shortCut, ChatAuthorizationLevel level = ChatAuthorizationLevel.User)
        {
            this.HelpText = helpText;
            this.ShortCut = shortCut;
            this.Level    = level;
        }
    }
}
