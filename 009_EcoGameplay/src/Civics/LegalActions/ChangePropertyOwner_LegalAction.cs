namespace Eco.Gameplay.Civics
{
    using Eco.Shared.Localization;

    /// <summary>Gives property to another owner.</summary>
    [LocDisplayName("Change Property Owner")]
    public class ChangePropertyOwner_LegalAction : LegalAction
    {
    }
}
