/*
 * Type-checks and evaluates OCL text against a context classifier. Each call parses the text into
 * a syntax tree with scanner and parser tables kept per thread. It then type-checks the tree in a
 * fresh environment whose parent is the global environment of predefined variables, and either
 * reads type facts from the checked node or evaluates it. Parsed entries can be cached in
 * fOclDictionary by text; the UsedByOtherEvaluation flag marks a cached entry as busy. Every
 * caller must clear that flag, or free an entry it owns, in its finally block.
 */
namespace Eco.Internal {
using System;
using System.Collections;
using System.ComponentModel;
using Borland.Delphi;
using Eco.UmlRt;
using Eco.Ocl.Support;
using Eco.Ocl.ParserCore;
using Eco.ObjectRepresentation;
using Eco.Services;
using Eco.Subscription;
using Eco.Internal.Units;

/* TBoldOcl */
public partial class TBoldOcl : ITypeService, IOclTypeFactory {

  /// <summary>
  /// One scanner table per thread, created on first use by OclScannerTable; [ThreadStatic] keeps
  /// threads from sharing an instance.
  /// </summary>
  [ThreadStatic]
  private static SSLexTable T_OclScannerTable;
  [ThreadStatic]
  private static SSYaccTable T_OclParserTable;
  /// <summary>
  /// Parsed entries keyed by exact OCL text; only SyntacticParse reads or fills it, and only when
  /// asked to store.
  /// </summary>
  private Hashtable fOclDictionary;
  private IEcoTypeSystem fModel;
  /// <summary>
  /// Parent of every per-call environment; stays null until DefineVariable first runs, since the
  /// constructor does not create it.
  /// </summary>
  private TBoldOclEnvironment fGlobalEnv;
  private TBoldOclSymbolHelp fHelp;
  private TBoldSymbolDictionary fSymbolTable;
  /// <summary>
  /// Passed by ref to the TBoldOclSymbolHelp constructor when help is built here; InternalEvaluate
  /// throws while it is false.
  /// </summary>
  protected bool fCanEvaluate;
  protected OclTypeMethodInstaller fOclTypeMethodInstaller;

