namespace Eco.Gameplay.Civics
{
    /// <summary>Where a proposable is in its life.</summary>
    public enum ProposableState
    {
        Draft,
        Active,
        Finished,
        Removed,
    }
}
