namespace Eco.Internal
{
    using System;
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>
    /// The undo service. Before each change made through the undoable cache it records the value
    /// the member had, in the current undo block and, inside a transaction, in the transaction's
    /// own space, so a rollback can put every changed member back.
    /// </summary>
    [TUnitName("Eco.Internal.BoldUndoHandler")]
    public class TBoldUndoHandler : EcoSpacePartWithTypeSystem, IUndoService, IUndohandler
    {
        private readonly List<TBoldFreeStandingValueSpace> fTransactionSpaces = new List<TBoldFreeStandingValueSpace>();

        /// <summary>Sets the model; the cache is set before activation.</summary>
        public TBoldUndoHandler(IEcoTypeSystem TypeSystem) : base(TypeSystem)
        {
            UndoList = new TBoldUndoBlockList(this);
            RedoList = new TBoldUndoBlockList(this);
        }

        /// <summary>The cache changes are recorded from and put back into.</summary>
        public ICache Cache { get; set; }

        /// <summary>Gives the element views of cached objects.</summary>
        public IObjectRepresentationProvider ObjectRepresentationProvider { get; set; }

        /// <summary>The undo blocks, oldest first.</summary>
        public TBoldUndoBlockList UndoList { get; }

        /// <summary>The redo blocks.</summary>
        public TBoldUndoBlockList RedoList { get; }

        /// <summary>Whether changes are recorded or replayed.</summary>
        public TBoldUndoState State { get; private set; }

        /// <summary>Whether a transaction is open.</summary>
        public bool InTransaction => fTransactionSpaces.Count > 0;

        /// <summary>Opens a transaction; transactions nest, and each records the values members had when it started.</summary>
        public void StartTransaction()
        {
            fTransactionSpaces.Add(new TBoldFreeStandingValueSpace());
        }

