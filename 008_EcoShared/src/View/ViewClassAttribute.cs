using System;

namespace Eco.Shared.View
{
    /// <summary>Marks a class with the <see cref="ViewClassFlags"/> that say how clients show it.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public abstract class ViewClassAttribute : Attribute
    {
        public abstract ViewClassFlags Flags { get; }
    }
}
