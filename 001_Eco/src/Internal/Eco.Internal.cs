/*
 * Converts between .NET bool and the Delphi ByteBool, WordBool and LongBool types, and builds the
 * runtime state machine of a class. Each converter is stateless: Convert does the cast, and the
 * other instance and static members pass straight to TObjectHelper. StateMachineImpl owns the
 * regions of one class and caches triggers by name, creating each on its first lookup. Callers
 * construct it, add regions with AddRegion, call InitializePartialNameDictionaries before any name
 * lookup, and then call Ecoify, which runs the sanity check itself. Errors go to the class's type
 * system, used as an IErrorLogger, with a prefix that names the class.
 */
namespace Eco.Internal
{
	using Eco.Internal.Units;
	using System;
	using System.Collections;
	using Eco.UmlRt;
	using Eco.UmlRt.Impl;
	using System.Globalization;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	using Borland.Delphi;
	using Borland.Delphi.Units;
	using System.Reflection;

	internal sealed partial class BoolToByteBoolConverter : ITypeConverter
	{
		/// <summary>
		/// The value must be a boxed bool: a null value makes the unboxing throw
		/// NullReferenceException, and any other type throws InvalidCastException.
		/// </summary>
		public object Convert(object value)
		{
			// True becomes -1 and false becomes 0, narrowed to sbyte before the ByteBool
			// conversion, so true is stored with every bit set rather than as 1.
			return ((ByteBool)(sbyte)((bool)value ? -1 : 0));
		}

