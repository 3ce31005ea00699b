/*
 * Provides three expression services built on the TBoldOcl base: TBoldOclService evaluates OCL
 * expressions, TBoldOclPsService turns them into retrieve conditions for the persistence layer,
 * and TBoldActionService runs action-language expressions. The Ps and action services are built
 * from an existing TBoldOclService and take its Help. The Ps service also reads that service's
 * cache and object representation provider whenever it builds a condition. A retrieve runs in four
 * steps: semantic check, conversion of the checked parse tree into a condition node tree with its
 * external variable bindings, attachment to the root, and a call to the persistence service. The
 * action service wraps each evaluation in an undo transaction.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Eco.Cache;
using Eco.Framework;
using Eco.Internal.CoreGate;
using Eco.ObjectRepresentation;
using Eco.Ocl.Support;
using Eco.Persistence;
using Eco.Services;
using Eco.Subscription;
using Eco.UmlRt;

namespace Eco.Internal
{
	[global::Borland.Delphi.TUnitName("Eco.Internal.BoldOcl")]
	public class TBoldOclPsService : TBoldOcl, IOclPsService, IOclPsTypeService, ITypeService
	{
		/// <summary>
		/// The OCL service this service was built from; CreateOclCondition reads its fCache and
		/// fObjRepProv, so those must be set before any condition is created.
		/// </summary>
		internal TBoldOclService fOcl;

		/// <summary>
		/// Builds the condition by letting the node maker visit the parse tree. Any failure stops
		/// here and is thrown with the failure position and reason. The cast of the element type to
		/// IClass means the expression must yield objects of a model class, and that class's
		/// internal index goes into the condition.
		/// </summary>
		internal AbstractCondition CreateOclCondition([In] string Expr, IElement Root, TBoldOclEntry OclEntry, TBoldOclEnvironment Env)
		{
			int I;
			TBoldOclCondition Result;
			TBoldOLWNodeMaker ocl = new TBoldOLWNodeMaker(OclEntry.Ocl, Env, SymbolTable.Help, fOcl.fCache, fOcl.fObjRepProv);
			OclEntry.Ocl.AcceptVisitor(ocl);
			if (ocl.Failed)
			{
				throw new EBoldOclRunTimeError("{0}:{1}", new object[] { ocl.FailurePosition, ocl.FailureReason }, default(EBoldOCLError.ErrorOptions));
			}
			Result = new TBoldOclCondition(((IClass)OclEntry.Ocl.OclType.ElementType.UMLType).InternalIndex, Expr);
			int stop = ocl.ExternalVarBindings.Count - 1;
			for (I = 0; I <= stop; I++)
			{
				Result.Env.Add(ocl.ExternalVarBindings[I] as TBoldOLWVariableBinding);
			}
			// Clears the maker's list after the copy, so the condition's Env is the only list left
			// holding the bindings.
			ocl.ExternalVarBindings.Clear();
			Result.RootNode = ocl.RootNode;
			// Attaches the finished condition to the root, using the OCL service's cache and
			// object representation provider.
			Result.AddToContext(Root, fOcl.fCache, fOcl.fObjRepProv);
			return Result;
		}

		/// <summary>
		/// Produces a condition for the persistence service, or null when the expression is
		/// constant and has already been evaluated once. Execute passes that null on to
		/// GetAllWithCondition unchanged.
		/// </summary>
		public AbstractCondition CreateRetrieveCondition(IElement root, IExternalVariableList vars, string expression)
		{
			TBoldOclEnvironment Env = null;
			AbstractCondition Result = null;
			TBoldOclEntry ocl = null;
			// The base class sets fCanEvaluate; when it is false, no parsing is attempted and a
			// localized error is raised.
			if (!fCanEvaluate)
			{
				throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(Units.BoldOclConst), "Eco.Internal.BoldOclConst:sEvaluatorUnfitForEvaluation"));
			}
			IClassifier context;
			Units.BoldOcl.BoldOclLog(expression);
			try
			{
				// A null root gives a null context, so the expression is checked with no self
				// type.
				if (root != null)
				{
					context = root.UmlType;
				}
				else
				{
					context = null;
				}
				try
				{
					// Each call gets a fresh environment layered over GlobalEnv, so external
					// variables from one call do not leak into later calls.
					Env = new TBoldOclEnvironment(GlobalEnv);
					AddVarsToEnv(Env, vars, true);
					SemanticCheck(expression, context, vars == null, ref ocl, Env);
					// A constant expression that has already been evaluated needs no condition, so
					// Result stays null in that case.
					if (!ocl.Ocl.IsConstant || !ocl.EvaluatedOnce)
					{
						// Binds self to the root before the node tree is built, so nodes that
						// refer to self resolve against this element.
						ocl.SelfVar.SetReferenceElement(root);
						Result = CreateOclCondition(expression, root, ocl, Env);
					}
				}
				catch (EBoldOCLAbort E)
				{
					// Both OCL error kinds get the expression text attached and FixError applied,
					// then are rethrown with the original stack by a bare throw.
					E.OCL = expression;
					E.FixError();
					throw;
				}
				catch (EBoldOCLError E)
				{
					E.OCL = expression;
					E.FixError();
					throw;
				}
			}
			finally
			{
				// Env is freed on every path. A dictionary-owned entry is kept for reuse, with its
				// referenced values cleared and its in-use flag reset. Any other entry is freed.
				Env.Free();
				if (ocl != null)
				{
					if (ocl.OwnedByDictionary)
					{
						ocl.ClearReferencedValues();
						ocl.UsedByOtherEvaluation = false;
					}
					else
					{
						ocl.Free();
						ocl = null;
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// The shorter overloads pass no root, no variables, maxAnswers -1 and offset 0 to the full
		/// Execute.
		/// </summary>
		public IObjectList Execute(string expression)
		{
			IObjectList Result = Execute(null, null, expression, -1, 0);
			return Result;
		}

		public IObjectList Execute(string expression, int maxAnswers, int offset)
		{
			IObjectList Result = Execute(null, null, expression, maxAnswers, offset);
			return Result;
		}

		public IObjectList Execute(IElement root, string expression)
		{
			IObjectList Result = Execute(root, null, expression, -1, 0);
			return Result;
		}

		/// <summary>
		/// Builds the retrieve condition, then asks the persistence service reached through Help
		/// for the matching objects, limited by maxAnswers and offset.
		/// </summary>
		public IObjectList Execute(IElement root, IExternalVariableList variableList, string expression, int maxAnswers, int offset)
		{
			AbstractCondition cond = CreateRetrieveCondition(root, variableList, expression);
			IObjectList Result = Help.PersistenceService.GetAllWithCondition(cond, maxAnswers, offset);
			return Result;
		}

		/// <summary>
		/// The retrieve-condition service of a space; it shares the OCL service's help and reaches its
		/// cache through it.
		/// </summary>
		public TBoldOclPsService(IEcoTypeSystem Model, TBoldOclService OclService)
			: base(Model, OclService.Help)
		{
			fOcl = OclService;
			InstallVariables();
			// Uses the Ps symbol factory. The OCL and action services use the default OCL symbol
			// factory.
			TBoldDefaultOclPsSymbolFactory.InstallSymbols(this, Model, fOclTypeMethodInstaller);
		}

		#region Overridden Methods

		/// <summary>
		/// Forces the class constructor of Units.BoldOcl to run before any member of this class is
		/// used; the other two services do the same.
		/// </summary>
		static TBoldOclPsService()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.BoldOcl).TypeHandle);
		}

		/// <summary>
		/// Each member of this region forwards to the TBoldOcl base, so the base behaviour is
		/// exposed through this class's public interfaces.
		/// </summary>
		public IClassifier ExpressionType([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionType(expression, context, reRaise);
		}

		public IClassifier ExpressionType([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionType(expression, context, reRaise, variableList);
		}

		public IStructuralFeature ExpressionModelInfo([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionModelInfo(expression, context, reRaise);
		}

		public IStructuralFeature ExpressionModelInfo([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionModelInfo(expression, context, reRaise, variableList);
		}

		public bool ExpressionIsReadOnly([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionIsReadOnly(expression, context, reRaise);
		}

		public bool ExpressionIsReadOnly([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionIsReadOnly(expression, context, reRaise, variableList);
		}

		public IOclOperation[] get_InstalledOclOperations()
		{
			return base.get_InstalledOclOperations();
		}

		public void InstallOperation(IOclOperation operation)
		{
			base.InstallOperation(operation);
		}

		#endregion
	}

	/// <summary>
	/// Evaluates OCL expressions, either once or with subscriptions, and holds the helper services
	/// that the expression symbols use.
	/// </summary>
	[global::Borland.Delphi.TUnitName("Eco.Internal.BoldOcl")]
	public class TBoldOclService : TBoldOcl, IOclService, IDefaultOclService, IOclTypeService, ITypeService
	{
		/// <summary>
		/// Set only through set_ObjectRepresentationProvider and set_Cache; TBoldOclPsService reads
		/// both fields directly through its fOcl.
		/// </summary>
		internal IObjectRepresentationProvider fObjRepProv;
		internal ICache fCache;

		/// <summary>
		/// The plain Evaluate overloads all go through BaseEvaluate with no context and no
		/// subscribers.
		/// </summary>
		public IElement Evaluate(string expression)
		{
			IElement Result = BaseEvaluate(null, null, null, expression);
			return Result;
		}

		public IElement Evaluate(string expression, IExternalVariableList vars)
		{
			IElement Result = BaseEvaluate(null, null, vars, expression);
			return Result;
		}

		public IElement Evaluate(IElement root, string expression)
		{
			IElement Result = BaseEvaluate(root, null, null, expression);
			return Result;
		}

		public IElement Evaluate(IElement root, string expression, IExternalVariableList vars)
		{
			IElement Result = BaseEvaluate(root, null, vars, expression);
			return Result;
		}

		public IElement EvaluateAndSubscribe(IElement root, IClassifier Context, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
		{
			IElement Result = BaseEvaluateAndSubscribe(root, Context, vars, expression, reevaluateSubscriber, resubscribeSubscriber);
			return Result;
		}

		public IElement EvaluateAndSubscribe(IElement root, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
		{
			IElement Result = BaseEvaluateAndSubscribe(root, null, null, expression, reevaluateSubscriber, resubscribeSubscriber);
			return Result;
		}

		public IElement EvaluateAndSubscribe(IElement root, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
		{
			IElement Result = BaseEvaluateAndSubscribe(root, null, vars, expression, reevaluateSubscriber, resubscribeSubscriber);
			return Result;
		}

		public IElement EvaluateAndSubscribe(IElement root, IClassifier Context, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
		{
			IElement Result = BaseEvaluateAndSubscribe(root, Context, null, expression, reevaluateSubscriber, resubscribeSubscriber);
			return Result;
		}

		/// <summary>
		/// Creates a DerivedElement bound to the root, this service and the expression; nothing is
		/// evaluated in this method.
		/// </summary>
		public IElement GetDerivedElement(IElement root, string expression)
		{
			IElement Result = new DerivedElement(root, this, expression);
			return Result;
		}

		/// <summary>
		/// Opens an auto-subscription context and disposes it in the finally block, even when
		/// evaluation throws. For a null or empty expression, the root itself is returned and only
		/// reevaluateSubscriber is attached to the root's value, and only when both are non-null.
		/// For any other expression, both subscribers go to InternalEvaluate as a pair.
		/// </summary>
		private IElement BaseEvaluateAndSubscribe(IElement root, IClassifier Context, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
		{
			IElement Result;
			IAutoSubscriptionContext context = Help.AutoSubscriptionService.StartSubscribe(null);
			try
			{
				if (string.IsNullOrEmpty(expression))
				{
					if ((reevaluateSubscriber != null) && (root != null))
					{
						root.SubscribeToValue(reevaluateSubscriber);
					}
					Result = root;
				}
				else
				{
					Result = InternalEvaluate(expression, root, Context, new SubscriberPair(reevaluateSubscriber, resubscribeSubscriber), vars);
				}
			}
			finally
			{
				((IDisposable)(context)).Dispose();
				context = null;
			}
			return Result;
		}

		/// <summary>
		/// A null or empty expression returns the root unchanged, which is null when no root is
		/// given. Any other expression is evaluated with SubscriberPair.Empty, so no subscriber is
		/// handed to the evaluation.
		/// </summary>
		private IElement BaseEvaluate(IElement root, IClassifier Context, IExternalVariableList vars, string expression)
		{
			IElement Result;
			if (string.IsNullOrEmpty(expression))
			{
				Result = root;
			}
			else
			{
				Result = InternalEvaluate(expression, root, Context, SubscriberPair.Empty, vars);
			}
			return Result;
		}

		/// <summary>
		/// These accessors read and write the services on SymbolTable.Help. Cache and
		/// ObjectRepresentationProvider live in this class's own fields instead.
		/// </summary>
		public IVariableFactoryService get_VariableFactory()
		{
			IVariableFactoryService Result = SymbolTable.Help.VariableFactory;
			return Result;
		}

		public void set_VariableFactory(IVariableFactoryService value)
		{
			SymbolTable.Help.VariableFactory = value;
		}

		public IObjectFactoryService get_ObjectFactory()
		{
			IObjectFactoryService Result = SymbolTable.Help.ObjectFactory;
			return Result;
		}

		public void set_ObjectFactory(IObjectFactoryService value)
		{
			SymbolTable.Help.ObjectFactory = value;
		}

		public IExternalIdService get_ExternalIdService()
		{
			IExternalIdService Result = SymbolTable.Help.ExternalIdService;
			return Result;
		}

		public void set_ExternalIdService(IExternalIdService value)
		{
			SymbolTable.Help.ExternalIdService = value;
		}

		public IExtentService get_ExtentService()
		{
			IExtentService Result = SymbolTable.Help.ExtentService;
			return Result;
		}

		public void set_ExtentService(IExtentService value)
		{
			SymbolTable.Help.ExtentService = value;
		}

		public IPersistenceService get_PersistenceService()
		{
			IPersistenceService Result = SymbolTable.Help.PersistenceService;
			return Result;
		}

		public void set_PersistenceService(IPersistenceService value)
		{
			SymbolTable.Help.PersistenceService = value;
		}

		public IVersionService get_VersionService()
		{
			IVersionService Result = SymbolTable.Help.VersionService;
			return Result;
		}

		public void set_VersionService(IVersionService value)
		{
			SymbolTable.Help.VersionService = value;
		}

		public IAutoSubscriptionService get_AutoSubscriptionService()
		{
			IAutoSubscriptionService Result = SymbolTable.Help.AutoSubscriptionService;
			return Result;
		}

		public void set_AutoSubscriptionService(IAutoSubscriptionService value)
		{
			SymbolTable.Help.AutoSubscriptionService = value;
		}

		public IUndoService get_UndoService()
		{
			IUndoService Result = SymbolTable.Help.UndoService;
			return Result;
		}

		public void set_UndoService(IUndoService value)
		{
			SymbolTable.Help.UndoService = value;
		}

		public ICache get_Cache()
		{
			ICache Result = fCache;
			return Result;
		}

		public void set_Cache(ICache value)
		{
			fCache = value;
		}

		public IObjectRepresentationProvider get_ObjectRepresentationProvider()
		{
			IObjectRepresentationProvider Result = fObjRepProv;
			return Result;
		}

		public void set_ObjectRepresentationProvider(IObjectRepresentationProvider value)
		{
			fObjRepProv = value;
		}

		/// <summary>
		/// The OCL service is this object itself.
		/// </summary>
		public IOclService get_OclService()
		{
			IOclService Result = this;
			return Result;
		}

		/// <summary>
		/// Exposes the same flag that CreateRetrieveCondition checks before doing any work;
		/// Browsable(false) keeps it out of design-time property grids.
		/// </summary>
		[Browsable(false)]
		public bool CanEvaluate
		{
			get
			{
				bool Result = fCanEvaluate;
				return Result;
			}
		}

		#region Constructor
		/// <summary>
		/// Passes a null Help to the base. The Ps and action services instead pass in this
		/// service's Help.
		/// </summary>
		public TBoldOclService(IEcoTypeSystem Model)
			: base(Model, null)
		{
			InstallVariables();
			TBoldDefaultOclSymbolFactory.InstallSymbols(this, Model, fOclTypeMethodInstaller);
		}
		#endregion
		#region Overridden Methods

		static TBoldOclService()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.BoldOcl).TypeHandle);
		}

		public IClassifier ExpressionType([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionType(expression, context, reRaise);
		}

		public IClassifier ExpressionType([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionType(expression, context, reRaise, variableList);
		}

		public IStructuralFeature ExpressionModelInfo([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionModelInfo(expression, context, reRaise);
		}

		public IStructuralFeature ExpressionModelInfo([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionModelInfo(expression, context, reRaise, variableList);
		}

		public bool ExpressionIsReadOnly([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionIsReadOnly(expression, context, reRaise);
		}

		public bool ExpressionIsReadOnly([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionIsReadOnly(expression, context, reRaise, variableList);
		}

		public IOclOperation[] get_InstalledOclOperations()
		{
			return base.get_InstalledOclOperations();
		}

		public void InstallOperation(IOclOperation operation)
		{
			base.InstallOperation(operation);
		}

		#endregion
	}

	/// <summary>
	/// Runs action-language expressions, which may change objects, inside an undo transaction that
	/// is undone if the run fails.
	/// </summary>
	[global::Borland.Delphi.TUnitName("Eco.Internal.BoldOcl")]
	public class TBoldActionService : TBoldOcl, IActionLanguageService, IActionLanguageTypeService, ITypeService
	{
		/// <summary>
		/// The Execute overloads discard the result of Evaluate.
		/// </summary>
		public void Execute(string expression)
		{
			Execute(null, expression, null);
		}

		public void Execute(string expression, IExternalVariableList vars)
		{
			Execute(null, expression, vars);
		}

		public void Execute(IElement root, string expression)
		{
			Execute(root, expression, null);
		}

		public void Execute(IElement root, string expression, IExternalVariableList vars)
		{
			Evaluate(root, expression, vars);
		}

		public IElement Evaluate(string expression)
		{
			IElement Result = Evaluate(null, expression, null);
			return Result;
		}

		public IElement Evaluate(string expression, IExternalVariableList vars)
		{
			IElement Result = Evaluate(null, expression, vars);
			return Result;
		}

		public IElement Evaluate(IElement root, string expression)
		{
			IElement Result = Evaluate(root, expression, null);
			return Result;
		}

		/// <summary>
		/// Starts the transaction before evaluating and commits only after InternalEvaluate
		/// returns. Any exception rolls the transaction back through the undo service and is
		/// rethrown with its original stack.
		/// </summary>
		public IElement Evaluate(IElement root, string expression, IExternalVariableList vars)
		{
			Help.UndoService.StartTransaction();
			IElement Result;
			try
			{
				Result = InternalEvaluate(expression, root, null, SubscriberPair.Empty, vars);
				Help.UndoService.CommitTransaction();
			}
			catch (Exception)
			{
				Help.UndoService.RollbackTransaction();
				throw;
			}
			return Result;
		}

		/// <summary>
		/// The action language service of a space; it shares the OCL service's help and adds the
		/// operations that change objects (:=, delete, add, remove, removeAt, clear).
		/// </summary>
		public TBoldActionService(IEcoTypeSystem Model, TBoldOclService OclService)
			: base(Model, OclService.Help)
		{
			// Installs the same default symbols as the OCL service before adding the six
			// operations that change objects.
			InstallVariables();
			TBoldDefaultOclSymbolFactory.InstallSymbols(this, Model, fOclTypeMethodInstaller);
			// The operations that change objects exist in the action language only.
			fOclTypeMethodInstaller.InstallOperation(new AssignOperation());
			fOclTypeMethodInstaller.InstallOperation(new DeleteOperation());
			fOclTypeMethodInstaller.InstallOperation(new ListAddOperation());
			fOclTypeMethodInstaller.InstallOperation(new ListRemoveOperation());
			fOclTypeMethodInstaller.InstallOperation(new ListRemoveAtOperation());
			fOclTypeMethodInstaller.InstallOperation(new ListClearOperation());
		}

		#region Overridden Methods

		/// <summary>
		/// Runs the class constructor of Units.BoldOcl first, as the other two services do.
		/// </summary>
		static TBoldActionService()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.BoldOcl).TypeHandle);
		}

		public IClassifier ExpressionType([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionType(expression, context, reRaise);
		}

		public IClassifier ExpressionType([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionType(expression, context, reRaise, variableList);
		}

		public IStructuralFeature ExpressionModelInfo([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionModelInfo(expression, context, reRaise);
		}

		public IStructuralFeature ExpressionModelInfo([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionModelInfo(expression, context, reRaise, variableList);
		}

		public bool ExpressionIsReadOnly([In] string expression, IClassifier context, bool reRaise)
		{
			return base.ExpressionIsReadOnly(expression, context, reRaise);
		}

		public bool ExpressionIsReadOnly([In] string expression, IClassifier context, bool reRaise, [In] IExternalVariableList variableList)
		{
			return base.ExpressionIsReadOnly(expression, context, reRaise, variableList);
		}

		public IOclOperation[] get_InstalledOclOperations()
		{
			return base.get_InstalledOclOperations();
		}

		public void InstallOperation(IOclOperation operation)
		{
			base.InstallOperation(operation);
		}
		#endregion
	}
}
