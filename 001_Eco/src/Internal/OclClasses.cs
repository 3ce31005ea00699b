using System;
using Borland.Delphi;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Eco.UmlRt;
using Eco.Internal.Units;
using Eco.Ocl.Support;
using Eco.Subscription;
using Eco.Exceptions;

namespace Eco.Internal
{
	/// <summary>
	/// Metamodel class for an Ocl type
	/// </summary>
	[TUnitName("Eco.Internal.BoldOclClasses")]
	public partial class TOclType : IInternalTypeAccess, IOclType
	{
		private static TOclType C_AnyInstance;
		private static TOclType C_TypeInstance;
		private static TOclType C_ObjectInstance;
		private static TOclType C_AnyListInstance;
		private static TOclType C_ObjectListInstance;
		private static TOclType C_EnumLiteralInstance;
		internal IClassifier UmlClassifier;
		internal string fName;

		/// <summary>
		/// Only types that expose IInternalTypeAccess can be checked, because conformance needs the
		/// concrete TOclType; any other IOclType raises ArgumentException.
		/// </summary>
		public bool ConformsTo (IOclType OclType)
		{
			bool Result;
			if (OclType is IInternalTypeAccess) {
				IInternalTypeAccess TypeInternals = (IInternalTypeAccess)OclType;
				Result = OclConformsTo (TypeInternals.GetType ());
			}
			else
				throw new ArgumentException (Borland.Delphi.Units.System.LoadResString (typeof(BoldOclError), "Eco.Internal.BoldOclError:boeParameterIsNotTOclType"), "OclType");
			return Result;
		}

		IOclType IOclType.CollectionType { get { return this.CollectionType (); } }
        IOclType IOclType.ElementType { get { return this.ElementType (); } }

		/// <summary>
		/// Returns the name of the type
		/// </summary>
		/// <returns>The type name</returns>
		public string Name ()
		{
			string Result;
			Result = fName;
			return Result;
		}

		public TOclType GetType ()
		{
			TOclType Result;
			Result = this;
			return Result;
		}

		/// <summary>
		/// Constructor for internal use only
		/// </summary>
		/// <param name="Name">type name</param>
		/// <param name="Unused">unused argument used to prevent this constructor
		/// from colliding with the external one</param>
		[TIdentifier("InternalCreate")]
		protected TOclType (string Name, [In, DefaultParameterValue (CreateMode.None)] CreateMode Unused)
		{
			// Used only for classifier-less sentinel types; UmlClassifier stays null, which every
			// Is...Type check depends on.
			fName = Name;
		}

		/// <summary>
		/// Creates an instance of TOcltype based on an UML type
		/// </summary>
		/// <param name="UMLType">an UML type</param>
		public TOclType (IClassifier UMLType)
		{
			// A null classifier is rejected because a null UmlClassifier marks a sentinel type.
			if (UMLType == null)
				throw new ArgumentNullException ("UMLType");
			UmlClassifier = UMLType;
			fName = UMLType.Name;
		}

		static TOclType ()
		{
			// The unit class constructor of BoldOclClasses is forced to run before the sentinels
			// are built, so unit-level setup is complete before any type instance exists.
			RuntimeHelpers.RunClassConstructor (typeof(BoldOclClasses).TypeHandle);
			// These sentinels have no UML classifier. They are recognized by reference through
			// Equals, so each must be created exactly once and never replaced.
			C_AnyInstance = new TOclType ("<Any>", CreateMode.None);
			C_TypeInstance = new TOclType ("<Type>", CreateMode.None);
			C_ObjectInstance = new TOclType ("<Any Object>", CreateMode.None);
			C_AnyListInstance = new TOclType ("Collection(<Any>)", CreateMode.None);
			C_ObjectListInstance = new TOclType ("Collection(<Any Object>)", CreateMode.None);
			C_EnumLiteralInstance = new TOclType ("<Enum Literal>", CreateMode.None);
		}