        /// <summary>Closes a transaction, keeping its changes.</summary>
        public void CommitTransaction()
        {
            if (!InTransaction)
            {
                throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(Units.UndoConst), "Eco.Internal.UndoConst:sUnmatchedCallToCommitTransaction"));
            }
            fTransactionSpaces.RemoveAt(fTransactionSpaces.Count - 1);
        }

        /// <summary>Ends the innermost transaction and puts back the values members had when it started.</summary>
        public void RollbackTransaction()
        {
            if (!InTransaction)
            {
                throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(Units.UndoConst), "Eco.Internal.UndoConst:sUnmatchedCallToRollbackTransaction"));
            }
            TBoldFreeStandingValueSpace space = fTransactionSpaces[fTransactionSpaces.Count - 1];
            fTransactionSpaces.RemoveAt(fTransactionSpaces.Count - 1);
            Restore(space, TBoldUndoState.busUndoing);
        }

        /// <summary>Refuses block operations while a transaction is open.</summary>
        public void EnsureNotInTransaction()
        {
            if (InTransaction)
            {
                throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(Units.UndoConst), "Eco.Internal.UndoConst:sCannotCommit"));
            }
        }

        /// <summary>Starts a named block: the changes that follow are recorded in it.</summary>
        public void SetCheckPoint(string blockName)
        {
            EnsureNotInTransaction();
            if (string.IsNullOrEmpty(blockName))
            {
                throw new ArgumentException(Borland.Delphi.Units.System.LoadResString(typeof(Units.UndoConst), "Eco.Internal.UndoConst:sInvalidBlockName"));
            }
            UndoList.AddBlock(blockName, null);
        }

        /// <summary>Puts back the values a block of the undo list recorded; the values it replaces go to a redo block of the same name.</summary>
        public void UndoBlock(string blockName)
        {
            Replay(UndoList, RedoList, blockName, TBoldUndoState.busUndoing);
        }

        /// <summary>Puts back the values an undone block replaced; the block goes back to the undo list.</summary>
        public void RedoBlock(string blockName)
        {
            Replay(RedoList, UndoList, blockName, TBoldUndoState.busRedoing);
        }

        /// <summary>
        /// The block is first moved to the top of its list, which fails when a later block touches
        /// the same objects; then the current values of every member it holds are kept in a block of
        /// the other list, and the block's values are put back.
        /// </summary>
        private void Replay(TBoldUndoBlockList from, TBoldUndoBlockList to, string blockName, TBoldUndoState state)
        {
            EnsureNotInTransaction();
            if (!from.CanMoveToTop(from.AssertedIndexOf(blockName)))
            {
                throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResString(typeof(Units.UndoConst), "Eco.Internal.UndoConst:sCannotMoveToTop"));
            }
            from.MoveToTop(blockName);
            TBoldUndoBlock block = from.CurrentBlock;
            TBoldUndoBlock opposite = to.AddBlock(blockName, null);
            foreach (Locator locator in block.ValueSpace.AllLocators())
            {
                TBoldFreeStandingObjectContents recorded = block.ValueSpace.GetFSObjectContentsByObjectId(locator);
                TBoldFreeStandingObjectContents current = Record(opposite.ValueSpace, Cache, locator);
                for (int i = 0; i < recorded.MemberCount; i++)
                {
                    if (recorded[i] != null)
                    {
                        RecordMember(current, Cache, locator, i);
                    }
                }
            }
            from.InternalRemoveBlock(blockName);
            Restore(block.ValueSpace, state);
        }

        /// <summary>Saved objects can no longer be undone: blocks holding them are dropped.</summary>
        public void ObjectsUpdated(object sender, LocatorCollectionEventArgs args)
        {
            UndoList.RemoveAllDependentBlocks(args.Locators);
            RedoList.RemoveAllDependentBlocks(args.Locators);
        }

        /// <summary>Records the value a member has before it changes.</summary>
        public void HandleCacheMember(ICache cache, Locator locator, IStructuralFeature StructuralFeature)
        {
            int index = StructuralFeature.IndexInAllStructuralFeatures;
            foreach (TBoldFreeStandingValueSpace space in fTransactionSpaces)
            {
                RecordMember(Record(space, cache, locator), cache, locator, index);
            }
            if (State == TBoldUndoState.busNormal)
            {
                UndoList.EnsureNotEmpty();
                RecordMember(Record(UndoList.CurrentBlock.ValueSpace, cache, locator), cache, locator, index);
                RedoList.Clear();
            }
        }

        /// <summary>Records an object's states before they change; a new object is recorded as not yet existing.</summary>
        public void HandleCacheObject(ICache cache, Locator locator, bool RegardAsExisting)
        {
            foreach (TBoldFreeStandingValueSpace space in fTransactionSpaces)
            {
                RecordObject(space, cache, locator, RegardAsExisting);
            }
            if (State == TBoldUndoState.busNormal)
            {
                UndoList.EnsureNotEmpty();
                RecordObject(UndoList.CurrentBlock.ValueSpace, cache, locator, RegardAsExisting);
            }
        }

        private static void RecordMember(TBoldFreeStandingObjectContents contents, ICache cache, Locator locator, int index)
        {
            if (contents[index] == null)
            {
                contents.EnsureMember(index).AssignContent(cache, locator, index);
            }
        }

        private static void RecordObject(TBoldFreeStandingValueSpace space, ICache cache, Locator locator, bool regardAsExisting)
        {
            if (space.get_HasContentsForId(locator))
            {
                return;
            }
            TBoldFreeStandingObjectContents contents = space.GetEnsuredFSObjectContentsByObjectId(locator);
            if (regardAsExisting)
            {
                contents.SetStates(cache, locator);
            }
            else
            {
                contents.BoldExistenceState = ExistenceState.esNonExistent;
                contents.BoldPersistenceState = PersistenceState.Absent;
            }
        }

        private static TBoldFreeStandingObjectContents Record(TBoldFreeStandingValueSpace space, ICache cache, Locator locator)
        {
            RecordObject(space, cache, locator, true);
            return space.GetFSObjectContentsByObjectId(locator);
        }

        /// <summary>Puts the recorded values and states back into the cache.</summary>
        private void Restore(TBoldFreeStandingValueSpace space, TBoldUndoState state)
        {
            State = state;
            try
            {
                foreach (Locator locator in space.AllLocators())
                {
                    TBoldFreeStandingObjectContents contents = space.GetFSObjectContentsByObjectId(locator);
                    IStructuralFeatureCollection features = Cache.GetUmlClass(locator).AllStructuralFeatures;
                    for (int i = 0; i < contents.MemberCount; i++)
                    {
                        TBoldFreeStandingValue value = contents[i];
                        // A list changes through the single-valued ends of the objects it holds, which
                        // are restored themselves.
                        if (value == null || (features[i] is IAssociationEnd end && !end.IsStoredInObject))
                        {
                            continue;
                        }
                        object old = value.Contents is DirectSingleLink link ? link.Target : value.Contents;
                        Cache.SetCurrentValue(locator, features[i], old);
                        if (value.Contents is DirectSingleLink ordered && ordered.OrderNo >= 0)
                        {
                            Cache.SetCurrentOrderNo(locator, features[i], ordered.OrderNo);
                        }
                        Cache.SetMemberPersistenceState(locator, features[i], value.BoldPersistenceState);
                    }
                    Cache.SetExistenceState(locator, contents.BoldExistenceState);
                    Cache.SetPersistenceState(locator, contents.BoldPersistenceState);
                }
            }
            finally
            {
                State = TBoldUndoState.busNormal;
            }
        }
    }
}