		public void Free()
		{
			// Releases the instance through TObjectHelper; the class keeps no state of its own to
			// clean up.
			TObjectHelper.Free((object)this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return TObjectHelper.ClassType((object)this);
		}

		/// <summary>
		/// These class-level methods take the class reference as Self, cast it to ClassHandle and
		/// pass it to the matching TObjectHelper call, so they give class data without needing an
		/// instance.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(DelphiNumericConverterFactory Self)
		{
			return TObjectHelper.ClassName((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(DelphiNumericConverterFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(DelphiNumericConverterFactory Self)
		{
			return TObjectHelper.ClassParent((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(DelphiNumericConverterFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(DelphiNumericConverterFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(DelphiNumericConverterFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(DelphiNumericConverterFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassHandle)Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			// Looks up a field of this instance by name through TObjectHelper and returns whatever
			// the helper gives back.
			return TObjectHelper.FieldAddress((object)this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch((object)this, ref Message);
		}

		public BoolToByteBoolConverter()
		{
		}

		static BoolToByteBoolConverter()
		{
			// Forces the DelphiTypeConverters class constructor to run before this type is first
			// used, so its static set-up is done before any converter instance exists.
			RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
		}
	}

	internal sealed partial class DelphiBooleanConverter : ITypeConverter
	{
		public object Convert(object value)
		{
			// Any nonzero WordBool maps to true, so both -1 and 1 give true and only 0 gives
			// false; the value must be a boxed WordBool, since a cast from object applies no user
			// conversion.
			return (short)(WordBool)value != 0;
		}

		public void Free()
		{
			TObjectHelper.Free((object)this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return TObjectHelper.ClassType((object)this);
		}

		[TMethod(4u)]
		public static string ClassName(DelphiBooleanConverterFactory Self)
		{
			return TObjectHelper.ClassName((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(DelphiBooleanConverterFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(DelphiBooleanConverterFactory Self)
		{
			return TObjectHelper.ClassParent((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(DelphiBooleanConverterFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(DelphiBooleanConverterFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(DelphiBooleanConverterFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(DelphiBooleanConverterFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassHandle)Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress((object)this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch((object)this, ref Message);
		}

		public DelphiBooleanConverter()
		{
		}

		static DelphiBooleanConverter()
		{
			RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
		}
	}

	internal sealed partial class BoolToWordBoolConverter : ITypeConverter
	{
		public object Convert(object value)
		{
			// Mirrors the ByteBool converter at 16 bits: true gives (short)-1 and false gives 0.
			return ((WordBool)(short)((bool)value ? -1 : 0));
		}

		public void Free()
		{
			TObjectHelper.Free((object)this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return TObjectHelper.ClassType((object)this);
		}

		[TMethod(4u)]
		public static string ClassName(DelphiEnumConverterFactory Self)
		{
			return TObjectHelper.ClassName((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(DelphiEnumConverterFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(DelphiEnumConverterFactory Self)
		{
			return TObjectHelper.ClassParent((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(DelphiEnumConverterFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(DelphiEnumConverterFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(DelphiEnumConverterFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(DelphiEnumConverterFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassHandle)Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress((object)this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch((object)this, ref Message);
		}

		public BoolToWordBoolConverter()
		{
		}

		static BoolToWordBoolConverter()
		{
			RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
		}
	}

	internal sealed partial class DelphiCollectionConverter : ITypeConverter
	{
		public object Convert(object value)
		{
			// Reads the LongBool as an int and maps any nonzero value to true; for example 1, -1
			// and 42 all give true.
			return (int)((LongBool)value) != 0;
		}

		public void Free()
		{
			TObjectHelper.Free((object)this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return TObjectHelper.ClassType((object)this);
		}

		[TMethod(4u)]
		public static string ClassName(DelphiCollectionConverterFactory Self)
		{
			return TObjectHelper.ClassName((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(DelphiCollectionConverterFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(DelphiCollectionConverterFactory Self)
		{
			return TObjectHelper.ClassParent((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(DelphiCollectionConverterFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(DelphiCollectionConverterFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(DelphiCollectionConverterFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(DelphiCollectionConverterFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassHandle)Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress((object)this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch((object)this, ref Message);
		}

		public DelphiCollectionConverter()
		{
		}

		static DelphiCollectionConverter()
		{
			RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
		}
	}

	internal sealed partial class BoolToLongBoolConverter : ITypeConverter
	{
		public object Convert(object value)
		{
			// True is stored as -1, with all 32 bits set, and false as 0.
			return ((LongBool)((bool)value ? -1 : 0));
		}

		public void Free()
		{
			TObjectHelper.Free((object)this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return TObjectHelper.ClassType((object)this);
		}

		[TMethod(4u)]
		public static string ClassName(DelphiVariantConverterFactory Self)
		{
			return TObjectHelper.ClassName((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(DelphiVariantConverterFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassHandle)Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(DelphiVariantConverterFactory Self)
		{
			return TObjectHelper.ClassParent((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(DelphiVariantConverterFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassHandle)Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(DelphiVariantConverterFactory Self, ClassHandle AClass)
		{
			return TObjectHelper.InheritsFrom((ClassHandle)Self, AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(DelphiVariantConverterFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassHandle)Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(DelphiVariantConverterFactory Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassHandle)Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress((object)this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch((object)this, ref Message);
		}

		public BoolToLongBoolConverter()
		{
		}

		static BoolToLongBoolConverter()
		{
			RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
		}
	}

	[TUnitName("Eco.Internal.StateMachineRT")]
	public sealed class StateMachineImpl : SimpleUmlRtElementWithSystem, IStateMachine, IEcoRegionContainer, IEcoStateMachine, IErrorLogger, IModelElement, IRegionContainer
	{
		#region Private fields

		/// <summary>
		/// Regions owned by the machine; AddRegion keeps their names unique within this collection.
		/// </summary>
		private RegionCollection fRegions;

		/// <summary>
		/// Stays null until InitializePartialNameDictionaries runs, so vertex lookups made earlier
		/// throw NullReferenceException.
		/// </summary>
		private PartialNameDictionary fVertexNameDictionary;

		/// <summary>
		/// Filled by the regions at the same time as the vertex dictionary, and likewise null until
		/// then.
		/// </summary>
		private PartialNameDictionary fRegionNameDictionary;

		/// <summary>
		/// Lazy cache for GetTriggerByName; a name whose lookup produced null is looked up again on
		/// the next call, because a Hashtable returns null both for a missing key and for a stored
		/// null.
		/// </summary>
		private Hashtable fTriggerByName; // <String, Trigger>

		/// <summary>
		/// The class the machine belongs to; trigger and state-attribute lookups start here, and
		/// error messages name it.
		/// </summary>
		private IClass fClass;

		/// <summary>
		/// Distinct attributes registered through AddUsedStateAttrbute, exposed as
		/// AllStateAttributes.
		/// </summary>
		private AttributeCollection fAllStateAttributes; // <Attribute>
		/// <summary>
		/// Explicit interface members pass through to the public get_ methods, so both ways of
		/// access return the same objects.
		/// </summary>
		IRegionCollection IRegionContainer.Regions => get_Regions();
		IAttributeCollection IStateMachine.AllStateAttributes => get_AllStateAttributes();
		string IModelElement.Name => get_Name();
		IConstraintCollection IModelElement.Constraints => get_Constraints();
		ITaggedValueCollection IModelElement.TaggedValues => get_TaggedValues();
		IPackage IModelElement.Package => get_Package();
		
		#endregion Private fields
		
		#region gets and sets


		public IClass get_Class_()
		{
			IClass result = fClass;
			return result;
		}

		// implementation of IEcoStatemachine

		public IEcoStateMachine get_EcoStateMachine()
		{
			IEcoStateMachine result = (IEcoStateMachine) this;
			return result;
		}

		public IVertex GetVertexByFullName(string FullName)
		{
			// The cast assumes the dictionary holds only vertices; a name that is not found
			// returns whatever ElementByFullName yields for a miss.
			IVertex result =  (IVertex) fVertexNameDictionary.ElementByFullName(FullName);
			return result;
		}

		public IVertex GetVertexByPartialName(string PartialName)
		{
			IVertex result = (IVertex) fVertexNameDictionary.ElementByPartialName(PartialName);
			return result;
		}

		public IRegion GetRegionByFullName(string FullName)
		{
			IRegion result =  (IRegion) fRegionNameDictionary.ElementByFullName(FullName);
			return result;
		}

		public IRegion GetRegionByPartialName(string PartialName)
		{
			IRegion result = (IRegion) fRegionNameDictionary.ElementByPartialName(PartialName);
			return result;
		}

		/// <summary>
		/// The first call with a name, for example "Submit", finds no entry, so it builds a trigger
		/// from the class's "Submit" method and stores it; later calls return the cached trigger
		/// without searching again.
		/// </summary>
		public ITrigger GetTriggerByName(string name)
		{
			ITrigger result =  (ITrigger) fTriggerByName[(Object) name];
			if (result == null) {
				result = GetNewTrigger(name, fClass, ((IModelElement) fClass).Name);
				fTriggerByName[(Object) name] = result;
			}
			return result;
		}

		public IAttributeCollection get_AllStateAttributes()
		{
			IAttributeCollection result = fAllStateAttributes;
			return result;
		}

		// implementation of IEcoRegionContainer

		public IEcoRegionContainer get_EcoRegionContainer()
		{
			IEcoRegionContainer result = (IEcoRegionContainer) this;
			return result;
		}

		public IRegionCollection get_Regions()
		{
			IRegionCollection result = fRegions;
			return result;
		}

		// implementation of IRegionContainer

		string IRegionContainer.FullStatemachineName {
			// The top-level container has no enclosing state machine name, so it always reports an
			// empty string.
			get { string result = "";
			return result;
			}
		}

		// implementation of IStatemachine

		public bool Contains(IState state)
		{
			// A linear scan over each region's AllStates that stops at the first region containing
			// the state; with no regions it returns false.
			bool result = false;
			foreach (IRegion region in get_Regions()) {
				if (region.AllStates.Contains(state)) { result = true; break; }
			}
			return result;
		}

		/// <summary>
		/// Searches the class and then each superclass in turn, passing LeafClassName unchanged so
		/// that messages always name the class first asked for.
		/// </summary>
		private ITrigger GetNewTrigger(string Name, IClass c, string LeafClassName)
		{
			ITrigger result;
			// Reaching a null class means no class in the chain has a method with this name; the
			// error is logged and null is returned to be cached.
			if (c == null) {
				InitializationError(false, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sTriggerIsNotAMethodOnClass"), Name, LeafClassName);
				result = null;
			}
			else {
				IFeature feature = ((IClassifier) c).Features.GetItemByName(Name);
				// A feature with a matching name that is not a method does not stop the search;
				// the search goes on to the superclass.
				if ((feature != null) && (feature.FeatureType == FeatureType.ftMethod)) {
					// A method without its IsTrigger flag still becomes a trigger after the error
					// is logged; the cast to Method requires the concrete Method class.
					if (!((IMethod) feature).IsTrigger) { InitializationError(false, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sIsTriggerNotSet"), LeafClassName, Name); }
					result = new MethodTrigger((Method) feature);
				}
				else {
					result = GetNewTrigger(Name, c.SuperClass, LeafClassName);
				}
			}
			return result;
		}

		#endregion gets and sets

		public StateMachineImpl(string Name, IEcoTypeSystem EcoTypeSystem, IClass Class_)
			: base (Name, EcoTypeSystem)
		{
			// The name dictionaries are not built here; InitializePartialNameDictionaries must run
			// after all regions have been added.
			fRegions = new RegionCollection();
			fTriggerByName = new Hashtable();
			fClass = Class_;
			fAllStateAttributes = new AttributeCollection();
		}

		/// <summary>
		/// A region whose name is already present is not added; instead a browsable error naming
		/// the machine and the region goes to the given logger, not to this machine's own logger.
		/// </summary>
		public void AddRegion(IRegion Region, IErrorLogger ErrorLogger)

		{if (fRegions.GetItemByName(((IModelElement) Region).Name) == null)
			{fRegions.Add(Region); }
			else { ErrorLogger.InitializationError(true, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sStatemachineMultipleRegionsSameName"), this.get_Name(), ((IModelElement) Region).Name); }}

		/// <summary>
		/// Each call creates new dictionaries, dropping the old ones, and lets every region
		/// register its vertices and sub-regions in both dictionaries.
		/// </summary>
		public void InitializePartialNameDictionaries()

		{fVertexNameDictionary = new PartialNameDictionary();
			fRegionNameDictionary = new PartialNameDictionary();
			foreach (RegionImpl region in fRegions) { region.InitializePartialNameDictionary(fVertexNameDictionary, fRegionNameDictionary); }}

		/// <summary>
		/// Each region gets this machine, two null arguments and itself as the last argument; the
		/// sanity check runs only after every region has been processed.
		/// </summary>
		public void Ecoify()

		{foreach (RegionImpl region in fRegions) { region.Ecoify(this, null, null, region); }
			PostEcoifySanityCheck();}

		public void PostEcoifySanityCheck()

		{foreach (RegionImpl region in fRegions) { region.PostEcoifySanityCheck(this); }}

		/// <summary>
		/// Walks up the superclass chain the way GetNewTrigger does: a feature with the name that
		/// is not an attribute moves the search to the superclass, and the end of the chain gives
		/// null; Ensure is only passed down, since the reporting happens in the overload below.
		/// </summary>
		public IAttribute GetStateAttribute(IClass Class_, string Name, bool Ensure)
		{
			IAttribute result;
			IFeature feature = Class_.Features.GetItemByName(Name);
			if ((feature != null) && (feature.FeatureType == FeatureType.ftAttribute)) {
				result = (IAttribute) feature;
			}
			else
				if (Class_.SuperClass != null) {
					result = GetStateAttribute(Class_.SuperClass, Name, Ensure);
				}
				else { result = null; }
			return result;
		}

		public IAttribute GetStateAttribute(string Name, bool Ensure)
		{
			// Starts from fClass, so the result can be an attribute that a superclass declares.
			IAttribute attribute = GetStateAttribute(fClass, Name, Ensure);
			// An attribute found without the IsStateAttribute tagged value is still returned after
			// the error is logged.
			if ((attribute != null) && !EcoTaggedValues.IsStateAttribute.GetValue(attribute.TaggedValues)) { InitializationError(false, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sIsStateAttributeNotSet"), Name, get_Class_().Name); }
			// A missing attribute is an error only when Ensure is true; in both cases null is
			// returned to the caller.
			if ((attribute == null) & Ensure) { InitializationError(false, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sStateAttributeNotAnAttributeOnClass"), Name, get_Class_().Name); }
			return attribute;
		}

		public VertexImpl GetVertexImplByFullName(string FullName)

		{VertexImpl result = (VertexImpl) fVertexNameDictionary.ElementByFullName(FullName);
			return result;}

		/// <summary>
		/// The params array is copied before it is passed on, so nothing the logger does to the
		/// array reaches the caller's array; the formatted prefix naming the class is put before
		/// Message, and args are left for the logger to apply.
		/// </summary>
		public void InitializationError(bool Browsable, string Message, params object[] args)
		{
			if (args != null) { args = (object[])args.Clone(); }
			((IErrorLogger) fClass.TypeSystem).InitializationError(Browsable, string.Format(CultureInfo.InvariantCulture, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sErrorInitializingStateMachine"), fClass.Name) + Message, args);
		}

		/// <summary>
		/// Same as above without format arguments; both overloads require fClass to be set and its
		/// TypeSystem to implement IErrorLogger, otherwise the cast throws.
		/// </summary>
		public void InitializationError(bool Browsable, string Message)
		{
			((IErrorLogger) fClass.TypeSystem).InitializationError(Browsable, string.Format(CultureInfo.InvariantCulture, Borland.Delphi.Units.System.LoadResString(typeof(RTModelConst), "Eco.Internal.RTModelConst:sErrorInitializingStateMachine"), fClass.Name) + Message);
		}

		/// <summary>
		/// Keeps the collection free of duplicates through a linear Contains check, so the same
		/// attribute can be registered again without harm.
		/// </summary>
		public void AddUsedStateAttrbute(IAttribute Attribute)

		{if (!fAllStateAttributes.Contains(Attribute)) { fAllStateAttributes.Add(Attribute); }}

		/// <summary>
		/// Runs the StateMachineRT class constructor before this type is first used.
		/// </summary>
		static StateMachineImpl()

		{RuntimeHelpers.RunClassConstructor(typeof(StateMachineRT).TypeHandle);}

		#region Interface method implementations

		/// <summary>
		/// Identity comparison and its hash code both come from the base element, so they stay
		/// consistent with each other.
		/// </summary>
		public bool IsSame(IModelElement value)
		{
			bool result = base.IsSame(value);
			return result;
		}

		public int GetIsSameHashCode()
		{
			int result = base.GetIsSameHashCode();
			return result;
		}

		public override string get_Name()
		{
		string result =  base.Name;
		return result;
		}

		public override IConstraintCollection get_Constraints()
		{
		IConstraintCollection result = base.Constraints;
		return result;
		}

		public ITaggedValueCollection get_TaggedValues()
		{
		ITaggedValueCollection result = base.TaggedValues;
		return result;
		}

		public IPackage get_Package()
		{
		IPackage result = base.Package;
		return result;
		}
		#endregion Interface method implementations
	}
}
