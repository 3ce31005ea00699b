namespace Eco.Core.Utils.Threading
{
    using System;

    /// <summary>How the <see cref="Plugins.PluginManager"/> runs an <see cref="Plugins.Interfaces.IWorkerPlugin"/>: once, or again each time it returns.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WorkerAttribute : Attribute
    {
        public bool Repeatable { get; set; } = true;
    }
}
