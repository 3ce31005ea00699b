namespace Eco
{
    using System;

    /// <summary>Names the model of an object-space class.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class EcoSpaceAttribute : Attribute
    {
        /// <summary>Sets the model name.</summary>
        public EcoSpaceAttribute(string name)
        {
            Name = name;
        }

        /// <summary>The model name.</summary>
        public string Name { get; }
    }

    /// <summary>Includes a package (a type marked as a package) in an object space's model.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class EcoSpacePackageAttribute : Attribute
    {
        /// <summary>Sets the package type.</summary>
        public EcoSpacePackageAttribute(Type package)
        {
            Package = package;
        }

        /// <summary>The package type.</summary>
        public Type Package { get; }
    }
}
