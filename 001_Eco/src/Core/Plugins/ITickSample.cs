namespace Eco.Core.Plugins
{
    /// <summary>The timings of one tick of a plugin.</summary>
    public interface ITickSample
    {
        /// <summary>Seconds the whole tick took.</summary>
        double TimeTotal { get; set; }
    }
}
