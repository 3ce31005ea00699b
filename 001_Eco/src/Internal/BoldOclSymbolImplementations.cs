/*
 * Registers the standard OCL operations with an OclTypeMethodInstaller and implements two of them.
 * TBoldDefaultOclSymbolFactory.InstallSymbols first calls
 * TBoldDefaultOclPsSymbolFactory.InstallSymbols. It then adds its own operation objects, query
 * methods, type methods and the static methods of OclStandardOperations and System.Math. In Init,
 * each operation class declares its name, argument types and result type through InternalInit. In
 * Evaluate, it computes a value and writes it into Params.Result. Both factory classes also carry
 * TObject-style members that forward to TObjectHelper.
 */
namespace Eco.Internal {
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using Eco;
  using Eco.ObjectRepresentation;
  using Eco.Ocl.Support;
  using Eco.UmlRt;
  using Eco.Services;

  [TUnitNameAttribute("Eco.Internal.BoldOclSymbolImplementations")]
  public partial class TBoldDefaultOclSymbolFactory {
    /// <summary>
    /// Every registration, including those made by the Ps factory, goes into the same
    /// MethodInstaller, and the Ps set is installed before anything added here.
    /// </summary>
    public static void InstallSymbols(ITypeService typeService, IEcoTypeSystem typeSystem, OclTypeMethodInstaller MethodInstaller) {
      TBoldDefaultOclPsSymbolFactory.InstallSymbols(typeService, typeSystem, MethodInstaller);
      MethodInstaller.InstallOperation(new AllInstancesAtTimeOperation());
      MethodInstaller.InstallOperation(new AllLoadedObjectsOperation());
      MethodInstaller.InstallOperation(new AllSubClassesOperation());
      MethodInstaller.InstallOperation(new AllSuperTypesOperation());
      MethodInstaller.InstallOperation(new AppendOperation());
      MethodInstaller.InstallOperation(new AsBagOperation());
      MethodInstaller.InstallOperation(new AsSequenceOperation());
      MethodInstaller.InstallOperation(new AsSetOperation());
      MethodInstaller.InstallOperation(new AsStringOperation());
      MethodInstaller.InstallOperation(new AssociationEndsOperation());
      MethodInstaller.InstallOperation(new AtOperation());
      MethodInstaller.InstallOperation(new AtTimeOperation());
      MethodInstaller.InstallOperation(new AttributesOperation());
      MethodInstaller.InstallOperation(new CollectOperation());
      MethodInstaller.InstallOperation(new ConcatOperation());
      MethodInstaller.InstallOperation(new TBOS_Constraints());
      MethodInstaller.InstallOperation(new CountOperation());
      MethodInstaller.InstallOperation(new EmptyListOperation());
      MethodInstaller.InstallOperation(new ExcludingOperation());
      MethodInstaller.InstallOperation(new ExistingOperation());
      MethodInstaller.InstallOperation(new ExternalIdOperation());
      MethodInstaller.InstallOperation(new ObjectFromExternalIdOperation());
      MethodInstaller.InstallOperation(new FilterOnTypeOperation());
      MethodInstaller.InstallOperation(new FirstOperation());
      MethodInstaller.InstallOperation(new FormatDateTimeOperation());
      MethodInstaller.InstallOperation(new FormatOperation());
      MethodInstaller.InstallOperation(new UnkeyedOperation());
      MethodInstaller.InstallOperation(new IncludesAllOperation());
      MethodInstaller.InstallOperation(new IncludingOperation());
      MethodInstaller.InstallOperation(new IndexOfOperation());
      MethodInstaller.InstallOperation(new LastOperation());
      MethodInstaller.InstallOperation(new LetOperation());
      MethodInstaller.InstallOperation(new MaxLengthOperation());
      MethodInstaller.InstallOperation(new ObjectTimeStampOperation());
      MethodInstaller.InstallOperation(new GetStatesOperation());
      MethodInstaller.InstallOperation(new GetTriggersOperation());
      MethodInstaller.InstallOperation(new IsInStateOperation());
      MethodInstaller.InstallOperation(new OclIsKindOfOperation());
      MethodInstaller.InstallOperation(new OclIsTypeOfOperation());
      MethodInstaller.InstallOperation(new OclTypeOperation());
      MethodInstaller.InstallOperation(new PadOperation());
      MethodInstaller.InstallOperation(new PostPadOperation());
      MethodInstaller.InstallOperation(new PrependOperation());
      MethodInstaller.InstallOperation(new RegExpMatchOperation());
      MethodInstaller.InstallOperation(new SafeCastOperation());
      MethodInstaller.InstallOperation(new StrToDateOperation());
      MethodInstaller.InstallOperation(new StrToDateTimeOperation());
      MethodInstaller.InstallOperation(new StrToIntOperation());
      MethodInstaller.InstallOperation(new StrToTimeOperation());
      MethodInstaller.InstallOperation(new SubSequenceOperation());
      MethodInstaller.InstallOperation(new SubStringOperation());
      MethodInstaller.InstallOperation(new SuperTypesOperation());
      MethodInstaller.InstallOperation(new SymmetricDifferenceOperation());
      MethodInstaller.InstallOperation(new TaggedValueOperation());
      MethodInstaller.InstallOperation(new TimeStampToTimeOperation());
      MethodInstaller.InstallOperation(new TimeToTimeStampOperation());
      MethodInstaller.InstallOperation(new TypeNameOperation());
      MethodInstaller.InstallOperation(new UndocumentedOclOperation());
      MethodInstaller.InstallOperation(new At0());
      MethodInstaller.InstallOperation(new IndexOf0());
      MethodInstaller.InstallOperation(new DateTimeTime());
      MethodInstaller.InstallOperation(new DateTimeDate());
      MethodInstaller.InstallOperation(new TimeSpanSum());
      // Query methods are installed through the static OclMethodInstaller with the type service
      // and type system, not through the MethodInstaller argument.
      OclMethodInstaller.InstallQueryMethods(typeService, typeSystem);
      MethodInstaller.InstallTypeMethods();
      // Static methods of the given types are added only after all explicit operation objects have
      // been installed.
      MethodInstaller.InstallStaticMethodsForType(typeof(OclStandardOperations));
      MethodInstaller.InstallStaticMethodsForType(typeof(System.Math));
    }

