namespace Eco.Gameplay.Civics
{
    using System;
    using Eco.Shared.Localization;

    /// <summary>An effect of a law section or an executive action.</summary>
    public abstract class LegalAction
    {
        /// <summary>Whether this action is, or holds, an action of the type.</summary>
        public virtual bool ContainsAction(Type type) => type.IsInstanceOfType(this);

        public virtual LocString Description() => this.GetType().GetLocDisplayName();

        public override string ToString() => this.Description();
    }
}