		/// <summary>
		/// Returns a TOclType based on "AnyType." AnyType is supertype to
		/// all OCL types and will cause no type errors when used in an
		/// OCL evaluation.
		/// </summary>
		/// <returns>a TOclType based on "AnyType."</returns>
		public static TOclType AnyType ()
		{
			TOclType Result;
			Result = C_AnyInstance;
			return Result;
		}

		public static TOclType TypeType ()
		{
			TOclType Result;
			Result = C_TypeInstance;
			return Result;
		}

		/// <returns>a TOclType based on TAnyType -> TAnyListType</returns>
		public static TOclType AnyListType ()
		{
			TOclType Result;
			Result = C_AnyListInstance;
			return Result;
		}

		/// <returns>a TOclType based on TObjectType -> TObjectListType</returns>
		public static TOclType ObjectListType ()
		{
			TOclType Result;
			Result = C_ObjectListInstance;
			return Result;
		}

		/// <returns>the TOclType to match TObject</returns>
		public static TOclType AnyObjectType ()
		{
			TOclType Result;
			Result = C_ObjectInstance;
			return Result;
		}

		/// <returns>an anonymous enum literal.
		/// Internal!</returns>
		public static TOclType EnumLiteralType ()
		{
			TOclType Result;
			Result = C_EnumLiteralInstance;
			return Result;
		}

		/// <summary>
		/// Returns true if this instance is a list type instance
		/// </summary>
		/// <returns>True if this instance is a list type instance</returns>
		public bool IsListType ()
		{
			bool Result;
			// A type with a classifier is a list only when the model marks it as a collection
			// type; without one, only the two collection sentinels count.
			if (UmlClassifier != null)
				Result = UmlClassifier.ClassifierType == ClassifierType.collection;
			else
				Result = (this.Equals (AnyListType ()) || this.Equals (ObjectListType ()));
			return Result;
		}

		public bool IsObjectListType ()
		{
			bool Result = false;
			// The object-list sentinel is checked first because it has no classifier to inspect.
			if (this.Equals (ObjectListType ()))
				Result = true;
			else if (UmlClassifier != null)
				Result = (UmlClassifier.ClassifierType == ClassifierType.collection) && (((ICollectionType)UmlClassifier).ElementType.ClassifierType == ClassifierType.instance);
			return Result;
		}

		/// <summary>
		/// Returns true if self is an object type (or TAnyObject)
		/// </summary>
		/// <returns>True if this is an object type</returns>
		public bool IsObjectType ()
		{
			bool Result;
			if (UmlClassifier != null)
				Result = UmlClassifier.ClassifierType == ClassifierType.instance;
			else
				Result = this.Equals (AnyObjectType ());
			return Result;
		}

		/// <summary>
		/// Returns true if self is a primitive type
		/// </summary>
		/// <returns>True if self is a primitive type</returns>
		public bool IsPrimitiveType ()
		{
			bool Result = (UmlClassifier != null) && (UmlClassifier.ClassifierType == ClassifierType.simple);
			return Result;
		}

		/// <summary>
		/// Returns true if self is an enum type (or anonymous enum literals)
		/// </summary>
		/// <returns>True if self is an enum type (or anonymous enum literals)</returns>
		public bool IsEnumType ()
		{
			bool Result = ((UmlClassifier != null) && (UmlClassifier.ClassifierType == ClassifierType.enumeration)) || this.Equals (EnumLiteralType ());
			return Result;
		}

		/// <summary>
		/// Returns true if this type is a simple type
		/// </summary>
		/// <returns>True if this type is a simple type</returns>
		public bool IsSimpleType ()
		{
			bool Result = IsPrimitiveType () || IsEnumType ();
			return Result;
		}

		/// <summary>
		/// Returns true if self is the same type as OclType
		/// </summary>
		/// <param name="oclType">the type that we want to compare
		/// this instance with</param>
		/// <returns>True if self is the same type as OclType</returns>
		public bool IsSameType (IOclType oclType)
		{
			bool Result;
			if (oclType is TOclType) {
				TOclType BoldType = (TOclType)oclType;
				// Two distinct TOclType wrappers count as the same type when they wrap the same
				// classifier, because CollectionType and ElementType build a new wrapper on each
				// call. Sentinels match only by reference.
				Result = Eco.Support.EcoSupport.ReferenceEqualsFix (this, BoldType) || (HasUmlType () && BoldType.HasUmlType () && (BoldType.UMLType == UMLType));
			}
			else
				Result = false;
			return Result;
		}

