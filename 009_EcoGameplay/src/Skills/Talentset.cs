namespace Eco.Gameplay.Skills
{
    using System;
    using System.Collections.Generic;

    /// <summary>The talents a user has.</summary>
    public class Talentset
    {
        public HashSet<Type> Talents { get; set; } = new HashSet<Type>();
    }
}
