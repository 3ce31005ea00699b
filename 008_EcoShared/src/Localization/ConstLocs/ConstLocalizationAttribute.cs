namespace Eco.Shared.Localization.ConstLocs
{
    using System;

    /// <summary>Marks a class whose string constants are texts to localize.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConstLocalizationAttribute : Attribute
    {
        /// <summary>Whether each constant is split at its capitals ("SaltWater" becomes "Salt Water").</summary>
        public bool RemoveCamelCase { get; set; }
    }
}
