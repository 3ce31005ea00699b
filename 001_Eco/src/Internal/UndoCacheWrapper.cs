/*
 * Wraps another cache as an ICache, and every call is handed on to NextCache. Some calls also let
 * the undo handler record first: creating or destroying an object, and setting its existence
 * state, persistence state, member persistence state, current value or order number. Recording
 * happens only between Activate and Deactivate. The handler receives NextCache along with the
 * locator, so it reads state from the underlying cache. Reads, fetched values, timestamps and
 * translation lists pass through unrecorded, and NextCache must be set before any call.
 */
namespace Eco.Internal
{
    using System.Collections;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.UmlRt;

    /// <summary>
    /// The undoable cache: forwards every call to the next cache and, while active, lets the undo
    /// handler record an object's or member's value before each change.
    /// </summary>
    [TUnitName("Eco.Internal.BoldUndoHandler")]
    public class UndoCacheWrapper : ICache
    {
        /// <summary>
        /// Receives each record request. It is set once by the constructor and not checked for
        /// null, so it is only dereferenced while recording is on.
        /// </summary>
        private readonly IUndohandler fHandler;
        /// <summary>
        /// False on construction, so a new wrapper forwards calls without recording until Activate
        /// is called.
        /// </summary>
        private bool fActive;

        /// <summary>Sets the handler that records changes.</summary>
        public UndoCacheWrapper(IUndohandler handler)
        {
            fHandler = handler;
        }

        /// <summary>The cache calls go to.</summary>
        public ICache NextCache { get; set; }

        /// <summary>Starts recording.</summary>
        public void Activate() => fActive = true;

        /// <summary>Stops recording.</summary>
        public void Deactivate() => fActive = false;

        /// <summary>
        /// Asks the handler to record one member of one object. Callers invoke it before forwarding
        /// the change, so the next cache still holds the old value.
        /// </summary>
        private void Member(Locator locator, IStructuralFeature member)
        {
            if (fActive)
            {
                fHandler.HandleCacheMember(NextCache, locator, member);
            }
        }

        /// <summary>
        /// Asks the handler to record a whole object. regardAsExisting is false only for an object
        /// just created, and true for one being destroyed or having its state set.
        /// </summary>
        private void Object(Locator locator, bool regardAsExisting)
        {
            if (fActive)
            {
                fHandler.HandleCacheObject(NextCache, locator, regardAsExisting);
            }
        }

        /// <inheritdoc/>
        public bool IsActive => NextCache.IsActive;

        /// <inheritdoc/>
        public IList DeleteStack => NextCache.DeleteStack;

        /// <inheritdoc/>
        public Locator CreateNewObject(IClass umlClass)
        {
            // The locator exists only once the next cache has made the object, so here the record
            // follows the creation, with regardAsExisting false.
            Locator locator = NextCache.CreateNewObject(umlClass);
            Object(locator, false);
            return locator;
        }

        /// <inheritdoc/>
        public void DestroyObject(Locator locator)
        {
            // Recorded before forwarding, while the object is still in the next cache and can be
            // read.
            Object(locator, true);
            NextCache.DestroyObject(locator);
        }

        /// <inheritdoc/>
        public bool Contains(Locator locator) => NextCache.Contains(locator);

        /// <inheritdoc/>
        public IClass GetUmlClass(Locator locator) => NextCache.GetUmlClass(locator);

        /// <inheritdoc/>
        public ObjectId GetIdByLocator(Locator locator) => NextCache.GetIdByLocator(locator);

        /// <inheritdoc/>
        public Locator GetLocatorById(ObjectId id) => NextCache.GetLocatorById(id);

        /// <inheritdoc/>
        public Locator GetEnsuredLocatorById(ObjectId id) => NextCache.GetEnsuredLocatorById(id);

        /// <inheritdoc/>
        public bool IsPersistent(Locator locator) => NextCache.IsPersistent(locator);

        /// <inheritdoc/>
        public Eco.Cache.ExistenceState GetExistenceState(Locator locator) => NextCache.GetExistenceState(locator);

        /// <inheritdoc/>
        public void SetExistenceState(Locator locator, Eco.Cache.ExistenceState state)
        {
            // Recording comes before the change so the handler sees the old state; swapping these
            // two lines would record the new one.
            Object(locator, true);
            NextCache.SetExistenceState(locator, state);
        }

        /// <inheritdoc/>
        public PersistenceState GetPersistenceState(Locator locator) => NextCache.GetPersistenceState(locator);

        /// <inheritdoc/>
        public void SetPersistenceState(Locator locator, PersistenceState state)
        {
            // Same order as for existence state: record the object, then forward the new
            // persistence state.
            Object(locator, true);
            NextCache.SetPersistenceState(locator, state);
        }

        /// <inheritdoc/>
        public PersistenceState GetMemberPersistenceState(Locator locator, IStructuralFeature member) => NextCache.GetMemberPersistenceState(locator, member);

        /// <inheritdoc/>
        public void SetMemberPersistenceState(Locator locator, IStructuralFeature member, PersistenceState state)
        {
            // Member-level persistence state is recorded per member, not per object, ahead of the
            // change.
            Member(locator, member);
            NextCache.SetMemberPersistenceState(locator, member, state);
        }

        /// <inheritdoc/>
        public object GetCurrentValue(Locator locator, IStructuralFeature member) => NextCache.GetCurrentValue(locator, member);

        /// <inheritdoc/>
        public void SetCurrentValue(Locator locator, IStructuralFeature member, object value)
        {
            // For example, when a member goes from "old" to "new", the handler is called while
            // NextCache still holds "old", and only then is "new" written.
            Member(locator, member);
            NextCache.SetCurrentValue(locator, member, value);
        }

        /// <inheritdoc/>
        public object GetFetchedValue(Locator locator, IStructuralFeature member) => NextCache.GetFetchedValue(locator, member);

        /// <inheritdoc/>
        public void SetFetchedValue(Locator locator, IStructuralFeature member, object value) => NextCache.SetFetchedValue(locator, member, value);

        /// <inheritdoc/>
        public int GetCurrentOrderNo(Locator locator, IStructuralFeature member) => NextCache.GetCurrentOrderNo(locator, member);

        /// <inheritdoc/>
        public void SetCurrentOrderNo(Locator locator, IStructuralFeature member, int orderNo)
        {
            // Order numbers are recorded like values, ahead of the change; the fetched value and
            // fetched order number are not recorded.
            Member(locator, member);
            NextCache.SetCurrentOrderNo(locator, member, orderNo);
        }

        /// <inheritdoc/>
        public int GetFetchedOrderNo(Locator locator, IStructuralFeature member) => NextCache.GetFetchedOrderNo(locator, member);

        /// <inheritdoc/>
        public int GetTimestamp(Locator locator) => NextCache.GetTimestamp(locator);

        /// <inheritdoc/>
        public void SetTimestamp(Locator locator, int timestamp) => NextCache.SetTimestamp(locator, timestamp);

        /// <inheritdoc/>
        public void ApplyTranslationList(IdTranslationList translationList) => NextCache.ApplyTranslationList(translationList);
    }
}
