// Stand-in for the Borland.Delphi runtime's metadata attributes (unit names, method kinds,
// alias types, resource-key strings, identifiers). They only record metadata.
namespace Borland.Delphi
{
    using global::System;

    /// <summary>Records the unit a class belongs to.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TUnitNameAttribute : Attribute
    {
        /// <summary>Records the unit name.</summary>
        public TUnitNameAttribute(string unitName)
        {
            UnitName = unitName;
        }

        /// <summary>The unit name.</summary>
        public string UnitName { get; }
    }

    /// <summary>Records the runtime type an alias type stands for.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TAliasTypeAttribute : Attribute
    {
        /// <summary>Records the aliased type.</summary>
        public TAliasTypeAttribute(Type aliasType)
        {
            AliasType = aliasType;
        }

        /// <summary>The aliased type.</summary>
        public Type AliasType { get; }
    }

    /// <summary>Marks a static method that takes its class reference as Self.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TMethodAttribute : Attribute
    {
        /// <summary>Records the method kind as a number.</summary>
        public TMethodAttribute(uint kind)
        {
            Kind = kind;
        }

        /// <summary>Records the method kind as a number.</summary>
        public TMethodAttribute(int kind) : this((uint)kind)
        {
        }

        /// <summary>Records the method kind.</summary>
        public TMethodAttribute(EntryKind kind) : this((uint)kind)
        {
        }

        /// <summary>Records the method kind.</summary>
        public TMethodAttribute(TMethodKind kind) : this((uint)kind)
        {
        }

        /// <summary>Records the method kind.</summary>
        public TMethodAttribute(MethodKind kind) : this((uint)kind)
        {
        }

        /// <summary>The method kind.</summary>
        public uint Kind { get; }
    }

    /// <summary>Method kinds, as numbers (4 = static method taking its class as Self).</summary>
    public enum EntryKind : uint
    {
        /// <summary>A static method with a class reference as Self.</summary>
        STATIC_METHOD = 4
    }

    /// <summary>Method kinds, as named by the runtime's type information.</summary>
    public enum TMethodKind : uint
    {
        /// <summary>A class procedure (static method with a class reference as Self).</summary>
        mkClassProcedure = 4
    }

    /// <summary>Method kinds.</summary>
    public enum MethodKind : uint
    {
        /// <summary>A static method with a class reference as Self.</summary>
        Static = 4
    }

    /// <summary>Marks a constant that holds a resource key.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TResourceKeyStringAttribute : Attribute
    {
    }

    /// <summary>Records the original identifier of a member.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TIdentifierAttribute : Attribute
    {
        /// <summary>Records the identifier.</summary>
        public TIdentifierAttribute(string name)
        {
            Name = name;
        }

        /// <summary>The identifier.</summary>
        public string Name { get; }
    }
}
