namespace Eco.Stats
{
    /// <summary>The world's recorded stats.</summary>
    public class StatInfoManager
    {
        public StatCategory Root { get; } = new StatCategory();
    }
}
