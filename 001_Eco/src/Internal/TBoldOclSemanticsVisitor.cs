/*
 * Checks a parsed tree before evaluation and gives every node a type. It resolves each name to a
 * scoped variable, a member of the unnamed loop variable, or a model classifier, and binds each
 * operation node to one overload from the symbol dictionary. Check dispatches on node kind and
 * returns the node the parent should hold, which can be a newly built node, so every caller here
 * stores the result back in place. Let and iteration bodies are checked with their binding pushed
 * on the shared environment and popped in a finally block. Bind picks the overload and inserts
 * list coercions, and Deduce then derives the result type from that overload's deduce method.
 * Failures throw errors carrying the node's position.
 */
namespace Eco.Internal
{
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.Internal.Units;
    using Eco.Ocl.Support;
    using Eco.UmlRt;

    /// <summary>
    /// The semantic check: resolves names (variables, types, members of the model), binds each
    /// operation to the installed overload its arguments conform to, wraps a single value where a
    /// collection is expected, and gives every node its type.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOclSemantics")]
    public class TBoldOclSemanticsVisitor
    {
        private readonly TBoldOclSymbolHelp fHelp;
        /// <summary>
        /// Maps an operation name to its installed overloads. It is used both for binding and for
        /// deciding whether a member name written without parentheses is an operation.
        /// </summary>
        private readonly TBoldSymbolDictionary fDictionary;
        /// <summary>
        /// Shared scope stack. Let and iteration push their binding while their body is checked,
        /// and CheckName resolves names against it. The binding objects placed in references here
        /// are the ones the evaluator later reads.
        /// </summary>
        private readonly TBoldOclEnvironment fEnv;
        private readonly bool fIsPs;

        /// <summary>A checker over a symbol table and a scope.</summary>
        public TBoldOclSemanticsVisitor(TBoldOclSymbolHelp help, TBoldSymbolDictionary dictionary, TBoldOclEnvironment env, bool isPs)
        {
            fHelp = help;
            fDictionary = dictionary;
            fEnv = env;
            fIsPs = isPs;
        }

        /// <summary>Checks a tree and returns its (possibly replaced) root.</summary>
        public TBoldOclNode Traverse(TBoldOclNode node)
        {
            return Check(node);
        }

