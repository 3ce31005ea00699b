/*
 * Adapts an object-list member of a cached object to the element and object-list interfaces by
 * forwarding each operation to the IList returned from GetAsObject, converting between frontend
 * objects and locators on the way. Reads subscribe the caller through AutoSubscribe before
 * touching the list, and fAdaptedList does so on every call. Fetch helpers build locator arrays
 * from the member's stored value and pass them to the persistence handler of the frontside policy.
 * The nested factory creates adapters from a locator and a member policy, and static constructors
 * run the unit's class constructor before first use.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using Eco.ObjectRepresentation;
using Eco.Cache;
using Eco.Framework;
using Eco.UmlRt;
using Eco.Services;
using Eco.ObjectImplementation;
using Borland.Delphi;

namespace Eco.Internal
{
	[TUnitName("Eco.Internal.ObjectListPropertyAdapter")]
	public partial class TBoldObjectListPropertyAdapter : TBoldMemberPropertyAdapter, IObjectList, IElementCollection, IElement, System.Collections.ICollection, System.Collections.IEnumerable, IObjectContainer
	{
		/// <summary>
		/// Class-reference type for the adapter; its static constructor stores the handle in ads
		/// and forces the adapter's own static constructor to run.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class ObjectListAdapterFactory : TBoldMemberPropertyAdapter.AdapterMetaclass
		{
			public ObjectListAdapterFactory() : base()
			{
				FInstanceTypeHandle = typeof(TBoldObjectListPropertyAdapter).TypeHandle;
				// Sets the parent class reference to adi, the handle of the base adapter's class
				// reference.
				FClassParent = TBoldMemberPropertyAdapter.AdapterMetaclass.adi;
			}

			static ObjectListAdapterFactory()
			{
				ads = new TBoldObjectListPropertyAdapter.ObjectListAdapterFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectListPropertyAdapter).TypeHandle);
			}

			public virtual object CreateAdapter(Locator Locator, MemberFrontsidePolicy MemberPolicy)
			{
				object Result = default(object);
				Result = new TBoldObjectListPropertyAdapter(Locator, MemberPolicy);

				return Result;
			}
		}

		#pragma warning disable 169
		/// <summary>
		/// Brings the member's contents up to date through the member policy with the given
		/// strategy; EnsureIdsOnly and EnsureObjects call it.
		/// </summary>
		private void InternalEnsure(FetchStrategy Strategy)
		{
			
			MemberPolicy.EnsureContentsCurrent(Locator, Strategy);
		}
		#pragma warning restore 169
		
		static TBoldObjectListPropertyAdapter()
		{
			// Runs the unit's class constructor so that its setup is done before any adapter is
			// used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.ObjectListPropertyAdapter).TypeHandle);
		}

		public TBoldObjectListPropertyAdapter(Locator Locator, MemberFrontsidePolicy MemberPolicy) : base(Locator, MemberPolicy)
		{
		}

		/// <summary>
		/// Subscribes first so that a reader enumerating the list is told of later changes.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			System.Collections.IEnumerator Result = default(System.Collections.IEnumerator);
			AutoSubscribe();
			Result = ObjectListHelper.GetObjectListEnumerator(this);
			
			return Result;
		}

		new public void SubscribeToValue(Subscription.ISubscriber subscriber)
		{
			base.SubscribeToValue(subscriber);
		}

		new public bool get_Mutable()
		{
			bool Result = base.get_Mutable();
			return Result;
		}

		new public bool get_ReadOnly()
		{
			bool Result = base.get_ReadOnly();
			return Result;
		}

		new public bool get_IsProperty()
		{
			bool Result = base.get_IsProperty();
			return Result;
		}

		public int get_Count()
		{
			int Result = 0;
			AutoSubscribe();
			Result = fAdaptedList().Count;
			return Result;
		}

		public bool get_IsSynchronized()
		{
			bool Result = false;
			return Result;
		}

		/// <summary>
		/// SyncRoot hands out the adapted list itself, so callers that lock on it lock that list.
		/// </summary>
		public object get_SyncRoot()
		{
			object Result = default(object);
			Result = fAdaptedList();
			return Result;
		}

		/// <summary>
		/// Writes locators, not frontend objects, starting at array_[index]; for index 2 and three
		/// items it fills slots 2, 3 and 4.
		/// </summary>
		public void CopyTo(System.Array array_, int index)
		{
			AutoSubscribe();
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
				array_.SetValue(GetItem(I), index + I);
		}

		/// <summary>
		/// A read-only clone is a constant built directly from the current value; a writable clone
		/// is a new variable of the same collection type, and the value is assigned to it
		/// afterwards.
		/// </summary>
		public override IElement CloneValue(bool ReadOnly)
		{
			IElement Result = default(IElement);
			AutoSubscribe();
			if (ReadOnly)
				Result = FrontsidePolicy.VariableFactory.CreateConstant((IClassifier)get_UMLCollectionType(), GetAsObject());
			else
			{
				Result = FrontsidePolicy.VariableFactory.CreateVariable((IClassifier)get_UMLCollectionType());
				Result.AsObject = GetAsObject();
			}
			
			return Result;
		}

		public override ContentType get_ContentType()
		{
			ContentType Result = ContentType.ctCollection;
			return Result;
		}

		public override IElementCollection GetAsCollection()
		{
			IElementCollection Result = default(IElementCollection);
			Result = this;
			return Result;
		}

		/// <summary>
		/// Equal to another list holding the same objects, in any order, as GetIsEqualHashCode
		/// assumes.
		/// </summary>
		public override bool IsEqual(IElement element)
		{
			// The count check rules out lists of different size first; each item is then searched
			// for in the other list with IsEqual, so order does not matter and [a,b] matches
			// [b,a].
			AutoSubscribe();
			IElementCollection other = element as IElementCollection;
			int Count = GetCount();
			if (other == null || other.Count != Count)
				return false;
			for (int I = 0; I < Count; I++)
			{
				IElement item = GetItem(I);
				bool found = false;
				foreach (IElement candidate in other)
					found |= item.IsEqual(candidate);
				if (!found)
					return false;
			}
			return true;
		}

		/// <summary>
		/// XOR of the item hash codes does not depend on order, which matches the order-free
		/// comparison in IsEqual; an empty list hashes to 0.
		/// </summary>
		public override int GetIsEqualHashCode()
		{
			int Result = 0;
			AutoSubscribe();
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
				Result ^= ((IElement)GetItem(I)).GetIsEqualHashCode();
			
			return Result;
		}

		public override void Assign(IElement Element)
		{
		}

		public override IClassifier get_UMLType()
		{
			IClassifier Result = default(IClassifier);
			Result = get_UMLCollectionType();
			return Result;
		}

		/// <summary>
		/// Always throws, because the list has no single typed value.
		/// </summary>
		public override T GetValue<T>()
		{
			T Result = default(T);
			throw new System.NotSupportedException("TBoldObjectListPropertyAdapter");
		}

		public override System.Collections.Generic.IList<T> GetAsIList<T>()
		{
			System.Collections.Generic.IList<T> Result = default(System.Collections.Generic.IList<T>);
			AutoSubscribe();
			Result = new ObjectListAdapter<T>(GetAsObject() as System.Collections.IList);
			return Result;
		}

		/// <summary>
		/// The contained class is the element type of the collection type, cast to IClass.
		/// </summary>
		IClass IObjectContainer.UmlClass {
			get {
				IClass Result = default(IClass);
				Result = (IClass)get_UMLCollectionType().ElementType;
				return Result;
			}
		}

		/// <summary>
		/// Each call subscribes and reads the member value again through GetAsObject, so callers
		/// see the current list; GetCount and GetItem both go through here.
		/// </summary>
		private System.Collections.IList fAdaptedList()
		{
			System.Collections.IList Result = default(System.Collections.IList);
			AutoSubscribe();
			Result = (System.Collections.IList)(GetAsObject());
			return Result;
		}

		private int GetCount()
		{
			int Result = 0;
			Result = fAdaptedList().Count;
			return Result;
		}

		/// <summary>
		/// Converts the stored frontend object at index into its locator, and that locator is the
		/// IObjectInstance handed out.
		/// </summary>
		private IObjectInstance GetItem(int index)
		{
			IObjectInstance Result = default(IObjectInstance);
			Result = FrontsideUtils.GetLocatorFromFrontendObject(fAdaptedList()[index]);
			return Result;
		}

		#pragma warning disable 169
		/// <summary>
		/// Any element whose content type is not ctObject is rejected with an ArgumentException, so
		/// the IElement-based Add, Insert and indexer setter accept only objects.
		/// </summary>
		private static IObject AssertedIObject(IElement Value)
		{
			IObject Result = default(IObject);
			if (Value.ContentType != ContentType.ctObject)
				throw new System.ArgumentException(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sElementNotObject"));
			Result = (IObject)(Value);
			return Result;
		}
		#pragma warning restore 169

		public void Clear()
		{
			fAdaptedList().Clear();
		}

		void IObjectContainer.Clear()
		{
			this.Clear();
		}

		void IElementCollection.Clear()
		{
			this.Clear();
		}

		public IObjectList GetAsList()
		{
			IObjectList Result = default(IObjectList);
			Result = this;
			return Result;
		}

		public IObjectInstance get_Item(int index)
		{
			IObjectInstance Result = default(IObjectInstance);
			AutoSubscribe();
			Result = GetItem(index);
			return Result;
		}

		public void set_Item(int index, IObjectInstance Value)
		{
			fAdaptedList()[index] = Value.AsObject;
		}

		/// <summary>
		/// Removal of deleted objects cannot be switched off: the getter always reports true,
		/// setting false throws InvalidOperationException, and setting true does nothing.
		/// </summary>
		public bool get_RemoveDeletedObjects()
		{
			bool Result = true;
			return Result;
		}

		public void set_RemoveDeletedObjects(bool value)
		{
			
			if (!value)
				throw new System.InvalidOperationException();
			
		}

		public void Add(IObject value)
		{
			fAdaptedList().Add(value.AsObject);
		}

		public bool Contains(IObject value)
		{
			bool Result = false;
			AutoSubscribe();
			Result = fAdaptedList().Contains(value.AsObject);
			return Result;
		}

		public int IndexOf(IObject value)
		{
			int Result = 0;
			AutoSubscribe();
			Result = fAdaptedList().IndexOf(value.AsObject);
			return Result;
		}

		public void Insert(int index, IObject value)
		{
			fAdaptedList().Insert(index, value.AsObject);
		}

		/// <summary>
		/// Only an ordered association end supports Move; the structural feature is cast to
		/// IAssociationEnd, so a feature of another kind makes the cast throw.
		/// </summary>
		public bool get_SupportsMove()
		{
			bool Result = false;
			var Feature = (IAssociationEnd)(get_StructuralFeature());
			{
				Result = Feature.Ordering == OrderingKind.okOrdered;
				return Result;
			}
			
		}

		/// <summary>
		/// toPos indexes the list after the removal: for [a,b,c], Move(0,2) removes a to give
		/// [b,c], then inserts it at 2 to give [b,c,a].
		/// </summary>
		public void Move(int fromPos, int toPos)
		{
			
			object AObj = fAdaptedList()[fromPos];
			fAdaptedList().RemoveAt(fromPos);
			fAdaptedList().Insert(toPos, AObj);
			
		}

		public void Remove(IObject value)
		{
			fAdaptedList().Remove(value.AsObject);
		}

		public void RemoveAt(int index)
		{
			fAdaptedList().RemoveAt(index);
		}

		void IElementCollection.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		void IObjectList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		/// <summary>
		/// An empty list returns a new untyped object list without fetching. Otherwise the method
		/// collects locators for all items, resolves MemberName among the class's structural
		/// features, fetches links and related objects in one call, and returns them as a list
		/// typed by the role's class.
		/// </summary>
		public IObjectList EnsureRelatedObjects(string MemberName)
		{
			IObjectList Result = default(IObjectList);
			int I = GetCount();
			if (I > 0)
			{
				Locator[] A = GetLocatorArray(0, I - 1);
				
				Locator[] LocatorList;
				var Role = (IAssociationEnd)(get_UMLClass().AllStructuralFeatures.GetItemByName(MemberName));
				// A missing member name throws InvalidOperationException naming the class and the
				// member; a member that exists but is not an association end fails at the cast
				// above.
				if (Role == null)
				{
					throw new System.InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sNoSuchRoleInClass"), new object[] {get_UMLClass().Name,MemberName}));
				}
				
				LocatorList = FrontsidePolicy.PersistenceHandler.FetchLinksWithObjects(A, Role);
				
				Result = FrontsidePolicy.LocatorCollectionToIObjectList(LocatorList, (IClass)(Role.Type_));
			}
			else
				Result = FrontsidePolicy.VariableFactory.CreateUntypedObjectList(false);
			
			return Result;
		}

		public void EnsureIdsOnly()
		{
			InternalEnsure(FetchStrategy.IDOnly);
		}

		/// <summary>
		/// With no subtypes, members and type information are fetched along with the list; with
		/// subtypes, only ids are fetched here. Either way EnsureRange then fetches every item by
		/// id, and on an empty list it passes 0 and -1, which gives an empty locator array.
		/// </summary>
		public void EnsureObjects()
		{
			
			if (get_UMLClass().SubTypes.Count == 0)
				InternalEnsure(FetchStrategy.MemberAndTypeInfo);
			else
				InternalEnsure(FetchStrategy.IDOnly);
			EnsureRange(0, GetCount() - 1);
		}

		public Eco.ObjectRepresentation.IObjectInstance InternalGet(int index)
		{
			Eco.ObjectRepresentation.IObjectInstance Result = default(Eco.ObjectRepresentation.IObjectInstance);
			AutoSubscribe();
			Result = GetItem(index);
			return Result;
		}

		/// <summary>
		/// AddNew is offered only when the list is writable and its element type is not abstract,
		/// since AddNew instantiates that class.
		/// </summary>
		public bool get_SupportsAddNew()
		{
			bool Result = false;
			{
				Result = !(get_ReadOnly()) && !(get_UMLCollectionType().ElementType.IsAbstract);
				return Result;
			}
			
		}

		public bool get_SupportsRemoveAt()
		{
			bool Result = false;
			{
				Result = !(get_ReadOnly());
				return Result;
			}
			
		}

		/// <summary>
		/// Creates a new object of the member's class through the frontside policy and appends it
		/// at the end.
		/// </summary>
		public IElement AddNew()
		{
			IElement Result = default(IElement);
			IObject Obj = FrontsidePolicy.CreateNewObject(get_UMLClass());
			Add(Obj);
			Result = Obj;
			return Result;
		}

		IElement IElementCollection.AddNew()
		{
			return this.AddNew();
		}

		IElement IObjectList.AddNew()
		{
			return this.AddNew();
		}

		/// <summary>
		/// The getter passes the item and its index to ObjectListHelper.EnsureFetchedPage before
		/// returning it; the setter accepts only object elements.
		/// </summary>
		IElement IElementCollection.this[int index] {
			get {
				IElement Result = default(IElement);
				AutoSubscribe();
				IObject Obj = GetItem(index);
				ObjectListHelper.EnsureFetchedPage(this, Obj, index);
				Result = Obj;
				return Result;
			}
			set {
				set_Item(index, AssertedIObject(value).ObjectInstance);
			}
		}

		public void IElementCollection_Add(IElement value)
		{
			Add(AssertedIObject(value));
		}

		void IElementCollection.Add(IElement value)
		{
			IElementCollection_Add(value);
		}

		public bool IElementCollection_Contains(IElement value)
		{
			bool Result = false;
			{
				// A non-object element yields false without reading the list, because the && stops
				// before the cast.
				Result = value.ContentType == ContentType.ctObject && Contains((IObject)(value));
				return Result;
			}
			
		}

		bool IElementCollection.Contains(IElement value)
		{
			return IElementCollection_Contains(value);
		}

		/// <summary>
		/// Null and non-object elements give -1, the same answer IList.IndexOf gives for an absent
		/// object.
		/// </summary>
		public int IElementCollection_IndexOf(IElement value)
		{
			int Result = 0;
			if (value != null)
			{
				if (value.ContentType == ContentType.ctObject)
				{
					Result = IndexOf((IObject)(value));
				}
				else
					Result = -1;
			}
			else
				Result = -1;
			
			return Result;
		}

		int IElementCollection.IndexOf(IElement value)
		{
			return IElementCollection_IndexOf(value);
		}

		public void IElementCollection_Insert(int index, IElement value)
		{
			Insert(index, AssertedIObject(value));
		}

		void IElementCollection.Insert(int index, IElement value)
		{
			IElementCollection_Insert(index, value);
		}

		/// <summary>
		/// Non-object elements are ignored silently, while Add and Insert throw for them.
		/// </summary>
		public void IElementCollection_Remove(IElement value)
		{
			{
				if (value.ContentType == ContentType.ctObject)
				{
					Remove((IObject)(value));
				}
				
			}
			
		}

		void IElementCollection.Remove(IElement value)
		{
			IElementCollection_Remove(value);
		}

		ICollectionType IElementCollection.UmlCollectionType {
			get {
				ICollectionType Result = default(ICollectionType);
				// Taken from the type of the member feature rather than from
				// get_UMLCollectionType.
				Result = MemberPolicy.Feature.Type_.CollectionType;
				return Result;
			}
		}

		/// <summary>
		/// Fetches ids only, for the items from FromIndex to ToIndex inclusive.
		/// </summary>
		public void EnsureRange(int FromIndex, int ToIndex)
		{
			Locator[] Locators = GetLocatorArray(FromIndex, ToIndex);
			FrontsidePolicy.PersistenceHandler.Fetch(Locators, new int[0], FetchStrategy.IDOnly);
		}

		#pragma warning disable 169
		/// <summary>
		/// Reads the stored member value straight from the member policy rather than through
		/// fAdaptedList, so building the array does not subscribe. Length is ToIndex - FromIndex +
		/// 1, clamped at 0: (0, -1) gives an empty array and the loop never runs, while (2, 4)
		/// gives three locators taken from items 2, 3 and 4.
		/// </summary>
		private Locator[] GetLocatorArray(int FromIndex, int ToIndex)
		{
			int Length = ToIndex - FromIndex + 1;
			Locator[] NewLocators = new Locator[Length < 0 ? 0 : Length];
			var OldLocators = (System.Collections.IList)(MemberPolicy.RetrieveMemberValue(Locator));
			for (int I = FromIndex; I <= ToIndex; I++)
				NewLocators[I - FromIndex] = FrontsideUtils.GetLocatorFromFrontendObject(OldLocators[I]);
			return NewLocators;
		}
		#pragma warning restore 169

		public void SetValue<T>(T value)
		{
			base.SetValue<T>(value);
		}

		public override void set_AsObject(object value)
		{
			base.set_AsObject(value);
		}

		public object get_AsObject()
		{
			object Result = base.get_AsObject();
			return Result;
		}

	    /// <summary>
	    /// Explicit interface members route to the get_ and set_ methods above, so each interface
	    /// behaves the same as the public methods.
	    /// </summary>
	    object IElement.AsObject { get => get_AsObject(); set => set_AsObject(value); }
	    ContentType IElement.ContentType => get_ContentType();
	    bool IElement.ReadOnly => get_ReadOnly();
	    bool IElement.Mutable => get_Mutable();
	    int System.Collections.ICollection.Count => get_Count();
	    int IObjectContainer.Count => get_Count();
	    bool System.Collections.ICollection.IsSynchronized => get_IsSynchronized();
	    object System.Collections.ICollection.SyncRoot => get_SyncRoot();

	    int IObjectList.Count => get_Count();
	    IObject IObjectList.this[int index] => get_Item(index);

	    bool IObjectList.RemoveDeletedObjects { get => get_RemoveDeletedObjects(); set => set_RemoveDeletedObjects(value); }
	}

	}