  /// <summary>
  /// Gives context itself for blank text, null when the checked type has no UML type, and null on
  /// an OCL error unless reRaise is set, in which case the error propagates after cleanup.
  /// </summary>
  public IClassifier ExpressionType(string expression, IClassifier context, bool reRaise, IExternalVariableList variableList)
  {
    IClassifier result = null;
    if (string.Compare(expression.Trim(), "", false) == 0)
    {
      result = context;
    }
    else
    {
      TBoldOclEntry Entry = null;
      TBoldOclEnvironment Env = new TBoldOclEnvironment(GlobalEnv);
      // false: only the variables' static types are needed for checking, so no values are bound.
      AddVarsToEnv(Env, variableList, false);
      try 
      {
        try {
          // With storing off, SyntacticParse always builds a new entry not owned by the
          // dictionary, so the finally block frees it.
          SemanticCheck(expression, context, false, ref Entry, Env);
          if ((Entry != null) && Entry.Ocl.OclType.HasUmlType())
              result = Entry.Ocl.OclType.UMLType;
        }
        catch (EBoldOCLAbort E) {
          result = null;
          if (reRaise) throw;
        }
        catch (EBoldOCLError Error) {
          result = null;
          if (reRaise) throw;
        }
      }
      finally {
        // The else belongs to the inner if: dictionary-owned entries are only released for reuse,
        // while entries owned by this call are freed.
        if (Entry != null)
        if (Entry.OwnedByDictionary)
          Entry.UsedByOtherEvaluation = false;
        else {
          Entry.Free();
          Entry = null;
        }    
        Env.Free();
      }
    }
    return result;
  }
  public IClassifier ExpressionType(string expression, IClassifier context, bool reRaise) {
    IClassifier result = ExpressionType(expression, context, reRaise, null);
    return result;
  }
  public IStructuralFeature ExpressionModelInfo(string expression, IClassifier context, bool reRaise) {
    IStructuralFeature result = ExpressionModelInfo(expression, context, reRaise, null);
    return result;
  }
  /// <summary>
  /// Yields MemberMeta only when the checked root node is a TBoldOclMember; any other expression,
  /// blank text or a suppressed error gives null.
  /// </summary>
  public IStructuralFeature ExpressionModelInfo(string expression, IClassifier context, bool reRaise, IExternalVariableList variableList) {
    IStructuralFeature result=null;
    if (string.Compare(expression.Trim(), "", false) == 0) {
      result = null;
    } else {
      TBoldOclEntry Entry=null;
      TBoldOclEnvironment Env = new TBoldOclEnvironment(GlobalEnv);
      AddVarsToEnv(Env, variableList, false);
      try 
      {
        try {
          SemanticCheck(expression, context, false, ref Entry, Env);
          if ((Entry != null) && Entry.Ocl is TBoldOclMember) result = ((TBoldOclMember)Entry.Ocl).MemberMeta;
        }
        catch (EBoldOCLAbort E) {
          result = null;
          if (reRaise) throw;
        }
        catch (EBoldOCLError Error) {
          result = null;
          if (reRaise) throw;
        }
      }
      finally {
        if (Entry != null)
        if (Entry.OwnedByDictionary)
          Entry.UsedByOtherEvaluation = false;
        else {
          Entry.Free();
          Entry = null;
        }    
        Env.Free();
      }
    }
    return result;
  }
  public bool ExpressionIsReadOnly(string expression, IClassifier context, bool reRaise) {
    bool result = ExpressionIsReadOnly(expression, context, reRaise, null);
    return result;
  }
  /// <summary>
  /// Blank text counts as writable and a failed check counts as read-only. Otherwise the result
  /// starts from the node's IsReadOnly, and the member checks below can only raise it to true.
  /// </summary>
  public bool ExpressionIsReadOnly(string expression, IClassifier context, bool reRaise, IExternalVariableList variableList) {
    bool result = false;
    if (string.Compare(expression.Trim(), "", false) == 0) {
      result = false;
    } else {
      TBoldOclEntry Entry=null;
      TBoldOclEnvironment Env = new TBoldOclEnvironment(GlobalEnv);
      AddVarsToEnv(Env, variableList, false);
      try 
      {
        try {
          SemanticCheck(expression, context, false, ref Entry, Env);
          if (Entry != null) {
            result = Entry.Ocl.IsReadOnly;
            if (Entry.Ocl is TBoldOclMember) {
              IStructuralFeature meta = ((TBoldOclMember)Entry.Ocl).MemberMeta;
              // A derived member is writable only if it is also reverse derived.
              if (meta.IsDerived && !meta.IsReverseDerived) {
                result = true;
              }

              if (meta is IAttribute) {
                IAttribute attr = (IAttribute)meta;
                if (attr.IsStateAttribute || attr.SaveAction == SaveAction.DbAssign)
                  result = true;
              } else if (meta is IAssociationEnd) {
                IAssociationEnd assEnd = (IAssociationEnd)meta;
                // Link-object and inner-link ends are reported read-only like derived members.
                if (assEnd.AssociationEndKind == AssociationEndKind.LinkObject || (assEnd.AssociationEndKind == AssociationEndKind.InnerLink))
                  result = true;
              }
            }
          }
        }
        catch (EBoldOCLAbort E) {
          result = true;
          if (reRaise) throw;
        }
        catch (EBoldOCLError Error) {
          result = true;
          if (reRaise) throw;
        }
      }
      finally {
        if (Entry != null)
        if (Entry.OwnedByDictionary)
          Entry.UsedByOtherEvaluation = false;
        else {
          Entry.Free();
          Entry = null;
        }    
        Env.Free();
      }
    }
    return result;
  }

  [Browsable(false)]
  public TBoldSymbolDictionary SymbolTable
  {
    get{ return fSymbolTable; }
  }

  [Browsable(false)]
  public TBoldOclSymbolHelp Help
  {
    get{ return fHelp; }
  }

  public IOclOperation[] get_InstalledOclOperations()
  {
    IOclOperation[] result = SymbolTable.GetOperations();
    return result;
  }
  public void InstallOperation(IOclOperation operation)
  {
    SymbolTable.Add( operation );
  }
  /// <summary>
  /// An existing binding with the same name is reused, so redefining replaces its type and value
  /// instead of adding a second binding.
  /// </summary>
  public void DefineVariable(string VariableName, Eco.ObjectRepresentation.IElement VarValue, IClassifier VariableType, bool OwnValue) {
    if (GlobalEnv == null) fGlobalEnv = new TBoldOclEnvironment(null); // The global environment should have a null parent.
    TBoldOclVariableBinding Binding = GlobalEnv.Lookup(VariableName);
    if (Binding == null) {
      Binding = new TBoldOclVariableBinding();
      Binding.VariableName = VariableName;
      GlobalEnv.pushBinding(Binding);
    }
    // Type comes from VariableType, else from the value's UmlType; with both null the binding
    // keeps whatever type it had.
    if (VariableType != null)
      Binding.OclType = new TOclType(VariableType);
    else if (VarValue != null)
      Binding.OclType = new TOclType(VarValue.UmlType);

    // OwnValue selects an owned element over a referenced one; a null value is always set as a
    // null reference.
    if (VarValue == null)
      Binding.SetReferenceElement(null);
    else if (OwnValue)
      Binding.SetOwnedElement(VarValue);
    else
      Binding.SetReferenceElement(VarValue);
  }
  public IOclType TypeForClassifier(IClassifier classifier) {
    IOclType result = new TOclType(classifier);
    return result;
  }
  public IOclType get_TypeType() {
    IOclType result = TOclType.TypeType();
    return result;
  }

