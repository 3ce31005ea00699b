/*
 * Wraps an object so a property grid lists only its browsable properties, each shown through a
 * translating wrapper. The base descriptor comes from the target's own type description provider.
 * GetProperties filters by the given attributes and wraps each result. GetPropertyOwner and the
 * wrapper's Owner both hand back the target, so reads, writes and resets land on the wrapped
 * object whether the grid passes the target or this descriptor.
 */
namespace Eco.Server.UI.Utils
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Eco.Shared.Localization;

    /// <summary>
    /// Shows an object in a settings grid: only its browsable properties, with names, descriptions and
    /// categories in the current language. Edits go to the object itself.
    /// </summary>
    public class LocalizedFilteredTypeDescriptor : CustomTypeDescriptor
    {
        public object Target { get; }

        public LocalizedFilteredTypeDescriptor(object target) : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target)) => this.Target = target;

        public override PropertyDescriptorCollection GetProperties() => this.GetProperties(null);

        /// <summary>
        /// A null attributes array, which the parameterless overload passes, falls back to
        /// browsable properties only; a caller's own array replaces that filter rather than adding
        /// to it.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => new PropertyDescriptorCollection(
            TypeDescriptor.GetProperties(this.Target, attributes ?? new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>().Select(p => new Localized(p)).ToArray<PropertyDescriptor>());

        public override object GetPropertyOwner(PropertyDescriptor pd) => this.Target;

        /// <summary>A property shown in the current language; a value set through the wrapper reaches the wrapped object.</summary>
        class Localized : PropertyDescriptor
        {
            readonly PropertyDescriptor inner;

            public Localized(PropertyDescriptor inner) : base(inner) => this.inner = inner;

            /// <summary>
            /// The grid may pass this descriptor instead of the target as the component; unwrapping
            /// it here keeps the inner descriptor from being called on the wrong object.
            /// </summary>
            static object Owner(object component) => component is LocalizedFilteredTypeDescriptor d ? d.Target : component;

            public override string DisplayName => Localizer.DoStr(this.inner.DisplayName);
            /// <summary>
            /// A property with no description gives null, so it is replaced by an empty string
            /// before translation.
            /// </summary>
            public override string Description => Localizer.DoStr(this.inner.Description ?? string.Empty);
            public override string Category => Localizer.DoStr(this.inner.Category);
            public override Type ComponentType => this.inner.ComponentType;
            public override bool IsReadOnly => this.inner.IsReadOnly;
            public override Type PropertyType => this.inner.PropertyType;
            public override TypeConverter Converter => this.inner.Converter;
            public override bool CanResetValue(object component) => this.inner.CanResetValue(Owner(component));
            public override object GetValue(object component) => this.inner.GetValue(Owner(component));
            public override void ResetValue(object component) => this.inner.ResetValue(Owner(component));
            public override void SetValue(object component, object value) => this.inner.SetValue(Owner(component), value);
            public override bool ShouldSerializeValue(object component) => this.inner.ShouldSerializeValue(Owner(component));
        }
    }
}
