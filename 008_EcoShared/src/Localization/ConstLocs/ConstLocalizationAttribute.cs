namespace Eco.Shared.Localization.ConstLocs
{
    using System;

    /// <summary>Marks a class whose string constants are texts to localize.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConstLocalizationAttribute : Attribute
    {
        /// <summary>Whether a constant's text is split at its capitals before it is localized.</summary>
        public bool RemoveCamelCase { get; set; }
    }
}
