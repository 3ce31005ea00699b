namespace Eco.Core.Plugins
{
    using System;

    /// <summary>How the <see cref="PluginManager"/> runs an <see cref="Interfaces.IWorkerPlugin"/>: once, or again each time it returns.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WorkerAttribute : Attribute
    {
        public bool Repeatable { get; set; } = true;
    }
}
