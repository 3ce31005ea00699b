namespace Eco.ObjectRepresentation
{
    /// <summary>What an element holds.</summary>
    public enum ContentType
    {
        /// <summary>A simple value.</summary>
        Primitive = 0,
        /// <summary>An object.</summary>
        ObjectType = 1,
        /// <summary>An object.</summary>
        ctObject = ObjectType,
        /// <summary>A reference to an object (a single association end).</summary>
        ctObjectReference = 2,
        /// <summary>A list.</summary>
        List = 3,
        /// <summary>A list.</summary>
        ctCollection = List,
        /// <summary>A type.</summary>
        TypeType = 4,
    }
}
