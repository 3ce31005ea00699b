/*
 * Wraps one proposable as a civic action. Its descriptions show the element's type, name and
 * declared public properties, read by reflection. Performing it registers the element and marks it
 * active.
 */
namespace Eco.Gameplay.Civics
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Eco.Shared.Localization;

    /// <summary>Puts a proposable in force in its settlement.</summary>
    public class CivicAction_Enact : CivicAction, IProposableContainer, IFullDescribable
    {
        public CivicAction_Enact(Proposable element) { this.Element = element; }

        public Proposable Element { get; }
        public string TableHeader => Localizer.Do($"{this.Element.GetType().GetLocDisplayName()}: {this.Element.Name}");

        public override LocString Description() => Localizer.Do($"Enact {this.Element.Description()}");
        /// <summary>
        /// Each property becomes a "name: value" line under the description, and any non-string
        /// sequence is joined with commas.
        /// </summary>
        public LocString FullDescribe() => Localizer.Do($"{this.Description()}\n{string.Join("\n", this.GetPropertyTables().Select(p => $"{p.Key}: {p.Value}"))}");

        /// <summary>The element's own public properties with their values.</summary>
        public IEnumerable<KeyValuePair<string, string>> GetPropertyTables() =>
            this.Element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Select(p => new KeyValuePair<string, string>(p.Name, p.GetValue(this.Element) is System.Collections.IEnumerable list && !(list is string) ? string.Join(", ", list.Cast<object>()) : p.GetValue(this.Element)?.ToString()));

        /// <summary>
        /// Activate adds an id only when the element is not registered yet, so enacting twice keeps
        /// one entry.
        /// </summary>
        public override void Perform() => CivicsRegistry.Activate(this.Element);
    }
}
