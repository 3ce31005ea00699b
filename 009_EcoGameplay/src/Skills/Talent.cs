namespace Eco.Gameplay.Skills
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Utils;

    /// <summary>A perk a user picks in a skill; talents come in groups that the user sees as one.</summary>
    public abstract class Talent
    {
        static readonly Lazy<Dictionary<Type, Talent>> talents = new Lazy<Dictionary<Type, Talent>>(() =>
            typeof(Talent).DerivedTypes().Where(t => t.GetConstructor(Type.EmptyTypes) != null).ToDictionary(t => t, t => (Talent)Activator.CreateInstance(t)));

        /// <summary>One instance of every talent, by its type.</summary>
        public static IReadOnlyDictionary<Type, Talent> TypeToTalent => talents.Value;

        /// <summary>The <see cref="TalentGroup"/> item type the talent belongs to.</summary>
        public abstract Type TalentGroupType { get; }
    }
}