        /// <summary>
        /// Loads the message text for the key. Every call here passes the position first, followed
        /// by any names.
        /// </summary>
        private static EBoldOCLError Error(string key, params object[] args)
        {
            return new EBoldOCLError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), key), args, EBoldOCLError.ErrorOptions.None);
        }

        /// <summary>
        /// A built-in type the symbol help does not provide comes back null. This turns that into
        /// an unknown-type error naming the expected type, such as "Integer" for an int literal.
        /// </summary>
        private IOclType Required(IOclType type, int pos, string name)
        {
            if (type == null)
            {
                throw Error(BoldOclError.boeUnknownType, pos, name);
            }
            return type;
        }

        private TBoldOclNode Check(TBoldOclNode node)
        {
            // Derived cases precede their bases: let comes before iteration, which comes before
            // operation. A node of any kind not listed reaches the internal error below.
            switch (node)
            {
                case TBoldOclIntLiteral n:
                    return Constant(n, Required(fHelp.IntegerType, n.Position, "Integer"));
                case TBoldOclNumericLiteral n:
                    return Constant(n, Required(fHelp.RealType, n.Position, "Real"));
                case TBoldOclStrLiteral n:
                    return Constant(n, Required(fHelp.StringType, n.Position, "String"));
                case TBoldOclDateLiteral n:
                    return Constant(n, Required(fHelp.DateTimeType, n.Position, "DateTime"));
                case TBoldOclTimeLiteral n:
                    return Constant(n, Required(fHelp.TimeSpanType, n.Position, "TimeSpan"));
                case TBoldOclNamedEnumLiteral n:
                    return Constant(n, TOclType.EnumLiteralType());
                case TBoldOclTypedEnumLiteral n:
                    return Constant(n, new TOclType(n.EnumType));
                case TBoldOClCollectionLiteral n:
                    return CheckCollection(n);
                // Type nodes and variable references are both resolved by name, so a name parsed
                // as one can come back as the other or as a member. The returned node replaces the
                // original.
                case TBoldOclTypeNode n:
                    return CheckName(n.typeName, n.Position);
                case TBoldOclVariableReference n:
                    return CheckName(n.VariableName, n.Position);
                case TBoldOclMember n:
                    return CheckMember(n);
                case TBoldOclLetOperation n:
                    return CheckLet(n);
                case TBoldOclIteration n:
                    return CheckIteration(n);
                case TBoldOclOperation n:
                    return CheckOperation(n);
                case TBoldOclListCoercion n:
                    n.Child = Check(n.Child);
                    // A coercion's type is the collection of its checked child's type.
                    n.OclType = ((TOclType)n.Child.OclType).CollectionType();
                    return n;
            }
            throw new EBoldOCLInternalError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeUnknownExprtypeinDeduce), new object[] { node.Position }, EBoldOCLError.ErrorOptions.None);
        }

        /// <summary>
        /// IsConstant marks literals and, in CheckName, type names.
        /// </summary>
        private static TBoldOclNode Constant(TBoldOclNode node, IOclType type)
        {
            node.OclType = type;
            node.IsConstant = true;
            return node;
        }

        private TBoldOclNode CheckCollection(TBoldOClCollectionLiteral n)
        {
            IOclType element;
            if (n.IsRange)
            {
                // Both bounds are checked first, and each must conform to Integer or the check
                // fails with boeRangeMustBeInt. The element type is Integer.
                n.RangeStart = Check(n.RangeStart);
                n.RangeStop = Check(n.RangeStop);
                element = Required(fHelp.IntegerType, n.Position, "Integer");
                if (!n.RangeStart.OclType.ConformsTo(element) || !n.RangeStop.OclType.ConformsTo(element))
                {
                    throw Error(BoldOclError.boeRangeMustBeInt, n.Position);
                }
            }
            else
            {
                element = null;
                for (int i = 0; i < n.Elements.Count(); i++)
                {
                    n.Elements[i] = Check(n.Elements[i]);
                    // The element type is a running least common type. For example, for elements 1
                    // and 2.5 it is the least common type of Integer and Real. An empty literal
                    // falls back to AnyType.
                    element = element == null ? n.Elements[i].OclType : ((TOclType)element).LeastCommonType(n.Elements[i].OclType);
                }
                element = element ?? TOclType.AnyType();
            }
            TOclType collection = ((TOclType)element).CollectionType();
            // The set, bag or sequence kind is applied only when the collection has a UML type;
            // otherwise the plain collection type is kept. Any kind other than set or bag becomes
            // a sequence.
            if (collection.HasUmlType())
            {
                collection = (TOclType)(n.CollectionKind == TBOCollectionKind.OclSet ? collection.SetType() : n.CollectionKind == TBOCollectionKind.OclBag ? collection.BagType() : collection.SequenceType());
            }
            n.OclType = collection;
            return n;
        }

        private TBoldOclNode CheckName(string name, int pos)
        {
            // Names resolve in this order: a scoped variable (innermost first), then a member of
            // the unnamed loop variable, then a model classifier. A variable therefore hides a
            // member or class of the same name.
            TBoldOclVariableBinding binding = fEnv.Lookup(name);
            if (binding != null)
            {
                TBoldOclVariableReference reference = new TBoldOclVariableReference();
                reference.VariableName = name;
                reference.VariableBinding = binding;
                reference.Position = pos;
                reference.OclType = binding.OclType;
                return reference;
            }
            // The unnamed loop variable is looked up under the empty name. Only if its type is a
            // class with a feature of this name is the name read as that member.
            TBoldOclVariableBinding implicitLoopVar = fEnv.Lookup("");
            IClass loopClass = implicitLoopVar != null && implicitLoopVar.OclType.HasUmlType() ? implicitLoopVar.OclType.UMLType as IClass : null;
            if (loopClass?.AllStructuralFeatures?.GetItemByName(name) != null)
            {
                // A member of the unnamed loop variable, as in ->select(State = 'In').
                TBoldOclVariableReference loopVar = new TBoldOclVariableReference();
                loopVar.VariableName = "";
                loopVar.Position = pos;
                TBoldOclMember member = new TBoldOclMember();
                member.MemberName = name;
                member.Position = pos;
                member.MemberOf = loopVar;
                // The name is rewritten to member-of-loop-variable and checked as such. Inside
                // CheckMember, Check resolves the empty-named reference through the lookup above.
                return CheckMember(member);
            }
            // With no model, no classifier can be found, so the name is reported as an unknown
            // variable.
            IClassifier classifier = fHelp.Model?.GetClassifierByName(name);
            if (classifier == null)
            {
                throw Error(BoldOclError.boeUnknownVariable, pos, name);
            }
            // A class name becomes a constant type node of the meta type that carries its
            // classifier. The evaluator leaves such nodes untouched.
            TBoldOclTypeNode node = new TBoldOclTypeNode();
            node.typeName = name;
            node.Position = pos;
            node.SetReferenceClassifier(classifier);
            node.OclType = TOclType.TypeType();
            node.IsConstant = true;
            return node;
        }

        private TBoldOclNode CheckMember(TBoldOclMember n)
        {
            // A member with no owner expression is checked as a plain name.
            if (n.MemberOf == null)
            {
                return CheckName(n.MemberName, n.Position);
            }
            n.MemberOf = Check(n.MemberOf);
            IOclType ownerType = n.MemberOf.OclType;
            // Over a list, the member is looked up on the element type and the result becomes a
            // collection. For example, a member Title reached through a list of books gives a
            // collection of titles.
            bool overList = ownerType.IsListType();
            IOclType objectType = overList ? ownerType.ElementType : ownerType;
            // A name counts as an operation only when it has no qualifier and the dictionary holds
            // overloads for it.
            bool isOperation = n.Qualifier == null && fDictionary.Lookup(n.MemberName).Count > 0;
            // On a type node only operations are allowed. A structural feature name there is
            // rejected, since owner stays null for type nodes.
            if (n.MemberOf.IsTypeNode && !isOperation)
            {
                throw Error(BoldOclError.boeMemberofType, n.Position, n.MemberName);
            }
            IClass owner = objectType.HasUmlType() && !n.MemberOf.IsTypeNode ? objectType.UMLType as IClass : null;
            IStructuralFeature feature = owner?.AllStructuralFeatures?.GetItemByName(n.MemberName);
            // An operation name wins when applied to a list or when no feature has that name. On a
            // single object, a feature with that name is read as the feature.
            if (isOperation && (feature == null || overList))
            {
                // An operation written without parentheses, as in self.Books->size.
                TBoldOclOperation call = new TBoldOclOperation();
                call.OperationName = n.MemberName;
                call.Position = n.Position;
                call.Args.Add(n.MemberOf);
                return CheckOperation(call);
            }
            // A type with no class behind it, such as Integer, cannot have members.
            if (owner == null)
            {
                throw Error(BoldOclError.boeMemberofAttr, n.Position, n.MemberName, objectType.Name());
            }
            if (feature == null)
            {
                throw Error(BoldOclError.boeUnknownMember, n.Position, n.MemberName, objectType.Name());
            }
            // Qualifier expressions are checked and stored back, but they play no part in the
            // member's type here.
            if (n.Qualifier != null)
            {
                for (int i = 0; i < n.Qualifier.Count(); i++)
                {
                    n.Qualifier[i] = Check(n.Qualifier[i]);
                }
            }
            n.MemberMeta = feature;
            n.MemberType = new TOclType(feature.Type_);
            TOclType result = n.MemberType;
            // A single-valued feature reached through a list becomes a collection, while a
            // multi-valued one stays as is. This matches the flattening done by the evaluator.
            if (overList && !result.IsListType())
            {
                result = result.CollectionType();
            }
            n.OclType = result;
            return n;
        }

        private TBoldOclNode CheckLet(TBoldOclLetOperation n)
        {
            // The value is checked before the binding is pushed, so it is resolved in the outer
            // scope. The binding then takes its type and position from the value.
            n.variableValue = Check(n.variableValue);
            n.variableBinding.OclType = n.variableValue.OclType;
            n.variableBinding.Position = n.variableValue.Position;
            fEnv.pushBinding(n.variableBinding);
            try
            {
                n.Args[0] = Check(n.Args[0]);
            }
            finally
            {
                fEnv.popBinding();
            }
            // The let is bound to an overload with value and body as its two arguments, but its
            // type is taken from the body, not from Deduce.
            n.Symbol = Bind(n, new List<TBoldOclNode> { n.variableValue, n.Args[0] }, false);
            n.OclType = n.Args[0].OclType;
            return n;
        }

        private TBoldOclNode CheckIteration(TBoldOclIteration n)
        {
            // An iteration needs a source to iterate over; a null first argument means the
            // expression has no context.
            if (n.Args[0] == null)
            {
                throw Error(BoldOclError.boeExpressionNeedsContext, n.Position, n.OperationName);
            }
            // A single-valued source is wrapped in a coercion, so the loop variable gets the
            // element type and the evaluator iterates over a one-element list.
            n.Args[0] = AsList(Check(n.Args[0]));
            n.LoopVar.OclType = n.Args[0].OclType.ElementType;
            // The loop variable is in scope only while the remaining arguments (the body) are
            // checked. It is popped even when checking throws, so the shared environment is not
            // left holding it.
            fEnv.pushBinding(n.LoopVar);
            try
            {
                for (int i = 1; i < n.Args.Count(); i++)
                {
                    n.Args[i] = Check(n.Args[i]);
                }
            }
            finally
            {
                fEnv.popBinding();
            }
            List<TBoldOclNode> args = new List<TBoldOclNode>();
            for (int i = 0; i < n.Args.Count(); i++)
            {
                args.Add(n.Args[i]);
            }
            // With isIteration set, Bind skips conformance and wrapping. The first overload with a
            // fitting count is taken, exact matches first.
            n.Symbol = Bind(n, args, true);
            // Deduce receives the source plus a node typed as the list of body values, matching
            // what the evaluator passes in slot 1. A Boolean body, for example, gives a collection
            // of Boolean.
            TBoldOclNode bodyValues = new TBoldOclNode();
            IOclType bodyType = args[args.Count - 1].OclType;
            bodyValues.OclType = bodyType.IsListType() ? bodyType : ((TOclType)bodyType).CollectionType();
            n.OclType = Deduce(n, new List<TBoldOclNode> { args[0], bodyValues });
            return n;
        }

        private TBoldOclNode CheckOperation(TBoldOclOperation n)
        {
            // Null arguments are left out of the list given to Bind.
            List<TBoldOclNode> args = new List<TBoldOclNode>();
            for (int i = 0; i < n.Args.Count(); i++)
            {
                if (n.Args[i] != null)
                {
                    n.Args[i] = Check(n.Args[i]);
                    args.Add(n.Args[i]);
                }
            }
            // A null first argument (an operation with no context) is removed from the node, so
            // the node's indices line up with args for the copy-back below.
            if (n.Args.Count() > 0 && n.Args[0] == null)
            {
                n.Args.Delete(0);
            }
            n.Symbol = Bind(n, args, false);
            // Bind may have replaced entries with coercion nodes, so they are copied back into the
            // node's arguments.
            for (int i = 0; i < args.Count; i++)
            {
                n.Args[i] = args[i];
            }
            n.OclType = Deduce(n, args);
            return n;
        }

        /// <summary>
        /// A list is returned unchanged. Otherwise the node is marked and wrapped in a coercion
        /// node typed as its collection, and the caller stores that wrapper in its place.
        /// </summary>
        private TBoldOclNode AsList(TBoldOclNode node)
        {
            if (node.OclType.IsListType())
            {
                return node;
            }
            TBoldOclListCoercion coercion = new TBoldOclListCoercion();
            coercion.Child = node;
            coercion.Position = node.Position;
            coercion.OclType = ((TOclType)node.OclType).CollectionType();
            node.NeedsListCoercion = true;
            return coercion;
        }

        /// <summary>
        /// The overload whose formal parameters the arguments conform to; a single value is wrapped
        /// where a collection is expected.
        /// </summary>
        private IOclOperation Bind(TBoldOclOperation n, List<TBoldOclNode> args, bool isIteration)
        {
            // With no overloads at all, the name itself is reported as undefined.
            IList<IOclOperation> overloads = fDictionary.Lookup(n.OperationName);
            if (overloads.Count == 0)
            {
                throw Error(BoldOclError.boeUndefinedOperation, n.Position, n.OperationName);
            }
            bool countMatched = false;
            List<IOclOperation> candidates = new List<IOclOperation>();
            foreach (IOclOperation op in overloads)
            {
                if (CountFits(op, args.Count))
                {
                    countMatched = true;
                    // An overload whose parameters are exactly the arguments' types goes first,
                    // so 1 + 2 takes the Integer + rather than a Real one it also conforms to.
                    candidates.Insert(Exact(op, args) ? 0 : candidates.Count, op);
                }
            }
            // Candidates are tried in order and the first that conforms is chosen. Only then are
            // single-valued arguments wrapped where that overload's formal is a list; type nodes
            // are never wrapped.
            foreach (IOclOperation op in candidates)
            {
                if (isIteration || Conforms(op, args))
                {
                    for (int i = 0; i < args.Count; i++)
                    {
                        // A null formal parameter counts as AnyType.
                        IOclType formal = op.FormalParameters[Units.BoldOclSemantics.GetFormArgIndex(i, op)] ?? TOclType.AnyType();
                        if (!isIteration && formal.IsListType() && !args[i].OclType.IsListType() && !args[i].IsTypeNode)
                        {
                            args[i] = AsList(args[i]);
                        }
                    }
                    return op;
                }
            }
            // Separates the case where no overload takes this many arguments from the case where
            // overloads exist but the types do not fit.
            if (!countMatched)
            {
                throw Error(BoldOclError.boeNoOverloadWithParameterCount, n.Position, n.OperationName, args.Count);
            }
            throw Error(BoldOclError.boeNoOverloadWithTheseParameterTypes, n.Position, n.OperationName);
        }

        /// <summary>
        /// True only when every argument's type is identical to a non-null formal. No arguments at
        /// all also counts as exact.
        /// </summary>
        private static bool Exact(IOclOperation op, List<TBoldOclNode> args)
        {
            for (int i = 0; i < args.Count; i++)
            {
                IOclType formal = op.FormalParameters[Units.BoldOclSemantics.GetFormArgIndex(i, op)];
                if (formal == null || !args[i].OclType.IsSameType(formal))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool CountFits(IOclOperation op, int count)
        {
            int formal = op.FormalParameters.Length;
            // For example, with 2 formals and RepeatParameters 2, counts of 2, 4 or 6 fit but 3
            // does not. With RepeatParameters 0, only exactly 2 fits.
            return count == formal || (op.RepeatParameters > 0 && count > formal && (count - formal) % op.RepeatParameters == 0);
        }

        private bool Conforms(IOclOperation op, List<TBoldOclNode> args)
        {
            for (int i = 0; i < args.Count; i++)
            {
                IOclType formal = op.FormalParameters[Units.BoldOclSemantics.GetFormArgIndex(i, op)] ?? TOclType.AnyType();
                IOclType actual = args[i].IsTypeNode ? TOclType.TypeType() : args[i].OclType;
                // A single value also conforms to a list formal when it conforms to the element
                // type. Bind then wraps it in a coercion.
                bool ok = actual.ConformsTo(formal) || (formal.IsListType() && !actual.IsListType() && actual.ConformsTo(formal.ElementType));
                // A formal of the meta type accepts any type node, even when the plain conformance
                // test failed.
                if (!ok && formal.IsSameType(TOclType.TypeType()))
                {
                    ok = args[i].IsTypeNode;
                }
                if (!ok)
                {
                    return false;
                }
            }
            // For operations that need a common type, a first pair of arguments whose least common
            // type is AnyType rejects this overload. The exception is when the first argument is
            // itself AnyType.
            if (op is OclOperationBase b && b.ArgsNeedCommonType && args.Count >= 2)
            {
                IOclType common = ((TOclType)args[0].OclType).LeastCommonType(args[1].OclType);
                if (common.IsSameType(TOclType.AnyType()) && !args[0].OclType.IsSameType(TOclType.AnyType()))
                {
                    return false;
                }
            }
            return true;
        }

        private IOclType Deduce(TBoldOclOperation n, List<TBoldOclNode> args)
        {
            // A symbol that is not an OclOperationBase gets AnyType.
            OclOperationBase op = n.Symbol as OclOperationBase;
            if (op == null)
            {
                return TOclType.AnyType();
            }
            switch (op.DeduceMethod)
            {
                case OclResultTypeDeduceMethod.rdmNoDeduceMethod:
                    return op.ResultType ?? TOclType.AnyType();
                // Casts the node to an iteration, so this method only applies to iteration
                // overloads.
                case OclResultTypeDeduceMethod.rdmSameTypeAsLoopVar:
                    return ((TBoldOclIteration)n).LoopVar.OclType;
                case OclResultTypeDeduceMethod.rdmSameTypeAsArg1:
                    return args[0].OclType;
                case OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg1:
                    return ElementOf(args[0].OclType);
                case OclResultTypeDeduceMethod.rdmSameTypeAsArg2:
                    return args[1].OclType;
                case OclResultTypeDeduceMethod.rdmSameTypeAsArg3:
                    return args[2].OclType;
                case OclResultTypeDeduceMethod.rdmLeastCommonSuperTypeArg1Arg2:
                    return ((TOclType)args[0].OclType).LeastCommonType(args[1].OclType);
                case OclResultTypeDeduceMethod.rdmLeastCommonSuperTypeArg2Arg3:
                    return ((TOclType)args[1].OclType).LeastCommonType(args[2].OclType);
                case OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg2:
                    return ElementOf(args[1].OclType);
                case OclResultTypeDeduceMethod.rdmTypeIsObjectList:
                    return TOclType.ObjectListType();
                case OclResultTypeDeduceMethod.rdmTypeIsMetaType:
                    return TOclType.TypeType();
                case OclResultTypeDeduceMethod.rdmTypeIsArg2:
                    return TypeNamedBy(args[1]);
                // The Kind codes are 0 for set, 1 for bag, 2 for sequence and 3 for ordered set.
                case OclResultTypeDeduceMethod.rdmArg1AsaBag:
                    return Kind(args[0].OclType, 1);
                case OclResultTypeDeduceMethod.rdmArg1AsaSet:
                    return Kind(args[0].OclType, 0);
                case OclResultTypeDeduceMethod.rdmArg1AsaSequence:
                    return Kind(args[0].OclType, 2);
                case OclResultTypeDeduceMethod.rdmArg1AsaOrderedSet:
                    return Kind(args[0].OclType, 3);
                case OclResultTypeDeduceMethod.rdmListWithTypeOfArg2:
                    return ((TOclType)TypeNamedBy(args[1])).CollectionType();
                case OclResultTypeDeduceMethod.rdmBoolean_TypesMustShareDomain:
                    // The two arguments must conform in at least one direction; otherwise
                    // boeNoConform names both types. The result is Boolean.
                    if (!args[0].OclType.ConformsTo(args[1].OclType) && !args[1].OclType.ConformsTo(args[0].OclType))
                    {
                        throw Error(BoldOclError.boeNoConform, n.Position, args[0].OclType.Name(), args[1].OclType.Name());
                    }
                    return fHelp.BooleanType;
                case OclResultTypeDeduceMethod.rdmTypeIsObject:
                    return TOclType.AnyObjectType();
                case OclResultTypeDeduceMethod.rdmClassAllInstances:
                    return ((TOclType)TypeNamedBy(args[0])).CollectionType();
            }
            // A deduce method not listed above gives AnyType.
            return TOclType.AnyType();
        }

        private static IOclType ElementOf(IOclType type)
        {
            return type.IsListType() ? type.ElementType : type;
        }

        /// <summary>
        /// Used where the result type is named by a type argument. A non-type argument fails with
        /// boeArgrtIsNotType.
        /// </summary>
        private static IOclType TypeNamedBy(TBoldOclNode node)
        {
            if (!node.IsTypeNode)
            {
                throw Error(BoldOclError.boeArgrtIsNotType, node.Position);
            }
            return new TOclType(node.ClassifierValue);
        }

        private static IOclType Kind(IOclType type, int kind)
        {
            // A single type is first turned into its collection type. Without a UML type, that
            // plain collection type is returned with no kind applied.
            TOclType list = type.IsListType() ? (TOclType)type : ((TOclType)type).CollectionType();
            if (!list.HasUmlType())
            {
                return list;
            }
            return kind == 0 ? list.SetType() : kind == 1 ? list.BagType() : kind == 2 ? list.SequenceType() : list.OrderedSetType();
        }
    }
}
