namespace Eco.Internal
{
    using System;
    using System.IO;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Internal.CoreGate;
    using Eco.Internal.Units;
    using Eco.UmlRt;

    /// <summary>
    /// Stores one member of the objects of one class in the cache. An object's contents are an
    /// object array: slot 0 holds the flag bytes (0 for the object, one per member), slot 1 the
    /// old (fetched) values once a member is changed, then the member values. A member's flag byte
    /// holds its persistence state in bits 0x03 and whether an old value is kept in bit 0x10.
    /// </summary>
    [TUnitName("Eco.Internal.BoldSystem")]
    public abstract class MemberCachePolicy : MemberCachePolicyCore
    {
        /// <summary>Class reference of MemberCachePolicy.</summary>
        public class MemberCachePolicyFactory : ClassHandle
        {
            /// <summary>The class reference.</summary>
            public static readonly MemberCachePolicyFactory Instance = new MemberCachePolicyFactory();

            /// <summary>Refers to MemberCachePolicy.</summary>
            public MemberCachePolicyFactory()
            {
                FInstanceTypeHandle = typeof(MemberCachePolicy).TypeHandle;
            }
        }

        /// <summary>Sets the class policy, the member's slot and its flag position.</summary>
        protected MemberCachePolicy(ClassCachePolicy Owner, int MemberContentIndex, int FlagIndex)
        {
            this.Owner = Owner;
            this.MemberContentIndex = MemberContentIndex;
            this.FlagIndex = FlagIndex;
            OrderNoIndex = -1;
        }

        /// <summary>The policy of the class holding the member.</summary>
        public ClassCachePolicy Owner { get; }

        /// <summary>The cache.</summary>
        public CacheImpl OwningCache => Owner.Cache;

        /// <summary>The member's slot in the object's contents.</summary>
        public int MemberContentIndex { get; }

        /// <summary>The member's position in the flag bytes.</summary>
        public int FlagIndex { get; }

        /// <summary>The slot of the member's order number, or -1 when it keeps none.</summary>
        public int OrderNoIndex { get; set; }

        /// <summary>The member the policy stores.</summary>
        public virtual IStructuralFeature StructuralFeature => get_StructuralFeature();

        /// <summary>Runs once every member policy of the model exists.</summary>
        public virtual void Pass2()
        {
        }

        /// <summary>The current value.</summary>
        public virtual object GetCurrentValue(IDefaultCacheLocatorInternal OwningObject)
        {
            return GetContents(OwningObject);
        }

        /// <summary>Changes the current value, keeping the fetched one.</summary>
        public virtual void SetCurrentValue(IDefaultCacheLocatorInternal OwningObject, object value)
        {
            PreChange(OwningObject);
            SetContents(OwningObject, value);
            ValueChanged(OwningObject);
        }

        /// <summary>Sets the value as read from storage: current and fetched alike.</summary>
        public abstract void SetCurrentAndFetchedValue(object value, IDefaultCacheLocatorInternal OwningObject);

        /// <summary>Sets the value as last fetched.</summary>
        public virtual void SetFetchedValue(IDefaultCacheLocatorInternal OwningObject, object Value)
        {
            SetOldMemberContent(OwningCache.GetObjectContents(OwningObject), Value);
        }

        /// <summary>The value as last fetched (the current one while unchanged).</summary>
        public virtual object GetFetchedValue(IDefaultCacheLocatorInternal OwningObject)
        {
            return GetOldMemberContent(OwningCache.GetObjectContents(OwningObject));
        }

        /// <summary>Keeps the current value as the old one before a change.</summary>
        public virtual void SaveOldValue(object[] ObjectContents)
        {
            CopyOldMemberContent(ObjectContents);
        }

        /// <summary>Drops the old value (the change was saved or undone).</summary>
        public virtual void ClearOldValue(object[] ObjectContents)
        {
            RemoveOldMemberContent(ObjectContents);
        }

        /// <summary>Releases the member's value.</summary>
        public virtual void FreeMemberContent(object[] ObjectContents)
        {
            ObjectContents[MemberContentIndex] = null;
        }

        /// <summary>Writes the member of one object.</summary>
        public abstract void DoSerialize(IDefaultCacheLocatorInternal Loc, Stream target, Eco.Framework.EcoSpaceSerializationConfig config);

        /// <summary>Reads the member of one object.</summary>
        public abstract void DoDeserialize(IDefaultCacheLocatorInternal Loc, Stream source);

        /// <summary>
        /// Called before the current value changes: the first change of an unchanged member keeps
        /// its value as the old one and marks the member modified.
        /// </summary>
        public void PreChange(IDefaultCacheLocatorInternal OwningObject)
        {
            object[] contents = OwningCache.GetObjectContents(OwningObject);
            OwningCache.OnMemberChanging((Locator)OwningObject, StructuralFeature);
            if (!GetHasOldValue(contents))
            {
                SaveOldValue(contents);
            }
            SetFlags(contents, UpdatePersistenceStateFlags(GetFlags(contents), PersistenceState.Modified));
        }

        /// <summary>Tells the cache's listeners that the current value changed.</summary>
        public void ValueChanged(IDefaultCacheLocatorInternal OwningObject)
        {
            OwningCache.OnMemberChanged((Locator)OwningObject, StructuralFeature);
        }

        /// <summary>The current value.</summary>
        public object GetContents(IDefaultCacheLocatorInternal OwningObject)
        {
            return GetContents(OwningCache.GetObjectContents(OwningObject));
        }

