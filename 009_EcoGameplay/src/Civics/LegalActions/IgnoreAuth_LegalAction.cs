namespace Eco.Gameplay.Civics
{
    using Eco.Shared.Localization;

    /// <summary>Lets the action happen where its user is not authorized.</summary>
    [LocDisplayName("Ignore Authorization")]
    public class IgnoreAuth_LegalAction : LegalAction
    {
    }
}
