namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A value sampled over time into one line of a graph; ToString names the line.</summary>
    public interface IGraphable
    {
        /// <summary>The value now.</summary>
        double Value { get; }
    }
}
