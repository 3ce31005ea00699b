/*
 * Presents one object's many-valued association end as a typed list. FrontsideMultilinkAdapter<T>
 * holds only a locator and a MultilinkFrontsidePolicy, and passes the locator with each call it
 * forwards to that policy, so it stores no elements of its own. Count, item access and enumeration
 * all go back through the policy on every call, so a running enumeration sees changes made during
 * it. AdapterEnumerator<T> walks any IList<T> by index, starting before the first element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Eco;
using Eco.UmlRt;
using Eco.Cache;
using Eco.ObjectImplementation;

namespace Eco.Internal {
 /// <summary>
 /// Index-based enumerator with no version check. Each MoveNext and Current call rereads Count and
 /// the item from the list, so if the list shrinks during a loop, Current throws rather than
 /// returning stale data.
 /// </summary>
 internal class AdapterEnumerator<T> : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<T>, System.IDisposable {
  private System.Collections.Generic.IList<T> FAdapter;
  private int FCurrentIndex;

  public AdapterEnumerator(System.Collections.Generic.IList<T> Adapter) {
   FAdapter = Adapter;
   FCurrentIndex = -1;
  }


  public T Current {
   get {
   T Result;
   Result = default(T);
   // Goes through the non-generic Current so that both range checks apply; the cast then turns the
   // object back into T.
   Result = (T)((System.Collections.IEnumerator) this).Current;
   return Result;
   }
  }




  object System.Collections.IEnumerator.Current {
      get {
      // The index is -1 before the first MoveNext and after Reset, and it stays -1 for an empty
      // list.
      if (FCurrentIndex < 0) {
       throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sEnumeratorIsPositionedBeforeFirstElement"
));
      }
      else {
      // Reached only if the list shrank after MoveNext, because MoveNext never moves past Count -
      // 1.
      if (FCurrentIndex > FAdapter.Count - 1) {
       throw new System.InvalidOperationException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sEnumeratorIsPositionedAfterLastElement"
));
      }
      else {
       Object Result = (Object) FAdapter[FCurrentIndex];
       return Result;
      }}
     }
  }


  public bool MoveNext() {
   bool Result;
   // Advances only while a next element exists, so at the end the index stays on the last element.
   // Example: with Count 2, the calls return true, true, false, and the index goes 0, 1, 1.
   if (FCurrentIndex < FAdapter.Count - 1) {
    this.FCurrentIndex++;
    Result = true;
   }
   else {
    Result = false;
   }
   return Result;
  }





  public void Dispose() {
  }



  #region IEnumerator Members


  public void Reset() {
   FCurrentIndex = -1;
  }


  #endregion

 }

 public class FrontsideMultilinkAdapter<T> : System.Collections.IList, System.Collections.ICollection, System.Collections.Generic.ICollection<T>, System.Collections.Generic.IList<T>, IEcoList<T>, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
  private Locator fLocator;
  private MultilinkFrontsidePolicy fPolicy;

  /// <summary>
  /// Copies one element at a time through the non-generic indexer, so each item comes from the
  /// policy. The index must leave room for Count items: with Length 5 and Count 3, index 0 to 2
  /// pass and 3 throws.
  /// </summary>
  private void InternalCopyTo(System.Array arr, int index) {
   int i;
   int vCount;
   if (arr == null) {
    throw new System.ArgumentNullException("arr");
   }
   if ((index < 0) || (index > arr.Length - Count)) {
    throw new System.ArgumentOutOfRangeException("index");
   }
   if (arr.Rank != 1) {
    throw new System.ArgumentException(Borland.Delphi.Units.System .__n1ed976cf218efd4876055e6d(typeof (Eco.Internal.Units.BORepresentationConst)
,"Eco.Internal.BORepresentationConst:sIllegalArrayDimension"
), "arr");
   }
   vCount = Count;
   for (i = 0; i < vCount; i++) {
    ((IList) arr)[i + index] = ((IList) this)[i];
   }
  }


  /// <summary>
  /// Both enumerator methods return a new AdapterEnumerator over this adapter, so enumeration reads
  /// through the policy.
  /// </summary>
  public IEnumerator IList_GetEnumerator() {
   IEnumerator Result;
   Result = new AdapterEnumerator<T>(this);
   return Result;
  }


  IEnumerator IEnumerable.GetEnumerator() {
   return IList_GetEnumerator();
  }


  public IEnumerator<T> GetEnumerator() {
   IEnumerator<T> Result;
   Result = new AdapterEnumerator<T>(this);
   return Result;
  }


  public void CopyTo(System.Array arr, int index) {
   InternalCopyTo(arr, index);
  }


  public void CopyTo(T[] arr, int index) {
   InternalCopyTo(arr, index);
  }


  /// <summary>
  /// Returns the locator, not a separate lock object.
  /// </summary>
  public object SyncRoot {
   get {
    object Result;
    Result = fLocator;
    return Result;
   }
  }


  public bool IsSynchronized {
   get {
    return false;
   }
  }


  /// <summary>
  /// Asked of the policy on each call; nothing is cached here.
  /// </summary>
  public int Count {
   get {
    int Result;
    Result = fPolicy.GetCount(fLocator);
    return Result;
   }
  }


  public void Add(T value) {
   fPolicy.Add(fLocator, value);
  }


  public int Add(object value) {
   int Result;
   Result = fPolicy.Add(fLocator, value);
   return Result;
  }


  public void Clear() {
   fPolicy.Clear(fLocator);
  }


  public bool Contains(T value) {
   bool Result;
   Result = fPolicy.Contains(fLocator, value);
   return Result;
  }


  public bool Contains(object value) {
   bool Result;
   Result = fPolicy.Contains(fLocator, value);
   return Result;
  }


  public int IndexOf(T value) {
   int Result;
   Result = fPolicy.IndexOf(fLocator, value);
   return Result;
  }


  public int IndexOf(object value) {
   int Result;
   Result = fPolicy.IndexOf(fLocator, value);
   return Result;
  }


  public void Insert(int index, T value) {
   fPolicy.Insert(fLocator, index, value);
  }


  public void Insert(int index, object value) {
   fPolicy.Insert(fLocator, index, value);
  }


  /// <summary>
  /// The result comes from a presence check made before removal. The policy's Remove is then called
  /// whether or not the item was found.
  /// </summary>
  public bool Remove(T value) {
   bool Result;
   Result = Contains(value);
   fPolicy.Remove(fLocator, value);
   return Result;
  }


  public void Remove(object value) {
   fPolicy.Remove(fLocator, value);
  }


  public void RemoveAt(int index) {
   fPolicy.RemoveAt(fLocator, index);
  }


  public bool IsFixedSize {
   get {
    return false;
   }
  }


  public bool IsReadOnly {
   get {
    return false;
   }
  }


  /// <summary>
  /// The cast to T throws if the policy returns an object that is not a T.
  /// </summary>
  public T this[int index] {
   get {
    T Result;
    Result = default(T);
    Result = (T) fPolicy.GetItem(fLocator, index);
    return Result;
   }
   set {
    fPolicy.SetItem(fLocator, index, value);
   }
  }


  object IList.this[int index] {
   get {
    object Result;
    Result = fPolicy.GetItem(fLocator, index);
    return Result;
   }
   set {
    fPolicy.SetItem(fLocator, index, value);
   }
  }


  /// <summary>
  /// Stores both arguments without checks; GetAdapterType relies on this when it builds a prototype
  /// with two nulls.
  /// </summary>
  public FrontsideMultilinkAdapter(Locator locator, MultilinkFrontsidePolicy policy) {
   fLocator = locator;
   fPolicy = policy;
  }

 }
}