  /// <summary>
  /// Relies on fSymbolTable, fHelp and fModel, so it must run after the constructor. Constants come
  /// from the help's VariableFactory when there is one, else from PrimitiveConstantImpl with the
  /// predefined Boolean and Integer types.
  /// </summary>
  protected void InstallVariables() {
    IElement True;
    IElement False;
    IElement MaxInt;

    IDataType BoolType;
    IDataType IntType;

    BoolType = (IDataType)fSymbolTable.Help.BooleanType.UMLType;
    IntType = (IDataType)fSymbolTable.Help.IntegerType.UMLType;
    if (fHelp.VariableFactory != null)
    {
      True = fHelp.VariableFactory.CreateConstant(true);
      False = fHelp.VariableFactory.CreateConstant(false);
      MaxInt = fHelp.VariableFactory.CreateConstant(int.MaxValue);
    }
    else
    {
      True = new PrimitiveConstantImpl(null, BoolType, true);
      False = new PrimitiveConstantImpl(null, BoolType, false);
      MaxInt = new PrimitiveConstantImpl(null, IntType, int.MaxValue);
    }
    DefineVariable("true", True, BoolType, true);
    DefineVariable("false", False, BoolType, true);
    // timeStampNow is bound to int.MaxValue.
    DefineVariable("timeStampNow", MaxInt, IntType, true);
    DefineVariable("nil", null, fModel.PredefinedTypes.NullType, false);
  }

