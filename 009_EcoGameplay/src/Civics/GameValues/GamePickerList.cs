namespace Eco.Gameplay.Civics.GameValues
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Localization;
    using Eco.Shared.Utils;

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

        /// <summary>Picks, in place of the current picks, at least <paramref name="min"/> of the base type's types at random (all of them when there are fewer).</summary>
        public void Randomize(int min = 1)
        {
            var types = this.BaseType.DerivedTypes().OrderBy(_ => RandomUtil.Range(0, int.MaxValue)).ToList();
            this.Selected.Clear();
            this.Selected.AddRange(types.Take(RandomUtil.Range(Math.Min(min, types.Count), types.Count + 1)));
        }

        public bool Empty() => this.Selected.Count == 0;
        public IEnumerable<Type> GetTypes() => this.Selected;
        public IEnumerable<LocString> DescriptionList => this.Selected.Select(type => type.GetLocDisplayName());

        public override bool Equals(object obj) => obj is GamePickerList other && other.BaseType == this.BaseType && other.Selected.SequenceEqual(this.Selected);
        public override int GetHashCode() => this.BaseType.GetHashCode();
    }
}
