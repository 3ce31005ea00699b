namespace Eco.Core.Plugins
{
    using System;

    /// <summary>Plugins with a lower priority are initialized first; the default is 0.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PriorityAttribute : Attribute
    {
        public int Priority { get; }

        public PriorityAttribute(int priority) { this.Priority = priority; }
    }
}
