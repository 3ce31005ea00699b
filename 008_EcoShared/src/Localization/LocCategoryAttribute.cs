namespace Eco.Shared.Localization
{
    using System;
    using System.ComponentModel;

    /// <summary>The category a property is listed under in a settings grid; its name is localized.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocCategoryAttribute : CategoryAttribute
    {
        public LocCategoryAttribute(string category) : base(category) { }

        protected override string GetLocalizedString(string value) => Localizer.DoStr(value);
    }
}
