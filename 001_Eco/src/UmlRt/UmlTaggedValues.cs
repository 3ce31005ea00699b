namespace Eco.UmlRt
{
    using System;

    /// <summary>Helpers for tagged-value text.</summary>
    public static class UmlTaggedValues
    {
        /// <summary>Reads a tagged value as a boolean ("true"/"false", any case; anything else is false).</summary>
        public static bool AsBool(string value)
        {
            return string.Equals(value?.Trim(), "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
