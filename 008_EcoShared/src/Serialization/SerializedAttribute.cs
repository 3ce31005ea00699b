namespace Eco.Shared.Serialization
{
    using System;

    /// <summary>Marks a class or member that is part of the save.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class SerializedAttribute : Attribute { }
}
