/*
 * An admin-only chat command that adds an amount of the default currency to a user's holdings,
 * then tells the user their new balance.
 */
namespace Eco.Gameplay.Economy.Money
{
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;

    /// <summary>Commands that hand out money.</summary>
    [ChatCommandHandler]
    public static class MoneyCommands
    {
        [ChatCommand("Gives the user an amount of the server's currency.", ChatAuthorizationLevel.Admin)]
        public static void SteamSale(User user, int amount)
        {
            var currency = CurrencyManager.DefaultCurrency;
            currency.AddMoney(user, amount);
            // The balance is read after the add, so it includes this amount: 50 held plus 20 shows
            // 70.
            user.MsgLoc($"You got {amount} {currency.Name}, and now hold {currency.GetBalance(user)}.");
        }
    }
}
