/*
 * Adds an admin-only chat command that fills the calling user's stomach.
 */
namespace Eco.Gameplay.Players.Food
{
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;

    /// <summary>Commands about eating.</summary>
    [ChatCommandHandler]
    public static class FoodChatCommands
    {
        [ChatCommand("Fills your stomach.", ChatAuthorizationLevel.Admin)]
        public static void Eat(User user)
        {
            // Sets calories to the maximum of 3000 rather than adding to them.
            user.Stomach.Calories = Stomach.MaxCalories;
            user.MsgLoc($"You ate your fill: {user.Stomach.Calories} calories.");
        }
    }
}
