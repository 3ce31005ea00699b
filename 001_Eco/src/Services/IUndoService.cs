namespace Eco.Services
{
    /// <summary>Undo blocks and transactions.</summary>
    public interface IUndoService
    {
        /// <summary>Starts a transaction.</summary>
        void StartTransaction();

        /// <summary>Commits the innermost transaction.</summary>
        void CommitTransaction();

        /// <summary>Rolls the innermost transaction back.</summary>
        void RollbackTransaction();
    }

    /// <summary>A block of undoable changes.</summary>
    public interface IUndoBlock
    {
        /// <summary>The block's name.</summary>
        string Name { get; }
    }

    /// <summary>A list of undo blocks.</summary>
    public interface IUndoBlockList : System.Collections.IEnumerable
    {
        /// <summary>Number of blocks.</summary>
        int Count { get; }
    }
}
