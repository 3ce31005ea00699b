namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System;

    /// <summary>Makes a method a sub-command of a parent chat command, typed as "/Parent MethodName args".</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ChatSubCommandAttribute : ChatCommandAttribute
    {
        public string Parent { get; }

        public ChatSubCommandAttribute(string parent, string helpText, ChatAuthorizationLevel level = ChatAuthorizationLevel.User) : this(parent, helpText, null, level) { }

        public ChatSubCommandAttribute(string parent, string helpText, string shortCut, ChatAuthorizationLevel level = ChatAuthorizationLevel.User) : base(helpText, shortCut, level)
        {
            this.Parent = parent;
        }
    }
}
