namespace Eco.Core.Plugins.Interfaces
{
    using System.Collections.Generic;

    /// <summary>A plugin showing live graphs in the server window.</summary>
    public interface IGraphPlugin
    {
        /// <summary>The graphs to draw, one chart each.</summary>
        IEnumerable<IGraph> Graphs { get; }
    }
}
