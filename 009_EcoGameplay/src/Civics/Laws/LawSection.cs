namespace Eco.Gameplay.Civics.Laws
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A part of a law: when one of its triggering game actions happens, its effects apply.</summary>
    public class LawSection
    {
        /// <summary>The game action types that trigger the section.</summary>
        public List<Type> Triggers { get; set; } = new List<Type>();
        public List<LegalAction> Effects { get; set; } = new List<LegalAction>();

        /// <summary>Whether an action of one of the types (or a type derived from one) triggers the section.</summary>
        public bool TriggeredBy(IEnumerable<Type> actionTypes) => this.Triggers.Any(trigger => actionTypes.Any(type => type.IsAssignableFrom(trigger)));

        public override string ToString() => $"On {string.Join(", ", this.Triggers.Select(t => t.Name))}: {string.Join(", ", this.Effects)}";
    }
}
