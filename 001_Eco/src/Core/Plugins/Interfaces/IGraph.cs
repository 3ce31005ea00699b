namespace Eco.Core.Plugins.Interfaces
{
    using System.Collections.Generic;

    /// <summary>One chart of an <see cref="IGraphPlugin"/>.</summary>
    public interface IGraph
    {
        /// <summary>The lines of the chart.</summary>
        IEnumerable<IGraphable> Series { get; }
    }
}
