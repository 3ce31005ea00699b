namespace Eco.Gameplay.Civics
{
    using Eco.Shared.Localization;

    /// <summary>Prevents the action that triggered the law.</summary>
    [LocDisplayName("Prevent")]
    public class Prevent_LegalAction : LegalAction
    {
    }
}
