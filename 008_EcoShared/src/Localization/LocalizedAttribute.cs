namespace Eco.Shared.Localization
{
    using System;

    /// <summary>Marks a type whose display name and member names are texts to localize.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public class LocalizedAttribute : Attribute
    {
        /// <summary>Whether the type's own display name is localized.</summary>
        public bool   LocalizeDisplayName    { get; }
        /// <summary>Whether the names of the type's properties (or an enum's values) are localized.</summary>
        public bool   LocalizePropertiesName { get; }
        /// <summary>The display name to use instead of the type name, when set.</summary>
        public string CustomDisplayName      { get; }
        /// <summary>Whether an enum's values are also localized in their plural form.</summary>
        public bool   ExtractPlurals         { get; }

        public LocalizedAttribute(bool localizeDisplayName = true, bool localizePropertiesName = true, string customDisplayName = "", bool extractPlurals = false)
        {
            this.LocalizeDisplayName    = localizeDisplayName;
            this.LocalizePropertiesName = localizePropertiesName;
            this.CustomDisplayName      = customDisplayName;
            this.ExtractPlurals         = extractPlurals;
        }
    }
}
