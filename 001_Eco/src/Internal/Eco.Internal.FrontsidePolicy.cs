/*
 * Applies reads and writes of association ends and attributes to a cache keyed by locator and
 * feature. Each write turns the frontend value into a locator, checks that both objects share an
 * EcoSpace and calls EnsureContentsCurrent. It then compares the new value with the cached value
 * and acts only on a change: it checks read-only on every end it will touch, writes the cache and
 * calls EndModify on each end written. The direct multi-link policy never writes its own list. It
 * sets or clears each member's opposite end, reads the list back from the cache and hands a copy
 * to Reorder. Attribute writes check null, string length and state-attribute rules before the
 * read-only check.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using Borland.Delphi;
using UmlRt = Eco.UmlRt;
using Eco.Internal;
using Eco.Internal.Units;
using Eco.Cache;
using Eco.Support;

namespace Eco.Internal {
  /// <summary>
  /// Adds no behaviour of its own: every call goes to IndirectMultiFrontsidePolicy with the same
  /// association end and owner.
  /// </summary>
  public class IndirectMultiSingleFrontsidePolicy: IndirectMultiFrontsidePolicy {
    public IndirectMultiSingleFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner) {
    }
  }

  /// <summary>
  /// Many side of a direct link. Each list change is made by writing the member's single-valued
  /// opposite end to this owner or to null, then reordering the list that results.
  /// </summary>
  public class DirectMultiFrontsidePolicy: MultilinkFrontsidePolicy {
    public DirectMultiFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner) {
    }

    public override int Add(Locator locator, object value) {
      int result = default(int);
      Locator oppLocator = default(Locator);
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      oppLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      oppPolicy = GetOppositeEndPolicy();
      Eco.Internal.FrontsideUtils.EnsureSameEcoSpace(locator, oppLocator);
      Eco.Cache.ICache cache = GetCache();
      EnsureContentsCurrent(locator);
      // Writes only if the member does not already point at this owner, so adding a present member
      // skips the read-only checks and only reports its index and reorders.
      if (!Object.Equals(locator, cache.GetCurrentValue(oppLocator, OppositeEnd))) {
        // Both ends are checked before any cache write, so a read-only end throws with nothing
        // changed.
        if (GetIsReadOnly(locator)) ThrowException("MultiLink.Add");;
        if (oppPolicy.GetIsReadOnly(oppLocator)) ThrowException("MultiLink.Add");;
        cache.SetCurrentValue(oppLocator, OppositeEnd, locator);
        oppPolicy.EndModify(oppLocator);
        EndModify(locator);
      }
      System.Object cachedList = cache.GetCurrentValue(locator, Feature);
      // The index is taken from the cached list before Reorder runs, so it is the position before
      // reordering, or -1 if the member is absent from the list.
      result = ((System.Collections.IList)cachedList).IndexOf(oppLocator);
      // Reorder gets a copy, so the cached list is not changed through this reference.
      Reorder(new System.Collections.ArrayList((System.Collections.ICollection)cachedList), oppPolicy);
      return result;
    }

    public override void Clear(Eco.Cache.Locator locator) {
      Locator oppLocator;
      int _i;
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      IList list;
      Eco.Cache.ICache cache = default(Eco.Cache.ICache);
      oppPolicy = GetOppositeEndPolicy();
      cache = GetCache();
      EnsureContentsCurrent(locator);
      // The undo transaction lets a read-only member found midway roll back the members already
      // unlinked.
      Owner.Owner.UndoService.StartTransaction();
      try {
        if (GetIsReadOnly(locator)) ThrowException("Clear");;
        list = (IList)cache.GetCurrentValue(locator, Feature);
        // There is no index step: the loop ends only because clearing a member's opposite end
        // drops it from this list, which was read once before the loop. On an empty list only
        // EndModify and the commit run.
        while (list.Count > 0) {
          _i = list.Count - 1;
          oppLocator = (Locator)list[_i];
          if (oppPolicy.GetIsReadOnly(oppLocator)) ThrowException("Clear");;
          cache.SetCurrentValue(oppLocator, OppositeEnd, null);
          oppPolicy.EndModify(oppLocator);
        }
        // The owner's EndModify runs once, after all members are unlinked.
        EndModify(locator);
        Owner.Owner.UndoService.CommitTransaction();
      } catch (Exception) {
        Owner.Owner.UndoService.RollbackTransaction();
        throw;
      }
    }

    public override void Insert(Locator locator, int index, object value) {
      Locator oppLocator = default(Locator);
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      oppPolicy = GetOppositeEndPolicy();
      Eco.Cache.ICache cache;
      IList list;
      oppLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      Eco.Internal.FrontsideUtils.EnsureSameEcoSpace(locator, oppLocator);
      cache = GetCache();
      EnsureContentsCurrent(locator);
      if (!Object.Equals(locator, cache.GetCurrentValue(oppLocator, OppositeEnd))) {
        if (GetIsReadOnly(locator)) ThrowException("Insert");;
        if (oppPolicy.GetIsReadOnly(oppLocator)) ThrowException("Insert");;
        cache.SetCurrentValue(oppLocator, OppositeEnd, locator);
        oppPolicy.EndModify(oppLocator);
        EndModify(locator);
      }
      // A copy is edited so the cached list stays as it is until Reorder applies the new order.
      list = new System.Collections.ArrayList((System.Collections.ICollection)(System.Collections.IList)cache.GetCurrentValue(locator, Feature));
      // Removing before inserting moves a member that is already present instead of duplicating
      // it: [A,B,C] with Insert(0, C) becomes [A,B] and then [C,A,B]. The index applies to the
      // list after the removal.
      list.Remove(oppLocator);
      list.Insert(index, oppLocator);
      Reorder(list, oppPolicy);
    }

    public override void Remove(Locator locator, object value) {
      Locator oppLocator = default(Locator);
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      oppPolicy = GetOppositeEndPolicy();
      Eco.Cache.ICache cache;
      oppLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      cache = GetCache();
      EnsureContentsCurrent(locator);
      // Acts only if the member points at this owner; any other object is ignored without error.
      if (Object.Equals(locator, cache.GetCurrentValue(oppLocator, OppositeEnd))) {
        if (GetIsReadOnly(locator)) ThrowException("Remove");;
        if (oppPolicy.GetIsReadOnly(oppLocator)) ThrowException("Remove");;
        cache.SetCurrentValue(oppLocator, OppositeEnd, null);
        oppPolicy.EndModify(oppLocator);
        EndModify(locator);
      }
    }

    public override void RemoveAt(Locator locator, int index) {
      Locator oppLocator;
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      oppPolicy = GetOppositeEndPolicy();
      Eco.Cache.ICache cache = default(Eco.Cache.ICache);
      IList list;
      cache = GetCache();
      EnsureContentsCurrent(locator);
      list = (IList)cache.GetCurrentValue(locator, Feature);
      // The member is taken from the cached list, so an out-of-range index fails at the IList
      // indexer before any change.
      oppLocator = (Locator)list[index];
      if (GetIsReadOnly(locator)) ThrowException("RemoveAt");;
      // A read-only member is still unlinked while this owner is on the cache's DeleteStack.
      if (oppPolicy.GetIsReadOnly(oppLocator) && !cache.DeleteStack.Contains(locator)) ThrowException("RemoveAt");;
      cache.SetCurrentValue(oppLocator, OppositeEnd, null);
      oppPolicy.EndModify(oppLocator);
      EndModify(locator);
    }

    public override void SetItem(Locator locator, int index, object value) {
      Locator oldLocator = default(Locator);
      Locator newLocator = default(Locator);
      IList list;
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      oppPolicy = GetOppositeEndPolicy();
      Eco.Cache.ICache cache;
      newLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      Eco.Internal.FrontsideUtils.EnsureSameEcoSpace(locator, newLocator);
      cache = GetCache();
      EnsureContentsCurrent(locator);
      list = (System.Collections.IList)cache.GetCurrentValue(locator, Feature);
      oldLocator = (Locator)list[index];
      // Putting the same object back at its index changes nothing.
      if (!Object.Equals(oldLocator, newLocator)) {
        if (GetIsReadOnly(locator)) ThrowException("SetItem");;
        if (oppPolicy.GetIsReadOnly(oldLocator)) ThrowException("GetIsReadOnly");;
        // The old member is unlinked before the new one is linked. The new one is linked only if
        // it does not already point at this owner.
        cache.SetCurrentValue(oldLocator, OppositeEnd, null);
        oppPolicy.EndModify(oldLocator);
        if (!Object.Equals(locator, cache.GetCurrentValue(newLocator, OppositeEnd))) {
          if (oppPolicy.GetIsReadOnly(newLocator)) ThrowException("SetItem");;
          cache.SetCurrentValue(newLocator, OppositeEnd, locator);
          oppPolicy.EndModify(newLocator);
        }
        EndModify(locator);
        // The list is read again after the writes, and the new member is then moved to the
        // requested index.
        list = new ArrayList((ICollection)(IList)cache.GetCurrentValue(locator, Feature));
        list.Remove(newLocator);
        list.Insert(index, newLocator);
        Reorder(list, oppPolicy);
      }
    }
  }

  /// <summary>
  /// Single end whose opposite is a multi list. Only this end's own value is written, and the
  /// target's list is reordered afterwards.
  /// </summary>
  public class DirectSingleMultiFrontsidePolicy: SingleLinkFrontsidePolicy {
    public DirectSingleMultiFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner) {
    }

    public override void ApplyMemberValue(Eco.Cache.Locator locator, object value, bool CallerStateMachine) {
      Locator newLocator = default(Locator);
      newLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      Eco.Internal.FrontsideUtils.EnsureSameEcoSpace(locator, newLocator);
      Eco.Cache.ICache cache = GetCache();
      EnsureContentsCurrent(locator);
      if (!Object.Equals(newLocator, cache.GetCurrentValue(locator, Feature))) {
        if (GetIsReadOnly(locator)) ThrowException("ApplyMemberValue");;
        // When the opposite end's ordering is DEFAULT, the new target's list is loaded before this
        // end is written.
        if (newLocator != null && OppositeEnd.Ordering == Eco.UmlRt.OrderingKind.DEFAULT) GetOppositeEndPolicy().EnsureContentsCurrent(newLocator);
        cache.SetCurrentValue(locator, Feature, newLocator);
        EndModify(locator);
        // Assigning null writes null and skips the reorder. The cast requires the opposite policy
        // to be a MultilinkFrontsidePolicy.
        if (newLocator != null) ((MultilinkFrontsidePolicy)GetOppositeEndPolicy()).Reorder(new ArrayList((ICollection)cache.GetCurrentValue(newLocator, OppositeEnd)), this);
      }
    }
  }

  /// <summary>
  /// One-to-one link where this side stores the value. An object that held the new target through
  /// this same feature is cleared first, so the target has at most one holder.
  /// </summary>
  public class DirectSingleSingleEmbeddedFrontsidePolicy: SingleLinkFrontsidePolicy {
    public DirectSingleSingleEmbeddedFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner) {
    }

    public override void ApplyMemberValue(Eco.Cache.Locator locator, object value, bool CallerStateMachine) {
      Locator oppLocator;
      Locator previousOwner = default(Locator);
      oppLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      Eco.Cache.ICache cache;
      Eco.Internal.FrontsideUtils.EnsureSameEcoSpace(locator, oppLocator);
      cache = GetCache();
      EnsureContentsCurrent(locator);
      if (!Object.Equals(oppLocator, cache.GetCurrentValue(locator, Feature))) {
        if (oppLocator != null) {
          GetOppositeEndPolicy().EnsureContentsCurrent(oppLocator);
          // The previous holder is found by reading the target's opposite end, which is loaded
          // just before.
          previousOwner = (Locator)(cache.GetCurrentValue(oppLocator, OppositeEnd));
          if (! (previousOwner == null)) {
            if (GetIsReadOnly(previousOwner)) ThrowException("ApplyMemberValue");;
            cache.SetCurrentValue(previousOwner, Feature, null);
            EndModify(previousOwner);
          }
        }
        // The owner's read-only check comes after the previous holder is cleared.
        if (GetIsReadOnly(locator)) ThrowException("ApplyMemberValue");;
        cache.SetCurrentValue(locator, Feature, oppLocator);
        EndModify(locator);
      }
    }
  }

  /// <summary>
  /// One-to-one link kept on the other side: only the opposite end of the old and new targets is
  /// written. This end's feature is not written, and EndModify runs only for the targets.
  /// </summary>
  public class DirectSingleSingleNonembeddedFrontsidePolicy: SingleLinkFrontsidePolicy {
    public DirectSingleSingleNonembeddedFrontsidePolicy(Eco.UmlRt.IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner) {
    }

    public override void ApplyMemberValue(Eco.Cache.Locator locator, object value, bool CallerStateMachine) {
      Locator oldLocator = default(Locator);
      Locator newLocator = default(Locator);
      MemberFrontsidePolicy oppPolicy = default(MemberFrontsidePolicy);
      newLocator = Eco.Internal.FrontsideUtils.GetLocatorFromFrontendObject(value);
      Eco.Internal.FrontsideUtils.EnsureSameEcoSpace(locator, newLocator);
      Eco.Cache.ICache cache;
      cache = GetCache();
      EnsureContentsCurrent(locator);
      oldLocator = (Locator)cache.GetCurrentValue(locator, Feature);
      if (!Object.Equals(newLocator, oldLocator)) {
        oppPolicy = GetOppositeEndPolicy();
        // Either side may be null. Assigning null only unlinks the old target, and setting a value
        // from null only links the new one.
        if (! (oldLocator == null)) {
          if (oppPolicy.GetIsReadOnly(oldLocator)) ThrowException("ApplyMemberValue");;
          cache.SetCurrentValue(oldLocator, OppositeEnd, null);
          oppPolicy.EndModify(oldLocator);
        }
        if (! (newLocator == null)) {
          if (oppPolicy.GetIsReadOnly(newLocator)) ThrowException("ApplyMemberValue");;
          cache.SetCurrentValue(newLocator, OppositeEnd, locator);
          oppPolicy.EndModify(newLocator);
        }
      }
    }
  }

  public class AttributeFrontsidePolicy: MemberFrontsidePolicy {
    public AttributeFrontsidePolicy(Eco.UmlRt.IStructuralFeature feature, ClassFrontsidePolicy owner) : base(feature, owner) {
    }

    public override void ApplyMemberValue(Eco.Cache.Locator locator, object value, bool CallerStateMachine) {
      object oldValue;
      bool isEqual;
      Eco.UmlRt.IAttribute attribute;
      Eco.Cache.ICache cache;
      attribute = (Eco.UmlRt.IAttribute)Feature;
      cache = GetCache();
      EnsureContentsCurrent(locator);
      oldValue = cache.GetCurrentValue(locator, Feature);
      // byte[] and char[] values are compared by content, so a new array equal to the cached one,
      // such as {1,2} against {1,2}, is not treated as a change. Any other value uses
      // Object.Equals.
      if (value is byte[])
        isEqual = Eco.Support.EcoSupport.ByteArraysAreEqual(value, oldValue);
      else if (value is char[])
        isEqual = Eco.Support.EcoSupport.ByteArraysAreEqual(value, oldValue);
      else
        isEqual = Object.Equals(value, oldValue);
      if (!isEqual) {
        // When the value equals the cached one, none of these checks run, so setting null on an
        // attribute that is already null does not throw.
        if (value == null && !attribute.AllowNull) throw new ArgumentNullException("value", String.Format(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BORepresentationConst),"Eco.Internal.BORepresentationConst:sAttributeDoesNotAllowNull"), new object[] {((Eco.UmlRt.IModelElement)Owner.UmlClass).Name, ((Eco.UmlRt.IModelElement)Feature).Name}));;
        // Length is enforced only when the owner's EnforceStringLength is set and Length is above
        // 0. With Length 10, an 11-character string throws, and Length 0 means no limit.
        if (value is string && Owner.Owner.EnforceStringLength && attribute.Length > 0 && ((string)value).Length > attribute.Length) throw new ArgumentException(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.RTModelConst),"Eco.Internal.RTModelConst:sStringTooLong"));;
        // A state attribute can be written only by a call that passes CallerStateMachine as true.
        if (attribute.IsStateAttribute && !CallerStateMachine) throw new InvalidOperationException(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BORepresentationConst),"Eco.Internal.BORepresentationConst:sCannotSetStateAttributeDirectly"));;
        // Value checks come before the read-only check, so an invalid value raises its own
        // exception even on a read-only object.
        if (GetIsReadOnly(locator)) ThrowException("ApplyMemberValue");;
        cache.SetCurrentValue(locator, Feature, value);
        EndModify(locator);
      }
    }

    /// <summary>
    /// Loads the owner's contents if needed and returns the cached value unchanged.
    /// </summary>
    public override System.Object RetrieveMemberValue(Eco.Cache.Locator locator) {
      System.Object result = default(System.Object);
      Eco.Cache.ICache cache;
      cache = GetCache();
      EnsureContentsCurrent(locator);
      result = cache.GetCurrentValue(locator, Feature);
      return result;
    }
  }
}
