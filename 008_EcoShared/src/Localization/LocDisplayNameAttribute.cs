namespace Eco.Shared.Localization
{
    using System;

    /// <summary>The name shown for a type or member, to localize.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocDisplayNameAttribute : Attribute
    {
        public string Name { get; }

        public LocDisplayNameAttribute(string name) { this.Name = name; }
    }
}
