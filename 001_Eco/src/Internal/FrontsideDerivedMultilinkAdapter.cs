/*
 * Read-only list view over a derived multi-valued association that stores no elements itself.
 * Every count, lookup, indexed read and copy asks the policy's GetDerivedValue for the locator's
 * current value, casts it to IList and reads from that. Every mutating member of IList,
 * ICollection<T> and IList<T> throws InvalidOperationException with the
 * sDerivedAssociationIsReadOnly resource text. Generic and non-generic members share private
 * helpers, and the typed indexer casts each element to T. Because the value is fetched again on
 * each call, Count and indexed reads can disagree if the derived value changes between them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Eco.Cache;
using Eco.ObjectImplementation;

namespace Eco.Internal {
  [Borland.Delphi.TUnitName("Eco.Internal.FrontsidePolicy")]
  public partial class FrontsideDerivedMultilinkAdapter<T> : IList, ICollection, ICollection<T>, 
  IList<T>, IEcoList<T>, IEnumerable<T>, IEnumerable {
    /// <summary>
    /// Identifies the object whose derived value is read; it is also handed out as SyncRoot.
    /// </summary>
    private Locator fLocator;
    /// <summary>
    /// Supplies GetDerivedValue; the field accepts any DerivedMemberFrontsidePolicy, not only the
    /// multilink policy that creates the adapter.
    /// </summary>
    private DerivedMemberFrontsidePolicy fPolicy;
    private void InternalCopyTo(Array arr, int index) {
      if (arr == null) {
        throw new ArgumentNullException("arr");
      }
      // Rejects a start index that leaves too little room: with arr.Length 5 and Count 3, indexes
      // 0 to 2 pass and 3 throws. Count is read here and again for the loop bound, so each read is
      // a separate derived-value fetch.
      if (index < 0 || index > arr.Length - get_Count()) {
        throw new ArgumentOutOfRangeException("index");
      }
      // This check comes after the range check, so a bad index on a multidimensional array is
      // reported as an index error.
      if (arr.Rank != 1) {
        throw new ArgumentException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sIllegalArrayDimension"), "arr");
      }
      // Copies element by element through the array's IList view. An element that doesn't fit the
      // array's element type fails partway through, leaving the slots before it already written.
      for (int i = 0, _to = get_Count() - 1; i <= _to; i++) {
        ((IList)arr)[i + index] = IList_get_Item(i);
      }
    }
    private int InternalIndexOf(object value) {
      // Search and equality follow the derived list's own IndexOf, which by IList convention gives
      // -1 when the value is absent.
      int result = ((IList)fPolicy.GetDerivedValue(fLocator)).IndexOf(value);
      return result;
    }
    private bool InternalContains(object value) {
      bool result = ((IList)fPolicy.GetDerivedValue(fLocator)).Contains(value);
      return result;
    }
    /// <summary>
    /// Both the non-generic and the generic GetEnumerator hand out a new AdapterEnumerator&lt;T&gt;
    /// bound to this adapter.
    /// </summary>
    public IEnumerator IList_GetEnumerator() {
      return new AdapterEnumerator<T>(this);
    }
    IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
      return IList_GetEnumerator();
    }
    public IEnumerator<T> GetEnumerator() {
      return new AdapterEnumerator<T>(this);
    }
    public void CopyTo(Array arr, int index) {
      InternalCopyTo(arr, index);
    }
    public void CopyTo(T[] arr, int index) {
      InternalCopyTo(arr, index);
    }
    /// <summary>
    /// The locator serves as the lock object for callers that synchronize on SyncRoot; the adapter
    /// takes no locks itself, so IsSynchronized reports false.
    /// </summary>
    public object get_SyncRoot() {
      return fLocator;
    }
    object global::System.Collections.ICollection.SyncRoot {
      get {
        return get_SyncRoot();
      }
    }
    public bool get_IsSynchronized() {
      bool result = false;
      return result;
    }
    bool global::System.Collections.ICollection.IsSynchronized {
      get {
        return get_IsSynchronized();
      }
    }
    /// <summary>
    /// Fetches the derived value fresh on each call; a null derived value throws
    /// NullReferenceException here.
    /// </summary>
    public int get_Count() {
      return ((IList)fPolicy.GetDerivedValue(fLocator)).Count;
    }
    int global::System.Collections.Generic.ICollection<T>.Count {
      get {
        return get_Count();
      }
    }
    int global::System.Collections.ICollection.Count {
      get {
        return get_Count();
      }
    }
    /// <summary>
    /// Each mutator, in both its generic and non-generic form, throws instead of changing the
    /// derived association.
    /// </summary>
    public void Add(T value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    public int Add(object value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    public void Clear() {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    void global::System.Collections.Generic.ICollection<T>.Clear() {
      Clear();
    }
    void global::System.Collections.IList.Clear() {
      Clear();
    }
    public bool Contains(T value) {
      bool result = InternalContains(value);
      return result;
    }
    public bool Contains(object value) {
      bool result = InternalContains(value);
      return result;
    }
    public int IndexOf(T value) {
      int result = InternalIndexOf(value);
      return result;
    }
    public int IndexOf(object value) {
      int result = InternalIndexOf(value);
      return result;
    }
    public void Insert(int index, T value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    public void Insert(int index, object value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    public bool Remove(T value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    public void Remove(object value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    public void RemoveAt(int index) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    void global::System.Collections.Generic.IList<T>.RemoveAt(int index) {
      RemoveAt(index);
    }
    void global::System.Collections.IList.RemoveAt(int index) {
      RemoveAt(index);
    }
    /// <summary>
    /// Returns false; callers learn that the list cannot change from IsReadOnly, which returns
    /// true.
    /// </summary>
    public bool get_IsFixedSize() {
      bool result = false;
      return result;
    }
    bool global::System.Collections.IList.IsFixedSize {
      get {
        return get_IsFixedSize();
      }
    }
    public bool get_IsReadOnly() {
      bool result = true;
      return result;
    }
    bool global::System.Collections.Generic.ICollection<T>.IsReadOnly {
      get {
        return get_IsReadOnly();
      }
    }
    bool global::System.Collections.IList.IsReadOnly {
      get {
        return get_IsReadOnly();
      }
    }
    /// <summary>
    /// Reads through the untyped path and casts to T. An element of another type throws
    /// InvalidCastException, and a null element with a value-type T throws NullReferenceException.
    /// </summary>
    public T get_Item(int index) {
      T result = (T)IList_get_Item(index);
      return result;
    }
    public void set_Item(int index, T Value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    /// <summary>
    /// The setter reaches set_Item and so always throws.
    /// </summary>
    T global::System.Collections.Generic.IList<T>.this[int index] {
      get {
        return get_Item(index);
      }
      set {
        set_Item(index, value);
      }
    }
    /// <summary>
    /// Index checking is left to the derived list's own indexer.
    /// </summary>
    private object IList_get_Item(int index) {
      return ((IList)fPolicy.GetDerivedValue(fLocator))[index];
    }
    public void set_Item(int index, object Value) {
      throw new InvalidOperationException(global::Borland.Delphi.Units.System.GetResourceString(typeof(global::Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly"));
    }
    object global::System.Collections.IList.this[int index] {
      get {
        return IList_get_Item(index);
      }
      set {
        set_Item(index, value);
      }
    }
    /// <summary>
    /// DerivedMultilinkFrontsidePolicy calls this through Activator.CreateInstance. Neither
    /// argument is checked, so a null policy or locator only shows up as a NullReferenceException
    /// on first access.
    /// </summary>
    public FrontsideDerivedMultilinkAdapter(Locator locator, DerivedMemberFrontsidePolicy policy) {
      fLocator = locator;
      fPolicy = policy;
    }
    public void Free() {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public global::Borland.Delphi.ClassHandle ClassType() {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(0x4)]
    public static string ClassName(AdapterClassRef Self) {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(0x4)]
    public static bool ClassNameIs(AdapterClassRef Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(0x4)]
    [return: TAliasType(typeof(global::Borland.Delphi.ClassHandle))]
    public static global::Borland.Delphi.ClassHandle ClassParent(AdapterClassRef Self) {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(0x4)]
    public static Type ClassInfo(AdapterClassRef Self) {
      return TObjectHelper.ClassInfo(Self);
    }
    [TMethod(0x4)]
    public static bool InheritsFrom(AdapterClassRef Self, global::Borland.Delphi.ClassHandle AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(0x4)]
    public static System.Reflection.MemberInfo MethodAddress(AdapterClassRef Self, [In] string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(0x4)]
    public static string MethodName(AdapterClassRef Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Forces the FrontsidePolicy unit's static constructor to run before the first use of each
    /// closed adapter type.
    /// </summary>
    static FrontsideDerivedMultilinkAdapter() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Eco.Internal.Units.FrontsidePolicy).TypeHandle);
    }
  } // FrontsideDerivedMultilinkAdapter
} // Eco.Internal
