namespace Eco.Shared.Serialization
{
    using System;

    /// <summary>Marks a collection that is saved as the list of its items and loaded by adding them back one by one.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class SerializedAsEnumerableAttribute : Attribute { }
}