		/// <summary>
		/// Performs an OCL conformance check between self and OclType
		/// </summary>
		/// <param name="OclType">The type with which we want to compare
		/// this instance.</param>
		/// <returns>True if conformance</returns>
		public bool OclConformsTo (TOclType OclType)
		{
			bool Result;
			// Reference equality comes first, so the built-in sentinel types conform to themselves
			// even though they have no UML classifier to compare.
			if (this.Equals (OclType))
				Result = true;
			else if (OclType.IsListType ())
			{
				// Collection against collection is decided by element types alone, so Bag(Person)
				// conforms to Set(Person) when Person conforms to Person.
				if (IsListType ())
					Result = ElementType ().OclConformsTo (OclType.ElementType ());
				else
					Result = OclConformsTo (OclType.ElementType ());
			}
			else if (Equals (OclType, AnyType ()))
				Result = true;
			else if (Equals (OclType, AnyObjectType ()))
				Result = IsObjectType ();
			else if (this.Equals (EnumLiteralType ()))
				Result = OclType.IsEnumType ();
			else if (OclType.HasUmlType () && HasUmlType ())
				Result = UMLType.ConformsTo (OclType.UMLType);
			else
				Result = false;
			return Result;
		}

		/// <summary>
		/// Returns the least common supertype for this instance and the
		/// supplied OclType, as defined in OCL.
		/// </summary>
		/// <param name="OclType">type</param>
		/// <returns>the least common supertype between self and OclType</returns>
		public IOclType LeastCommonType (IOclType OclType)
		{
			IOclType Result;
			if (IsSameType (OclType))
				Result = this;
			else if (this.Equals (AnyType ()) || OclType.IsSameType (AnyType ()) || !HasUmlType () || !OclType.HasUmlType ())
				Result = AnyType ();
			else if (IsListType ())
			{
				// Mixing a collection with a single value has no common collection type, so the
				// result is AnyType.
				if (!OclType.IsListType ())
					Result = AnyType ();
				else if (UMLType.ConformsTo (OclType.UMLType))
					Result = OclType;
				else if (OclType.UMLType.ConformsTo (UMLType))
					Result = this;
				else
				{
					// Neither collection conforms to the other; ask the UML model for a shared
					// supertype. A null answer falls back to an untyped collection.
					IClassifier Common = UMLType.LeastCommonType (OclType.UMLType);
					if (Common != null)
						Result = new TOclType (Common);
					else if (IsObjectListType () && OclType.IsObjectListType ())
						Result = ObjectListType ();
					else
						Result = AnyListType ();
				}
			}
			else if (UMLType.ConformsTo (OclType.UMLType))
				Result = OclType;
			else if (OclType.UMLType.ConformsTo (UMLType))
				Result = this;
			else
			{
				// Same fallback for single types: when the model finds no common classifier, two
				// object types widen to <Any Object> and anything else widens to <Any>.
				IClassifier Common = UMLType.LeastCommonType (OclType.UMLType);
				if (Common != null)
					Result = new TOclType (Common);
				else if (IsObjectType () && OclType.IsObjectType ())
					Result = AnyObjectType ();
				else
					Result = AnyType ();
			}
			return Result;
		}

		/// <summary>
		/// Returns the unspecified collection type for the current
		/// type. E g Collection(Person) for Person.
		/// </summary>
		/// <returns>a new TOclType instance for the unspecified collection
		/// type (TCollectionType)</returns>
		public TOclType CollectionType ()
		{
			TOclType Result;
			// Each call returns a new wrapper, so compare results with IsSameType rather than by
			// reference. Only the <Any> and <Any Object> sentinels have a collection form; others
			// throw.
			if (UmlClassifier != null)
				Result = new TOclType (UmlClassifier.CollectionType);
			else if (this.Equals (AnyObjectType ()))
				Result = ObjectListType ();
			else if (this.Equals (AnyType ()))
				Result = AnyListType ();
			else
				throw new EcoInternalErrorException ("No collection type available");
			return Result;
		}

