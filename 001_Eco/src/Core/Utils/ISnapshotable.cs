namespace Eco.Core.Utils
{
    using System.Collections.Generic;

    /// <summary>A collection that can hand out a copy of its items, to be read while the collection changes.</summary>
    public interface ISnapshotable<T>
    {
        ICollection<T> Snapshot { get; }
    }
}
