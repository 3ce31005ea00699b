namespace Eco.Shared.Localization
{
    using System;

    /// <summary>Marks a type whose member names and descriptions are texts to localize.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public class LocalizedAttribute : Attribute
    {
        public bool   Properties  { get; }
        public bool   ToString    { get; }
        public string Context     { get; }
        public bool   Inherited   { get; }

        public LocalizedAttribute(bool properties = true, bool toString = false, string context = "", bool inherited = false)
        {
            this.Properties = properties;
            this.ToString   = toString;
            this.Context    = context;
            this.Inherited  = inherited;
        }
    }
}
