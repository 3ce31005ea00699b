namespace Eco.Shared.Localization
{
    using System;
    using System.ComponentModel;

    /// <summary>A display name that is shown as it is and not translated.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class NotLocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public NotLocalizedDisplayNameAttribute(string displayName) : base(displayName) { }
    }
}
