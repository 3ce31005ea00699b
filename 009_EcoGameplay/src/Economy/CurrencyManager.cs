namespace Eco.Gameplay.Economy
{
    using System.Collections.Generic;

    /// <summary>The currencies of the world; the server's own, the first, always stands.</summary>
    public static class CurrencyManager
    {
        static readonly List<Currency> currencies = new List<Currency> { new Currency("Credit") };

        public static IReadOnlyList<Currency> Currencies => currencies;

        /// <summary>The server's own currency, which admins hand out.</summary>
        public static Currency DefaultCurrency => currencies[0];
    }
}
