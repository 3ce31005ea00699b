namespace Eco.Gameplay.Civics
{
    using System;

    /// <summary>What a civic duty lets its holder do.</summary>
    [Flags]
    public enum CivicActionFlags
    {
        None = 0,
        Propose = 1,
        Vote = 2,
        PerformExecutiveActions = 4,
    }
}
