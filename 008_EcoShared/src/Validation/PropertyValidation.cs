namespace Eco.Shared.Validation
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>Checks a property's new value against its validation attributes.</summary>
    public static class PropertyValidation
    {
        /// <summary>Whether <paramref name="value"/> passes every <see cref="ValidationAttribute"/> of the property; else the first failure's message.</summary>
        public static bool ValidateProperty(object value, PropertyDescriptor property, out string message)
        {
            var failed = property.Attributes.OfType<ValidationAttribute>().FirstOrDefault(a => !a.IsValid(value));
            message = failed?.FormatErrorMessage(property.DisplayName);
            return failed == null;
        }
    }
}
