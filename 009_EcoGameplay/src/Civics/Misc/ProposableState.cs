namespace Eco.Gameplay.Civics.Misc
{
    /// <summary>Where a proposable (a civic object, a contract) is in its life.</summary>
    public enum ProposableState
    {
        Draft,
        /// <summary>Proposed by its drafter, waiting for the other side to take it up.</summary>
        Drafter,
        Active,
        Finished,
        Removed,
    }
}
