namespace Eco.Gameplay.Civics.GameValues
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;

    /// <summary>Types picked from those derived from a base type (game actions, items…).</summary>
    public class GamePickerList
    {
        public GamePickerList(Type baseType) { this.BaseType = baseType; }

        public Type BaseType { get; }
        public List<Type> Selected { get; } = new List<Type>();

        /// <summary>Picks the type, which must derive from the base type.</summary>
        public GamePickerList Add(Type type)
        {
            if (!this.BaseType.IsAssignableFrom(type)) throw new ArgumentException(Localizer.Do($"{type.Name} is no {this.BaseType.Name}."));
            if (!this.Selected.Contains(type)) this.Selected.Add(type);
            return this;
        }

        public bool Empty() => this.Selected.Count == 0;
        public IEnumerable<Type> GetTypes() => this.Selected;
        public IEnumerable<LocString> DescriptionList => this.Selected.Select(type => type.GetLocDisplayName());

        public override bool Equals(object obj) => obj is GamePickerList other && other.BaseType == this.BaseType && other.Selected.SequenceEqual(this.Selected);
        public override int GetHashCode() => this.BaseType.GetHashCode();
    }
}