		/// <summary>
		/// Returns the bag collection type for the current type. E g Bag(Person) for Person.
		/// </summary>
		/// <returns>a new TOclType instance for the bag collection
		/// type (TCollectionType)</returns>
		public IOclType BagType ()
		{
			IOclType Result;
			// The classifier is cast to ICollectionType unconditionally, so this is meant only for
			// types that are already collections.
			if (UmlClassifier != null)
				Result = new TOclType (((ICollectionType)UmlClassifier).CollectionKinds.BagType);
			else
				throw new EcoInternalErrorException ("No collection type available");
			return Result;
		}

		/// <summary>
		/// Returns the sequence collection type for the current type. E g Sequence(Person) for Person.
		/// </summary>
		/// <returns>a new TOclType instance for the sequence collection
		/// type (TCollectionType)</returns>
		public IOclType SequenceType ()
		{
			IOclType Result;
			if (UmlClassifier != null)
				Result = new TOclType (((ICollectionType)UmlClassifier).CollectionKinds.SequenceType);
			else
				throw new EcoInternalErrorException ("No collection type available");
			return Result;
		}

		/// <summary>
		/// Returns the set collection type for the current type. E g Set(Person) for Person.
		/// </summary>
		/// <returns>a new TOclType instance for the set collection
		/// type (TCollectionType)</returns>
		public IOclType SetType ()
		{
			IOclType Result;
			if (UmlClassifier != null)
				Result = new TOclType (((ICollectionType)UmlClassifier).CollectionKinds.SetType);
			else
				throw new EcoInternalErrorException ("No collection type available");
			return Result;
		}

		/// <summary>
		/// Returns the ordered set collection type for the current type.
		/// E g OrderedSet(Person) for Person.
		/// </summary>
		/// <returns>a new TOclType instance for the ordered set collection
		/// type (TCollectionType)</returns>
		public IOclType OrderedSetType ()
		{
			IOclType Result;
			if (UmlClassifier != null)
				Result = new TOclType (((ICollectionType)UmlClassifier).CollectionKinds.OrderedSetType);
			else
				throw new EcoInternalErrorException ("No collection type available");
			return Result;
		}

		/// <summary>
		/// Returns the element type of self, if it is a collection type
		/// </summary>
		/// <returns>the element type of self, if it is a collection type</returns>
		public TOclType ElementType ()
		{
			TOclType Result;
			// IsListType is checked before the cast, so a non-collection classifier reaches the
			// sentinel checks and then throws instead of failing the cast.
			if ((UmlClassifier != null) && IsListType ())
				Result = new TOclType (((ICollectionType)UmlClassifier).ElementType);
			else if (this.Equals (ObjectListType ()))
				Result = AnyObjectType ();
			else if (this.Equals (AnyListType ()))
				Result = AnyType ();
			else
				throw new EcoInternalErrorException ("No element type available");
			return Result;
		}

		/// <summary>
		/// Returns true if this instance contains an UML type.
		/// </summary>
		/// <returns>True if this instance contains an UML type</returns>
		public bool HasUmlType ()
		{
			bool Result = UmlClassifier != null;
			return Result;
		}

		/// <summary>
		/// The UML type instance in this TOcLType instance
		/// </summary>
		/// <exception cref="EcoInternalErrorException">Thrown if no UML type instance is
		/// referenced</exception>
		public IClassifier UMLType {
			get {
				IClassifier Result;
				if (UmlClassifier != null)
					Result = UmlClassifier;
				else
					throw new EcoInternalErrorException ("Formal argument lacks UMLType");
				return Result;
			}
		}
		public void Free ()
		{
			TObjectHelper.Free (this);
		}

		[return: TAliasType (typeof(ClassHandle))]
		public ClassHandle ClassType ()
		{
			return TObjectHelper.ClassType (this);
		}

