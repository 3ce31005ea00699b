namespace Eco.Gameplay.Settlements
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Utils;
    using Eco.Shared.Localization;

    /// <summary>Where a settlement stands among others: the larger one it joined and the smaller ones that joined it.</summary>
    public class SettlementParentage
    {
        Settlement owner;
        readonly List<Settlement> children = new List<Settlement>();

        /// <summary>Raised when a settlement joins or leaves this one.</summary>
        public ThreadSafeAction OnChildrenChange { get; } = new ThreadSafeAction();

        public Settlement Parent { get; private set; }
        public IEnumerable<Settlement> ChildrenSettlements { get { lock (this.children) return this.children.ToArray(); } }

        public void Initialize(Settlement owner) => this.owner = owner;

        /// <summary>Makes the settlement a member of <paramref name="parent"/> (which must be larger), or of none when null.</summary>
        public void SetParent(Settlement parent)
        {
            var previous = this.Parent;
            if (previous == parent) return;
            this.Parent = parent;
            previous?.Parentage.RemoveChild(this.owner);
            parent?.Parentage.AddChild(this.owner);
        }

        void AddChild(Settlement child) { lock (this.children) this.children.Add(child); this.OnChildrenChange.Invoke(); }
        void RemoveChild(Settlement child) { lock (this.children) this.children.Remove(child); this.OnChildrenChange.Invoke(); }

        public LocString Description()
        {
            var parent = this.Parent != null ? Localizer.Do($"Part of {this.Parent.Name}.\n") : LocString.Empty;
            var members = this.children.Count > 0 ? Localizer.Do($"Members: {string.Join(", ", this.ChildrenSettlements.Select(s => s.Name))}\n") : LocString.Empty;
            return new LocString(parent + members);
        }
    }
}