        /// <summary>The current value.</summary>
        public object GetContents(object[] ObjectContents)
        {
            return ObjectContents[MemberContentIndex];
        }

        /// <summary>Stores the current value without bookkeeping.</summary>
        public void SetContents(IDefaultCacheLocatorInternal OwningObject, object value)
        {
            SetContents(OwningCache.GetObjectContents(OwningObject), value);
        }

        /// <summary>Stores the current value without bookkeeping.</summary>
        public void SetContents(object[] ObjectContents, object value)
        {
            ObjectContents[MemberContentIndex] = value;
        }

        /// <summary>The old value array of an object, made on first use.</summary>
        public object[] GetEnsuredOldValues(object[] ObjectContents)
        {
            object[] old = (object[])ObjectContents[ClassCachePolicy.OldValuesIndex];
            if (old == null)
            {
                old = new object[ObjectContents.Length];
                ObjectContents[ClassCachePolicy.OldValuesIndex] = old;
            }
            return old;
        }

        /// <summary>The old value, or the current one when none is kept.</summary>
        public object GetOldMemberContent(object[] ObjectContents)
        {
            return GetHasOldValue(ObjectContents) ? GetEnsuredOldValues(ObjectContents)[MemberContentIndex] : GetContents(ObjectContents);
        }

        /// <summary>Keeps a value as the old one.</summary>
        public void SetOldMemberContent(object[] ObjectContents, object value)
        {
            GetEnsuredOldValues(ObjectContents)[MemberContentIndex] = value;
            SetHasOldValue(ObjectContents, true);
        }

        /// <summary>Keeps the current value as the old one.</summary>
        public void CopyOldMemberContent(object[] ObjectContents)
        {
            SetOldMemberContent(ObjectContents, GetContents(ObjectContents));
        }

        /// <summary>Drops the old value.</summary>
        public void RemoveOldMemberContent(object[] ObjectContents)
        {
            if (ObjectContents[ClassCachePolicy.OldValuesIndex] is object[] old)
            {
                old[MemberContentIndex] = null;
            }
            SetHasOldValue(ObjectContents, false);
        }

        /// <summary>Whether an old value is kept.</summary>
        public bool GetHasOldValue(object[] ObjectContents)
        {
            return (GetFlags(ObjectContents) & BoldSystem.bmfHasOldValue) != 0;
        }

        private void SetHasOldValue(object[] ObjectContents, bool value)
        {
            byte flags = GetFlags(ObjectContents);
            SetFlags(ObjectContents, (byte)(value ? flags | BoldSystem.bmfHasOldValue : flags & ~BoldSystem.bmfHasOldValue));
        }

        /// <summary>The member's flag byte.</summary>
        public byte GetFlags(object[] ObjectContents)
        {
            return ((byte[])ObjectContents[ClassCachePolicy.FlagsIndex])[FlagIndex];
        }

        /// <summary>Sets the member's flag byte.</summary>
        public void SetFlags(object[] ObjectContents, byte flags)
        {
            ((byte[])ObjectContents[ClassCachePolicy.FlagsIndex])[FlagIndex] = flags;
        }

        /// <summary>The flags with the persistence state replaced.</summary>
        public byte UpdatePersistenceStateFlags(byte flags, PersistenceState state)
        {
            return (byte)((flags & ~BoldSystem.bmmPersistenceState) | ((int)state & BoldSystem.bmmPersistenceState));
        }

        /// <summary>The member's persistence state.</summary>
        public PersistenceState GetPersistenceState(object[] ObjectContents)
        {
            return (PersistenceState)(GetFlags(ObjectContents) & BoldSystem.bmmPersistenceState);
        }

        /// <summary>The current order number, or -1.</summary>
        public int GetOrderNo(IDefaultCacheLocatorInternal OwningObject)
        {
            return GetOrderNo(OwningCache.GetObjectContents(OwningObject));
        }

        /// <summary>The current order number, or -1.</summary>
        public int GetOrderNo(object[] ObjectContents)
        {
            return OrderNoIndex == -1 || ObjectContents[OrderNoIndex] == null ? -1 : (int)ObjectContents[OrderNoIndex];
        }

        /// <summary>Sets the current order number.</summary>
        public void SetOrderNo(IDefaultCacheLocatorInternal OwningObject, int orderNo)
        {
            SetOrderNo(OwningCache.GetObjectContents(OwningObject), orderNo);
        }

        /// <summary>Sets the current order number.</summary>
        public void SetOrderNo(object[] ObjectContents, int orderNo)
        {
            if (OrderNoIndex != -1)
            {
                ObjectContents[OrderNoIndex] = orderNo;
            }
        }

        /// <summary>The order number as last fetched.</summary>
        public int GetFetchedOrderNo(IDefaultCacheLocatorInternal OwningObject)
        {
            object[] contents = OwningCache.GetObjectContents(OwningObject);
            if (OrderNoIndex == -1)
            {
                return -1;
            }
            object value = GetHasOldValue(contents) ? GetEnsuredOldValues(contents)[OrderNoIndex] : contents[OrderNoIndex];
            return value == null ? -1 : (int)value;
        }

        /// <summary>Whether the data block holds this member of the object.</summary>
        public bool MemberExistsInDatablock(IDefaultCacheLocatorInternal Loc, Datablock datablock)
        {
            foreach (ObjectContents contents in datablock.AllContents)
            {
                if (Equals(contents.ObjectId, Loc.ObjectId))
                {
                    return contents.HasMember(StructuralFeature.IndexInAllStructuralFeatures);
                }
            }
            return false;
        }
    }
}
