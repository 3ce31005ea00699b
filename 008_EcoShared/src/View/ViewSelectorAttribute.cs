using System;

namespace Eco.Shared.View
{
    /// <summary>Restricts a remote call or view member to the callers its <see cref="ViewSelectorFlags"/> select.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Class, Inherited = true)]
    public abstract class ViewSelectorAttribute : Attribute
    {
        public abstract ViewSelectorFlags Flags { get; }
    }
}