  // SemanticCheck
  //
  // Raises:    EBoldOCLInternalError if Env.Count when exit different 
  //            from count on entry.
  protected TBoldOclNode SemanticCheck(string Ocl, IClassifier Context, bool StoreInDictionary, ref TBoldOclEntry ResultEntry, TBoldOclEnvironment Env) {
    TBoldOclNode result;
    try {
      SyntacticParse(Ocl, StoreInDictionary, ref ResultEntry, Context);
      if (ResultEntry == null) {
        result = null;
        return result;
      }
      // Re-checking is skipped when the entry passed a check before and the new context conforms
      // to the stored one, or when the node is constant. For example, an entry checked for class A
      // and called again with a subclass of A is reused as is.
      if ((!ResultEntry.firstSemanticPass && (Context != null) && Context.ConformsTo(ResultEntry.Context)) || ((ResultEntry.Ocl != null) && ResultEntry.Ocl.IsConstant)) {
        result = ResultEntry.Ocl;
        return result;
      }
      ResultEntry.Context = Context;
      ResultEntry.Model = fModel;
      // Checking must leave the environment as deep as it found it. Only the self binding pushed
      // below is popped, and the finally block compares counts against this value.
      int EnvCount0 = Env.Count;
      if (ResultEntry.SelfVar != null)
        ResultEntry.SelfVar.Free();
      // Any earlier self binding is replaced; its type is the context, or Any when there is none.
      ResultEntry.SelfVar = new TBoldOclVariableBinding();
      ResultEntry.SelfVar.VariableName = "self";
      if (ResultEntry.Context != null)
        ResultEntry.SelfVar.OclType = new TOclType(ResultEntry.Context);
      else
        ResultEntry.SelfVar.OclType = TOclType.AnyType();

      Env.pushBinding(ResultEntry.SelfVar);
      // The last argument tells the visitor whether this service is a TBoldOclPsService.
      TBoldOclSemanticsVisitor checker = new TBoldOclSemanticsVisitor(fSymbolTable.Help, fSymbolTable, Env, this is TBoldOclPsService);
      try {
        try {
          ResultEntry.Ocl = checker.Traverse(ResultEntry.Ocl); // Performs the semantic analysis.
          // An expression that denotes a type rather than a value is rejected.
          if (ResultEntry.Ocl.IsTypeNode)
            throw new EBoldOCLError(BoldOclError.boeExpressionReturnsAType);
        }
        catch (EBoldOCLAbort E) {
          E.OCL = ResultEntry.OclString;
          // On failure the stored context is cleared and firstSemanticPass stays true, so the next
          // call checks the entry again.
          ResultEntry.Context = null;
          throw;
        }
        catch (EBoldOCLError Error) {
          Error.OCL = ResultEntry.OclString;
          ResultEntry.Context = null;
          throw;
        }
        catch (Exception E) {
          ResultEntry.Context = null;
          // Non-OCL exceptions are wrapped in EBoldOCLAbort, with the original kept as the inner
          // exception.
          throw new EBoldOCLAbort("{0}: {1}", new object[] { -1, E.ToString() }, E, EBoldOCLError.ErrorKind.None);
        }
      }
      finally {
        checker.Free();
        Env.popBinding(); // Remove the self binding.
        if (EnvCount0 != Env.Count)
          throw new EBoldOCLInternalError(BoldOclError.boeEnvSizeError, new object[] { 0, EnvCount0, Env.Count }, EBoldOCLError.ErrorOptions.None);
      }
      // Only reached after a successful check.
      ResultEntry.firstSemanticPass = false;
      result = ResultEntry.Ocl;
    }
    catch (EBoldOCLAbort E) {
      // Covers parse errors from SyntacticParse as well as check errors.
      E.OCL = Ocl;
      E.FixError();
      throw;
    }
    catch (EBoldOCLError Error) {
      Error.OCL = Ocl;
      Error.FixError();
      throw;
    }
    return result;
  }
  /// <summary>
  /// Pushes one binding per variable in list order; element values are bound only when
  /// Initializevalues is true. A variable without StaticUmlType throws, leaving earlier bindings
  /// already pushed.
  /// </summary>
  protected void AddVarsToEnv(TBoldOclEnvironment Env, IExternalVariableList VariableList, bool Initializevalues) {
    TBoldOclExternalVariableBinding Binding;
    if (VariableList != null) {
      for (int I = 0; I <= VariableList.Count - 1; I++) {
        Binding = new TBoldOclExternalVariableBinding();
        IExternalVariable ExternalVariable = VariableList[I];
        Binding.Variable = ExternalVariable;
        Binding.VariableName = ExternalVariable.Name;
        if (Initializevalues) {
          Binding.SetReferenceElement(ExternalVariable.Element);
        }
        IClassifier UmlType = ExternalVariable.StaticUmlType;
        if (UmlType == null) throw new EBoldOCLError(BoldOclConst.sVariablelacksType, new object[] { ExternalVariable.Name }, EBoldOCLError.ErrorOptions.None);
        Binding.OclType = new TOclType(UmlType);
        Env.pushBinding(Binding);
      }
    }
  }
  protected TBoldOclEnvironment GlobalEnv
  {
    get{ return fGlobalEnv; }
  }
  // SyntacticParse
  //
  // Parses the text into a syntax tree through the parser core. With StoreInDictionary the entry
  // is kept in fOclDictionary and reused while no other evaluation is using it; otherwise the
  // caller owns the entry.
  protected void SyntacticParse(string Ocl, bool StoreInDictionary, ref TBoldOclEntry ResultEntry, IClassifier Context) {
    // A cached entry is reused only when idle. A busy one is bypassed, and a fresh entry owned by
    // the caller is parsed instead.
    if (StoreInDictionary) {
      TBoldOclEntry cached = (TBoldOclEntry)fOclDictionary[Ocl];
      if ((cached != null) && !cached.UsedByOtherEvaluation) {
        cached.UsedByOtherEvaluation = true;
        ResultEntry = cached;
        return;
      }
    }
    BoldOclParser parser = new BoldOclParser(OclScannerTable(), OclParserTable(), new TBoldOclParserCoreBackend(fModel));
    TBoldOclNode root;
    try {
      root = (TBoldOclNode)parser.Parse(Ocl);
    }
    catch (EBoldOCLError E) {
      E.OCL = Ocl;
      throw;
    }
    ResultEntry = new TBoldOclEntry(Ocl, root);
    // Stored only if no entry exists under this text. After a busy entry was bypassed, the new one
    // stays owned by the caller. A stored entry is marked busy at once because it is returned to
    // this caller.
    if (StoreInDictionary && (fOclDictionary[Ocl] == null)) {
      ResultEntry.OwnedByDictionary = true;
      ResultEntry.UsedByOtherEvaluation = true;
      fOclDictionary[Ocl] = ResultEntry;
    }
  }
  private static SSLexTable OclScannerTable() {
    SSLexTable result;
    if (T_OclScannerTable == null) {
      T_OclScannerTable = new BoldOclLexTable();
    }
    result = T_OclScannerTable;
    return result;
  }
  private static SSYaccTable OclParserTable() {
    SSYaccTable result;
    if (T_OclParserTable == null) {
      T_OclParserTable = new BoldOclYaccTable();
    }
    result = T_OclParserTable;
    return result;
  }