		[TMethod (4)]
		public static string ClassName (OclTypeClass Self)
		{
			return TObjectHelper.ClassName (Self);
		}

		[TMethod (4)]
		public static bool ClassNameIs (OclTypeClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs (Self, Name);
		}

		[TMethod (4)]
		[return: TAliasType (typeof(ClassHandle))]
		public static ClassHandle ClassParent (OclTypeClass Self)
		{
			return TObjectHelper.ClassParent (Self);
		}

		[TMethod (4)]
		public static Type ClassInfo (OclTypeClass Self)
		{
			return TObjectHelper.ClassInfo (Self);
		}

		[TMethod (4)]
		public static bool InheritsFrom (OclTypeClass Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom (Self, AClass);
		}

		[TMethod (4)]
		public static MemberInfo MethodAddress (OclTypeClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress (Self, AName);
		}

		[TMethod (4)]
		public static string MethodName (OclTypeClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName (Self, ACode);
		}

		public object FieldAddress ([In] string AName)
		{
			return TObjectHelper.FieldAddress (this, AName);
		}

		public void Dispatch (ref object Message)
		{
			TObjectHelper.Dispatch (this, ref Message);
		}

		public TOclType ()
		{
		}

		public enum CreateMode : byte
		{
			None
		}
	}

	/// <summary>
	/// Used by TBoldOclSymbol descendants for the argument and result value
	/// lists, which are used in the OCL evaluation.
	/// </summary>
	[TUnitName("Eco.Internal.BoldOclClasses")]
	public partial class TBoldOclSymbolParameters : IOclOperationParameters
	{
		private int fPos;
		private IOclValue[] fValues;
		private IOclValue fResult;
		private SubscriberPair fSubscriberBlock;

		public TBoldOclSymbolParameters ()
		{
			IOclValue[] OldValues = fValues;
			// The array is fixed at 11 slots. fValues is always null during construction, so the
			// copy never runs and every slot starts null.
			IOclValue[] NewValues = new IOclValue[11];
			if (OldValues != null)
				Array.Copy (OldValues, NewValues, Math.Min (OldValues.Length, 11));
			fValues = NewValues;
		}

		/// <summary>
		/// The values, or parameters sent to the operator
		/// </summary>
		public IOclValue[] Values { get { return fValues; } }

		/// <summary>
		/// The result of the operator evaluation
		/// </summary>
		public IOclValue Result {
			set { fResult = value; }
			get { return fResult; }
		}
		/// <summary>
        /// For internal use...
		/// </summary>
		public SubscriberPair SubscriberBlock {
			set { fSubscriberBlock = value; }
			get { return fSubscriberBlock; }
		}

        [Browsable(false)]
		public int Position {
			set
			{ 
			    // The position is stored as given, with no bounds check against the 11 value
			    // slots.
			    fPos = value;
			}
			get
			{
                return fPos;
			}
		}

		int IOclOperationParameters.pos {
			get { return fPos; }
		}

		public void Free ()
		{
			TObjectHelper.Free (this);
		}

		[return: TAliasType (typeof(ClassHandle))]
		public ClassHandle ClassType ()
		{
			return TObjectHelper.ClassType (this);
		}

		[TMethod (4)]
		public static string ClassName (OclSymbolParametersClass Self)
		{
			return TObjectHelper.ClassName (Self);
		}

		[TMethod (4)]
		public static bool ClassNameIs (OclSymbolParametersClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs (Self, Name);
		}

		[TMethod (4)]
		[return: TAliasType (typeof(ClassHandle))]
		public static ClassHandle ClassParent (OclSymbolParametersClass Self)
		{
			return TObjectHelper.ClassParent (Self);
		}

		[TMethod (4)]
		public static Type ClassInfo (OclSymbolParametersClass Self)
		{
			return TObjectHelper.ClassInfo (Self);
		}

		[TMethod (4)]
		public static bool InheritsFrom (OclSymbolParametersClass Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom (Self, AClass);
		}

		[TMethod (4)]
		public static MemberInfo MethodAddress (OclSymbolParametersClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress (Self, AName);
		}

