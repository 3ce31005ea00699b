namespace Eco.UmlRt.Impl
{
    using System;

    /// <summary>The simple type of a .NET enum: one literal per enum member, in declaration order.</summary>
    public class EnumerationType : SimpleType, IEnumerationType
    {
        private readonly EnumerationLiteralCollection literals = new EnumerationLiteralCollection();

        /// <summary>Sets the type system and the enum type; reads its members as literals.</summary>
        public EnumerationType(EcoTypeSystem typeSystem, Type enumType) : base(typeSystem, enumType)
        {
            foreach (object value in Enum.GetValues(enumType))
            {
                literals.Add(new EnumerationLiteral(Enum.GetName(enumType, value), value));
            }
        }

        /// <summary>The literals.</summary>
        public IEnumerationLiteralCollection Literals => literals;

        /// <inheritdoc/>
        protected override string GetUmlClassName() => "Enumeration";
    }
}
