namespace Eco.Shared.Localization
{
    using System;

    /// <summary>The description shown for a setting or type, to localize.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocDescriptionAttribute : Attribute
    {
        public string Description { get; }

        public LocDescriptionAttribute(string description) { this.Description = description; }
    }
}
