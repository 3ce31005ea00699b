namespace Eco.Gameplay.Systems.Messaging.Chat
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;

    /// <summary>Takes the chat lines users send and runs the chat commands among them.</summary>
    public interface IChatManager
    {
        /// <summary>Registers the chat commands of a class that carries no [ChatCommandHandler].</summary>
        void AddCommandHandler(Type handlerType);

        /// <summary>Every registered command, sub-commands included.</summary>
        IEnumerable<ChatCommand> GetAllCommands();

        /// <summary>Handles a chat line as it arrives from <paramref name="user"/>: a line starting with '/' runs a command, any other is said to everyone online.</summary>
        Task ReceiveChatAsync(User user, string line);
    }
}