    /// <summary>
    /// Forwards to TObjectHelper, as do the other TObject-style members of this class.
    /// </summary>
    public void Free() {
      TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(ClassHandle))]
    public ClassHandle ClassType() {
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// The static variants take the nested activator instance as Self in place of an instance of
    /// this class.
    /// </summary>
    [TMethodAttribute(4u)]
    public static string ClassName(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self) {
      return TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4u)]
    public static bool ClassNameIs(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self, [In]string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4u)]
    [return: TAliasTypeAttribute(typeof(ClassHandle))]
    public static ClassHandle ClassParent(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self) {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4u)]
    public static Type ClassInfo(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self) {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4u)]
    public static bool InheritsFrom(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self, ClassHandle AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4u)]
    public static System.Reflection.MemberInfo MethodAddress(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self, [In]string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4u)]
    public static string MethodName(TBoldDefaultOclSymbolFactory.DefaultOclSymbolFactoryActivator Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress([In]string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Forces the BoldOclSymbolImplementations unit's type initializer to run before this class is
    /// first used.
    /// </summary>
    static TBoldDefaultOclSymbolFactory() {
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclSymbolImplementations).TypeHandle);
    }
  }

  [TUnitNameAttribute("Eco.Internal.BoldOclSymbolImplementations")]
  public partial class TBoldDefaultOclPsSymbolFactory {
    /// <summary>
    /// Installs the operation set shared by both factories;
    /// TBoldDefaultOclSymbolFactory.InstallSymbols calls this before making its own registrations.
    /// </summary>
    public static void InstallSymbols(ITypeService typeService, IEcoTypeSystem typeSystem, OclTypeMethodInstaller MethodInstaller) {
      MethodInstaller.InstallOperation(new AllInstancesOperation());
      MethodInstaller.InstallOperation(new AndOperation());
      MethodInstaller.InstallOperation(new DifferenceOperation());
      MethodInstaller.InstallOperation(new GenericOperation());
      MethodInstaller.InstallOperation(new DerivedOperation());
      MethodInstaller.InstallOperation(new ExistsOperation());
      MethodInstaller.InstallOperation(new ForAllOperation());
      MethodInstaller.InstallOperation(new OperationTypeA());
      MethodInstaller.InstallOperation(new OperationTypeB());
      MethodInstaller.InstallOperation(new ImpliesOperation());
      MethodInstaller.InstallOperation(new IncludesOperation());
      MethodInstaller.InstallOperation(new IntersectionOperation());
      MethodInstaller.InstallOperation(new IsEmptyOperation());
      MethodInstaller.InstallOperation(new IsNullOperation());
      MethodInstaller.InstallOperation(new OperationTypeC());
      MethodInstaller.InstallOperation(new OperationTypeD());
      MethodInstaller.InstallOperation(new OperationTypeE());
      MethodInstaller.InstallOperation(new OperationTypeF());
      MethodInstaller.InstallOperation(new NotEmptyOperation());
      MethodInstaller.InstallOperation(new NullDerivedOperation());
      MethodInstaller.InstallOperation(new OclAsTypeOperation());
      MethodInstaller.InstallOperation(new OperationTypeG());
      MethodInstaller.InstallOperation(new OrderDescendingOperation());
      MethodInstaller.InstallOperation(new OrderByOperation());
      MethodInstaller.InstallOperation(new OrderGenericOperation());
      MethodInstaller.InstallOperation(new RejectOperation());
      MethodInstaller.InstallOperation(new SqlLikeOperation());
      MethodInstaller.InstallOperation(new SqlLikeCaseInsensitiveOperation());
      MethodInstaller.InstallOperation(new SelectOperation());
      MethodInstaller.InstallOperation(new SizeOperation());
      MethodInstaller.InstallOperation(new UnionOperation());
      MethodInstaller.InstallOperation(new ModifiedSinceTimeStampOperation());
      // Length, ToLower and ToUpper are registered only when the type service also implements
      // IOclPsService; otherwise this method does not install them.
      if (typeService is IOclPsService) {
        MethodInstaller.InstallOperation(new LengthOperation());
        MethodInstaller.InstallOperation(new ToLowerOperation());
        MethodInstaller.InstallOperation(new ToUpperOperation());
      }
      // Runs after every operation object above, whether or not the IOclPsService branch was
      // taken.
      MethodInstaller.InstallStaticMethodsForType(typeof(OclPsStandardOperations));
    }

    public void Free() {
      TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(ClassHandle))]
    public ClassHandle ClassType() {
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// Like the other factory, the static TObject-style members take the nested activator as Self
    /// and forward to TObjectHelper.
    /// </summary>
    [TMethodAttribute(4u)]
    public static string ClassName(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self) {
      return TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4u)]
    public static bool ClassNameIs(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self, [In]string Name) {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4u)]
    [return: TAliasTypeAttribute(typeof(ClassHandle))]
    public static ClassHandle ClassParent(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self) {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4u)]
    public static Type ClassInfo(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self) {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4u)]
    public static bool InheritsFrom(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self, ClassHandle AClass) {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4u)]
    public static System.Reflection.MemberInfo MethodAddress(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self, [In]string AName) {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4u)]
    public static string MethodName(TBoldDefaultOclPsSymbolFactory.DefaultOclPsSymbolFactoryActivator Self, System.Reflection.MemberInfo ACode) {
      return TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress([In]string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Forces the same unit initializer as the other factory before this class is first used.
    /// </summary>
    static TBoldDefaultOclPsSymbolFactory() {
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclSymbolImplementations).TypeHandle);
    }
  }


  /// <summary>
  /// Takes a type argument and yields every instance of a class, or every literal value of an
  /// enumeration.
  /// </summary>
  [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpAllInstances")]
  class AllInstancesOperation : OclOperationBase {
    protected override void Init() {
      // The single argument must be of the type type; the result type is not fixed here but
      // deduced by rdmClassAllInstances.
      base.InternalInit("allInstances", new IOclType[] { base.Support.TypeType }, OclResultTypeDeduceMethod.rdmClassAllInstances);
    }

    /// <summary>
    /// Returns false for any Args, so the result is never marked read-only.
    /// </summary>
    public override bool ResultIsReadOnly(bool[] Args) {
      bool Result;
      Result = false;
      return Result;
    }

    /// <summary>
    /// Dispatches on the ClassifierType of the argument's classifier value; for any kind other than
    /// instance or enumeration, nothing is written to Params.Result.
    /// </summary>
    public override void Evaluate(IOclOperationParameters Params) {
      IClass @class;
      IClassifier classifier;
      IEnumerationLiteralCollection literals;
      object[] ValueArray;
      IOclType oclType;
      IElementCollection Result;
      int i;
      if (Params.Values[0].ClassifierValue.ClassifierType == ClassifierType.instance) {
        @class = (IClass)Params.Values[0].ClassifierValue;
        // Class instances come from the extent service. Without one, a run-time error keyed
        // boertCantGetAllInstances is raised with the expression position, using the HandleLocally
        // option.
        if (this.Support.ExtentService != null) {
          // The extent's collection is stored as a reference element, unlike the enumeration
          // branch, which stores an owned constant.
          Params.Result.SetReferenceElement(this.Support.ExtentService.AllInstances(@class));
        }
        else {
          throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Eco.Internal.Units.BoldOclError),"Eco.Internal.BoldOclError:boertCantGetAllInstances"),new object[] { Params.pos},EBoldOCLError.ErrorOptions.HandleLocally);
        }
      }
      else if (Params.Values[0].ClassifierValue.ClassifierType == ClassifierType.enumeration) {
        classifier = Params.Values[0].ClassifierValue;
        // The enumeration's OCL type supplies the collection type used for the result.
        oclType = this.Support.GetOclTypeFor(classifier);
        literals = ((IEnumerationType) classifier).Literals;
        // One slot per literal, filled in literal order: an enumeration with three literals whose
        // values are a, b and c yields the collection [a, b, c]. An enumeration with no literals
        // yields an empty collection.
        ValueArray = new object[((ICollection) literals).Count];
        for (i = 0; i < ValueArray.Length; i++) {
          ValueArray[i] = literals[i].Value;
        }
        // The array is wrapped as a new constant of that collection type and then owned by the
        // result.
        Result = (IElementCollection) this.Support.CreateNewConstant(oclType.CollectionType, (object) ValueArray);
        Params.Result.SetOwnedElement(Result);
      }
    }

    static AllInstancesOperation() {
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclSymbolImplementations).TypeHandle);
    }
  }

  /// <summary>
  /// Boolean conjunction of two Boolean arguments.
  /// </summary>
  class AndOperation : OclOperationBase {
    protected override void Init() {
      base.InternalInit("and", new IOclType[] { base.Support.BooleanType, base.Support.BooleanType }, base.Support.BooleanType);
      // Marks the operation as infix, so it is written between its two operands.
      base.IsInfix = true;
    }

    public override void Evaluate(IOclOperationParameters Params) {
      bool Value;
      // The && operator skips the second GetAsBoolean call when the first value is false. Both
      // argument values are already present in Params.Values at that point.
      Value = base.Support.GetAsBoolean(Params.Values[0]) && base.Support.GetAsBoolean(Params.Values[1]);
      // Writes a newly made Boolean into Params.Result rather than returning a value.
      this.Support.MakeNewBoolean(Params.Result, Value);
    }

    static AndOperation() {
      RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldOclSymbolImplementations).TypeHandle);
    }
  }
}
