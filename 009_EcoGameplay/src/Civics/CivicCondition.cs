namespace Eco.Gameplay.Civics
{
    using System;
    using System.Runtime.CompilerServices;
    using Eco.Core.Properties;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Serialization;

    /// <summary>Says which civic actions a constitutional rule covers: those whose element is an <see cref="AppliesToType"/>, narrowed by the condition's settings.</summary>
    [Serialized]
    public abstract class CivicCondition
    {
        /// <summary>The kind of civic object the rule covers.</summary>
        public abstract Type AppliesToType { get; }

        public virtual LocString Description() => this.AppliesToType.GetLocDisplayName().Pluralize();
        public virtual LocString DescribeAction() => Localizer.Do($"change {this.Description()}");
        public virtual LocString DescribeActionPresentParticiple() => Localizer.Do($"changing {this.Description()}");

        /// <summary>Whether the rule covers <paramref name="action"/> of <paramref name="user"/>: by default, when it proposes an <see cref="AppliesToType"/>.</summary>
        public virtual bool PassesCondition(User user, CivicAction action) => (action as IProposableContainer)?.Element is object element && this.AppliesToType.IsInstanceOfType(element);

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) => this.FirePropertyChanged(propertyName);
    }
}
