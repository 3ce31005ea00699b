namespace Eco.Gameplay.Objects
{
    using System;
    using System.Collections.Generic;

    /// <summary>The kinds of world objects the server knows.</summary>
    public interface IWorldObjectManager
    {
        /// <summary>Every world-object class, abstract ones included, by type name.</summary>
        IReadOnlyDictionary<string, Type> AllWorldObjectTypes { get; }
    }
}