		[TMethod (4)]
		public static string MethodName (OclSymbolParametersClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName (Self, ACode);
		}

		public object FieldAddress ([In] string AName)
		{
			return TObjectHelper.FieldAddress (this, AName);
		}

		public void Dispatch (ref object Message)
		{
			TObjectHelper.Dispatch (this, ref Message);
		}

		static TBoldOclSymbolParameters ()
		{
			RuntimeHelpers.RunClassConstructor (typeof(BoldOclClasses).TypeHandle);
		}


	}

	/// <summary>
	/// List with nodes (used in the compilation of OCL expressions)
	/// </summary>
	[TUnitName("Eco.Internal.BoldOclClasses")]
	public partial class TBoldOclNodeList
	{
		List<TBoldOclNode> FList;

		private TBoldOclNode GetItem (int index)
		{
			TBoldOclNode Result = FList [index];
			return Result;
		}

		private void PutItem (int index, TBoldOclNode Value)
		{
			// Replacing a node does not release the node it overwrites.
			FList [index] = Value;
		}

		[IndexerName("Items")]
		[Browsable(false)]
		public TBoldOclNode this[int index] {
			set{PutItem(index, value);}
			get{return GetItem(index);}
		}

		public TBoldOclNodeList ()
		{
			FList = new List<TBoldOclNode>();
		}

		/// <summary>
		/// Adds and existing node
		/// </summary>
		/// <param name="Item">the node to be added</param>
		public void Add (TBoldOclNode Item)
		{
			FList.Add(Item);
		}

		/// <summary>
		/// Removes the node at index without freeing it
		/// </summary>
		/// <param name="index">what index(position) to delete</param>
		public void Delete (int index)
		{
			// Later nodes shift down one index.
			FList.RemoveAt(index);
		}

		/// <summary>
		/// Returns the number of nodes in this list
		/// </summary>
		/// <returns>the number of nodes in this list</returns>
		public int Count ()
		{
			int Result = FList.Count;
			return Result;
		}

		/// <summary>
		/// Clears the evalvalues stored in the nodes contained in this list.
		/// (references to persistent elements would otherwise remain unreleased
		/// for a while)
		/// </summary>
		public void ClearReferencedValues ()
		{
			// The count is read once before the loop, so nodes must not be added or removed while
			// values are being cleared.
			int LastIndex = Count () - 1;
			for (int i = 0; i <= LastIndex; i++)
				this[i].ClearReferencedValues ();
		}
		public void Free ()
		{
			TObjectHelper.Free (this);
		}

		[return: TAliasType (typeof(ClassHandle))]
		public ClassHandle ClassType ()
		{
			return TObjectHelper.ClassType (this);
		}

		[TMethod (4)]
		public static string ClassName (NodeListFactory Self)
		{
			return TObjectHelper.ClassName (Self);
		}

		[TMethod (4)]
		public static bool ClassNameIs (NodeListFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs (Self, Name);
		}

		[TMethod (4)]
		[return: TAliasType (typeof(ClassHandle))]
		public static ClassHandle ClassParent (NodeListFactory Self)
		{
			return TObjectHelper.ClassParent (Self);
		}

		[TMethod (4)]
		public static Type ClassInfo (NodeListFactory Self)
		{
			return TObjectHelper.ClassInfo (Self);
		}

		[TMethod (4)]
		public static bool InheritsFrom (NodeListFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom (Self, AClass);
		}

		[TMethod (4)]
		public static MemberInfo MethodAddress (NodeListFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress (Self, AName);
		}

		[TMethod (4)]
		public static string MethodName (NodeListFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName (Self, ACode);
		}

		public object FieldAddress ([In] string AName)
		{
			return TObjectHelper.FieldAddress (this, AName);
		}

		public void Dispatch (ref object Message)
		{
			TObjectHelper.Dispatch (this, ref Message);
		}

		static TBoldOclNodeList ()
		{
			RuntimeHelpers.RunClassConstructor (typeof(BoldOclClasses).TypeHandle);
		}
	}
}
