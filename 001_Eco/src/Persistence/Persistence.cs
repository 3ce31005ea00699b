namespace Eco.Persistence
{
    using System;
    using System.Collections;
    using Eco.DataRepresentation;

    /// <summary>A query condition handed to a persistence mapper.</summary>
    [Serializable]
    public abstract class AbstractCondition
    {
    }

    /// <summary>The outcome of an update.</summary>
    [Serializable]
    public class UpdateResult
    {
        /// <summary>Whether the update failed.</summary>
        public virtual bool Failed => false;
    }

    /// <summary>An update refused because of conflicting changes.</summary>
    [Serializable]
    public class OptimisticLockingResult : UpdateResult
    {
        /// <summary>Sets the conflicting contents.</summary>
        public OptimisticLockingResult(ICollection conflicts)
        {
            Conflicts = conflicts ?? new ObjectContents[0];
        }

        /// <summary>The stored contents that conflict.</summary>
        public ICollection Conflicts { get; }

        /// <summary>Failed when there are conflicts.</summary>
        public override bool Failed => Conflicts.Count > 0;
    }

    /// <summary>The values an update expects to find in the database.</summary>
    [Serializable]
    public class OptimisticLockingPrecondition
    {
        /// <summary>The expected values.</summary>
        public Datablock Datablock { get; } = new Datablock();
    }
}