  /// <summary>
  /// Evaluates Ocl with self bound to RootElement. The context comes from the Context argument
  /// first. Otherwise it is the feature type for an empty list property, the static type for a
  /// variable, else the element's UmlType. The dictionary cache is used only when no variable list
  /// is given.
  /// </summary>
  protected IElement InternalEvaluate(string Ocl, IElement RootElement, IClassifier Context,
    SubscriberPair SubscriberBlock, IExternalVariableList VariableList) {
    if (!fCanEvaluate) {
      throw new EBoldOclRunTimeError(BoldOclConst.sEvaluatorUnfitForEvaluation);
    }

    TBoldOclEnvironment Env = null;
    TBoldOclEntry Entry = null;

    IClassifier ContextClassifier;

    Units.BoldOcl.BoldOclLog(Ocl);
    try {
      if (Context != null)
        ContextClassifier = Context;
      else if (RootElement != null) {
        if ((RootElement.ContentType == ContentType.List) && (RootElement is IProperty) && (((IObjectContainer)RootElement).Count == 0))
          ContextClassifier = ((IProperty)RootElement).StructuralFeature.Type_;
        else if (RootElement is IVariable)
          ContextClassifier = ((IVariable)RootElement).StaticUmlType;
        else
        ContextClassifier = RootElement.UmlType;
      }
      else
        ContextClassifier = null;
      TBoldOclEvaluatorVisitor Evaluator;
      IElement result;
      Env = new TBoldOclEnvironment(GlobalEnv);
      // The resubscribe subscriber is attached to the variable list before its current values are
      // bound.
      if ((VariableList != null) && (SubscriberBlock != null) && (SubscriberBlock.ResubscribeSubscriber != null)) {
        VariableList.Subscribe(SubscriberBlock.ResubscribeSubscriber);
      }
      AddVarsToEnv(Env, VariableList, true);
      // see if this expression has been parsed and checked earlier
      SemanticCheck(Ocl, ContextClassifier, (VariableList == null), ref Entry, Env);
      // Do constants only once
      if (!((Entry.Ocl.IsConstant)) || !(Entry.EvaluatedOnce)) {
        Entry.SelfVar.SetReferenceElement(RootElement);
        Evaluator = new TBoldOclEvaluatorVisitor(SubscriberBlock, fSymbolTable.Help);
        try {
          Entry.Ocl.AcceptVisitor(Evaluator);
        }
        finally {
          Evaluator.Free();
        }
        Entry.EvaluatedOnce = true;
      }
      // Read before the finally block, which clears referenced values from shared entries.
      result = Entry.Ocl.GetResult();
      return result;
    }
    catch (EBoldOCLAbort E) {
      E.OCL = Ocl;
      E.FixError();
      throw;
    }
    catch (EBoldOCLError Error) {
      Error.OCL = Ocl;
      Error.FixError();
      throw;
    }
    catch (Exception E) {
      throw;
    }
    finally {
      Env.Free();
      // Dictionary entries drop self and node values before release, so a cached entry keeps no
      // elements between evaluations.
      if (Entry != null)
        if (Entry.OwnedByDictionary) {
          Entry.ClearReferencedValues();
          Entry.UsedByOtherEvaluation = false;
        }
        else {
          Entry.Free();
          Entry = null;
        }
    }
  }

  /// <summary>
  /// Without a supplied Help, one is built here and may clear fCanEvaluate through its ref
  /// argument. The symbol table and method installer are built from the help and the model.
  /// </summary>
  public TBoldOcl(IEcoTypeSystem Model, TBoldOclSymbolHelp Help) {
    fModel = Model;
    fOclDictionary = new Hashtable();
    fCanEvaluate = true;
    if (Help == null)
      fHelp = new TBoldOclSymbolHelp(Model, (IOclService)this, ref fCanEvaluate);
    else
      fHelp = Help;
    fSymbolTable = new TBoldSymbolDictionary(fHelp);
    fOclTypeMethodInstaller = new OclTypeMethodInstaller(this, Model);
  }
  public void Free() {
    TObjectHelper.Free(this);
  }
}
} // namespace
