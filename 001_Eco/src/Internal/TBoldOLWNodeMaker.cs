/*
 * Turns a checked expression tree into a retrieve-condition tree in a single recursive walk,
 * started by whichever visit method the root's accept calls. Build runs Make on the stored root;
 * Make picks a light-weight node per source node kind and hands members, iterations and operation
 * arguments to helpers that call Make again. fBindings is shared by the whole walk, so every
 * reference to one source binding gets the same light-weight binding. Any unsupported part throws
 * a private Failure, which Build catches and turns into Failed, FailurePosition and FailureReason
 * with a null RootNode.
 */
namespace Eco.Internal
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Borland.Delphi;
    using Eco.Cache;
    using Eco.Framework;
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>
    /// Turns a checked expression into the light-weight tree of a retrieve condition. Variables
    /// bound outside the expression (self, the caller's variables) become external variables
    /// carrying their values (object ids for objects). Parts a persistence mapper cannot answer
    /// (derived or transient members, let, collection literals) make the walk fail with the
    /// position and the reason.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOclLightWeightNodeMaker")]
    public class TBoldOLWNodeMaker : TBoldOclVisitor
    {
        /// <summary>
        /// Carries the position and reason out of any depth of the recursion; only Build catches
        /// it, so it never leaves the maker.
        /// </summary>
        private sealed class Failure : Exception
        {
            public Failure(int position, string reason)
            {
                Position = position;
                Reason = reason;
            }

            public int Position { get; }

            public string Reason { get; }
        }

        private readonly TBoldOclNode fRoot;
        private readonly ICache fCache;
        private readonly IObjectRepresentationProvider fObjRepProv;
        /// <summary>
        /// Source binding to light-weight binding; loop variables are put here by MakeIteration,
        /// and any binding met that is not here yet becomes external.
        /// </summary>
        private readonly Dictionary<TBoldOclVariableBinding, TBoldOLWVariableBinding> fBindings = new Dictionary<TBoldOclVariableBinding, TBoldOLWVariableBinding>();
        /// <summary>
        /// Every visit method calls Build, so this flag keeps a second accept from rebuilding the
        /// tree or adding the external bindings again.
        /// </summary>
        private bool fDone;

        /// <summary>A maker for the tree of a checked expression.</summary>
        public TBoldOLWNodeMaker(TBoldOclNode node, TBoldOclEnvironment env, TBoldOclSymbolHelp help, ICache cache, IObjectRepresentationProvider objRepProv)
        {
            fRoot = node;
            Env = env;
            Help = help;
            fCache = cache;
            fObjRepProv = objRepProv;
        }

        /// <summary>The scope the expression was checked in.</summary>
        public TBoldOclEnvironment Env { get; }

        /// <summary>The standard types.</summary>
        public TBoldOclSymbolHelp Help { get; }

        /// <summary>Whether the expression cannot be made a retrieve condition.</summary>
        public bool Failed { get; private set; }

        /// <summary>Where the walk failed.</summary>
        public int FailurePosition { get; private set; }

        /// <summary>Why the walk failed.</summary>
        public string FailureReason { get; private set; }

        /// <summary>The external variables met (TBoldOLWVariableBinding).</summary>
        public ArrayList ExternalVarBindings { get; } = new ArrayList();

        /// <summary>The light-weight tree.</summary>
        public TBoldOLWNode RootNode { get; private set; }

        /// <summary>Builds the tree when the root accepts the maker.</summary>
        public override void VisitTBoldOclNode(TBoldOclNode N) { Build(); }
        /// <summary>
        /// The visited node is ignored by all these overrides; the walk always starts from the root
        /// given to the constructor.
        /// </summary>
        public override void VisitTBoldOclListCoercion(TBoldOclListCoercion N) { Build(); }
        public override void VisitTBoldOclCollectionLiteral(TBoldOClCollectionLiteral N) { Build(); }
        public override void VisitTBoldOclOperation(TBoldOclOperation N) { Build(); }
        public override void VisitTBoldOclIteration(TBoldOclIteration N) { Build(); }
        public override void VisitTBoldOclMember(TBoldOclMember N) { Build(); }
        public override void VisitTBoldOclLiteral(TBoldOclLiteral N) { Build(); }
        public override void VisitTBoldOclStrLiteral(TBoldOclStrLiteral N) { Build(); }
        public override void VisitTBoldOclNumericLiteral(TBoldOclNumericLiteral N) { Build(); }
        public override void VisitTBoldOclNamedEnumLiteral(TBoldOclNamedEnumLiteral N) { Build(); }
        public override void VisitTBoldOclTypedEnumLiteral(TBoldOclTypedEnumLiteral N) { Build(); }
        public override void VisitTBoldOclIntLiteral(TBoldOclIntLiteral N) { Build(); }
        public override void VisitTBoldOclDateLiteral(TBoldOclDateLiteral N) { Build(); }
        public override void VisitTBoldOclTimeLiteral(TBoldOclTimeLiteral N) { Build(); }
        public override void VisitTBoldOclVariableReference(TBoldOclVariableReference N) { Build(); }
        public override void VisitTBoldOclTypeNode(TBoldOclTypeNode N) { Build(); }

        private void Build()
        {
            if (fDone)
            {
                return;
            }
            // Set before the walk, so a failed walk is not retried either.
            fDone = true;
            try
            {
                RootNode = Make(fRoot);
            }
            catch (Failure failure)
            {
                Failed = true;
                FailurePosition = failure.Position;
                FailureReason = failure.Reason;
                // Drops any result so a caller cannot use a partial tree after a failure.
                RootNode = null;
            }
        }

        private static Failure Fail(int position, string key)
        {
            // The reason is the text the resource key names in BoldOclError, not the key itself.
            return new Failure(position, Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), key));
        }

        private TBoldOLWNode Make(TBoldOclNode node)
        {
            // Cases are tried in order and the first match wins; the iteration case must precede
            // the general operation case because an iteration is also passed as an operation to
            // AddArgs, and a let is caught before it could become an operation node.
            switch (node)
            {
                case TBoldOclIntLiteral n:
                    return new TBoldOLWIntLiteral(n.Position, n.IntValue);
                case TBoldOclNumericLiteral n:
                    return new TBoldOLWFloatLiteral(n.Position, n.FloatValue);
                case TBoldOclStrLiteral n:
                    return new TBoldOLWStrLiteral(n.Position, n.StrValue);
                case TBoldOclDateLiteral n:
                    return new TBoldOLWDateLiteral(n.Position, n.DateValue);
                case TBoldOclTimeLiteral n:
                    return new TBoldOLWTimeLiteral(n.Position, n.TimeValue);
                case TBoldOclNamedEnumLiteral n:
                    return new TBoldOLWEnumLiteral(n.Position, n.Name);
                case TBoldOclTypedEnumLiteral n:
                    return new TBoldOLWEnumLiteral(n.Position, n.EnumValue.Name);
                case TBoldOclTypeNode n:
                    // A type that is not a class, or has no classifier, gets index -1.
                    return new TBoldOLWTypeNode(n.Position, n.typeName, (n.ClassifierValue as IClass)?.InternalIndex ?? -1);
                case TBoldOclVariableReference n:
                    return new TBoldOLWVariableReference(n.Position, Binding(n.VariableBinding, n.Position));
                case TBoldOclListCoercion n:
                    return new TBoldOLWListCoercion(n.Position, Make(n.Child));
                case TBoldOclMember n:
                    return MakeMember(n);
                case TBoldOclIteration n:
                    return MakeIteration(n);
                case TBoldOclLetOperation n:
                    throw Fail(n.Position, BoldOclError.boeOperationNotAllowedOnDerivedMembers);
                case TBoldOclOperation n:
                    TBoldOLWOperation op = new TBoldOLWOperation(n.Position, n.OperationName);
                    AddArgs(op, n, 0);
                    return op;
            }
            // Any kind without a case above, such as a collection literal, ends the walk here.
            throw Fail(node.Position, BoldOclError.boeUnknownExprtypeinDeduce);
        }

        private void AddArgs(TBoldOLWOperation op, TBoldOclOperation n, int from)
        {
            // Every argument from index from onward is converted in order; both callers pass 0, so
            // all arguments are kept.
            for (int i = from; i < n.Args.Count(); i++)
            {
                op.Args.Add(Make(n.Args[i]));
            }
        }

        private TBoldOLWNode MakeMember(TBoldOclMember n)
        {
            IStructuralFeature feature = n.MemberMeta;
            // A derived value is computed in memory, not stored, so the store cannot test it.
            if (feature.IsDerived)
            {
                throw Fail(n.Position, BoldOclError.boeDerivedMemberNotAllowed);
            }
            // A transient member is allowed only when MainRolePersistent accepts it.
            if (!feature.Persistent && !BoldOclLightWeightNodeMaker.MainRolePersistent(feature))
            {
                throw Fail(n.Position, BoldOclError.boeTransientMemberNotAllowed);
            }
            // False when the model has no Boolean type or the member's type is unknown, not only
            // when the types differ.
            bool isBoolean = Help.BooleanType != null && n.MemberType != null && n.MemberType.IsSameType(Help.BooleanType);
            // The owner expression is converted before the qualifiers, so a failure in it is
            // reported first.
            TBoldOLWMember member = new TBoldOLWMember(n.Position, n.MemberName, feature, Make(n.MemberOf), isBoolean);
            // A member with a null qualifier list gets no qualifier nodes.
            for (int i = 0; n.Qualifier != null && i < n.Qualifier.Count(); i++)
            {
                member.Qualifier.Add(Make(n.Qualifier[i]));
            }
            return member;
        }

        private TBoldOLWNode MakeIteration(TBoldOclIteration n)
        {
            TBoldOLWVariableBinding loopVar = new TBoldOLWVariableBinding(n.LoopVar.Position, n.LoopVar.VariableName, ClassIndex(n.LoopVar.OclType));
            loopVar.IsLoopVar = true;
            // Registered before the arguments are made, so references to the loop variable in the
            // body resolve to it instead of becoming external variables.
            fBindings[n.LoopVar] = loopVar;
            TBoldOLWIteration iteration = new TBoldOLWIteration(n.Position, n.OperationName, loopVar);
            AddArgs(iteration, n, 0);
            return iteration;
        }

        private static int ClassIndex(Eco.Ocl.Support.IOclType type)
        {
            if (type == null || !type.HasUmlType())
            {
                return -1;
            }
            // For a list type the element's classifier is used, so a collection of a class gives
            // that class's index, the same as a single object of it.
            IClassifier classifier = type.IsListType() ? type.ElementType.UMLType : type.UMLType;
            return (classifier as IClass)?.InternalIndex ?? -1;
        }

        /// <summary>The light-weight binding of a variable; one bound outside the expression becomes an external variable.</summary>
        private TBoldOLWVariableBinding Binding(TBoldOclVariableBinding binding, int position)
        {
            // A second reference to the same binding, such as self used twice, returns the first
            // result, so ExternalVarBindings holds each external variable once.
            if (fBindings.TryGetValue(binding, out TBoldOLWVariableBinding known))
            {
                return known;
            }
            TBoldOLWVariableBinding external = new TBoldOLWVariableBinding(position, binding.VariableName, ClassIndex(binding.OclType));
            // A binding that names a type carries no value.
            external.ExternalVarvalue = ExternalValue(binding.IsTypeNode ? null : binding.Element);
            fBindings[binding] = external;
            ExternalVarBindings.Add(external);
            return external;
        }

        private object ExternalValue(IElement element)
        {
            if (element is IObject obj)
            {
                // An object travels as its id from the cache; it becomes null when the cache, the
                // provider or the object's instance is missing.
                return fCache != null && fObjRepProv != null && obj.ObjectInstance != null ? fCache.GetIdByLocator(fObjRepProv.LocatorForIObject(obj.ObjectInstance)) : null;
            }
            // Any other element gives its raw value, and a null element gives null.
            return element?.AsObject;
        }
    }
}
