namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>A registered chat command: the method it runs and where it hangs.</summary>
    public class ChatCommand
    {
        public ChatCommand(MethodInfo method, ChatCommandAttribute attribute)
        {
            this.Method    = method;
            this.Attribute = attribute;
        }

        public MethodInfo Method { get; }
        public ChatCommandAttribute Attribute { get; }
        public string Name => this.Method.Name;
        /// <summary>The parent command's name; null for a root command.</summary>
        public string ParentName => (this.Attribute as ChatSubCommandAttribute)?.Parent;
        public string ShortCut => this.Attribute.ShortCut;
        public string HelpText => this.Attribute.HelpText;
        public ChatAuthorizationLevel Level => this.Attribute.Level;
        public List<ChatCommand> SubCommands { get; } = new List<ChatCommand>();

        /// <summary>Whether the command is typed as <paramref name="word"/>, by name or shortcut, in any case.</summary>
        public bool Matches(string word) => string.Equals(this.Name, word, StringComparison.OrdinalIgnoreCase) || string.Equals(this.ShortCut, word, StringComparison.OrdinalIgnoreCase);

        /// <summary>How the command is typed, with its arguments.</summary>
        public string Usage => "/" + (this.ParentName != null ? this.ParentName + " " : string.Empty) + this.Name + " " + string.Join(", ",
            this.Method.GetParameters().Where(p => !ChatManager.IsCallerParameter(p)).Select(p => p.IsOptional ? $"[{p.Name}]" : p.Name));
    }
}
