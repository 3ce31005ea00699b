namespace Eco.Gameplay.Civics
{
    using System.Collections.Generic;

    /// <summary>A civic action about one proposable (a law, a district map…), which it shows as a table of its properties.</summary>
    public interface IProposableContainer
    {
        Proposable Element { get; }
        string TableHeader { get; }
        IEnumerable<KeyValuePair<string, string>> GetPropertyTables();
    }
}
