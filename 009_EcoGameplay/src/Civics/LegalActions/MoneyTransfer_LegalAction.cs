namespace Eco.Gameplay.Civics
{
    using Eco.Shared.Localization;

    /// <summary>Moves money between accounts.</summary>
    [LocDisplayName("Transfer Money")]
    public class MoneyTransfer_LegalAction : LegalAction
    {
    }
}
