/*
 * Computes the value of each node in a tree that the semantic check has already typed, evaluating
 * children before the node that uses them. Every Visit method and the type switch in Eval route to
 * per-kind helpers. Literals become constants the node owns, while members and variable references
 * point at elements that live elsewhere. Operations hand their argument nodes, and the node itself
 * as the result slot, to the bound symbol's Evaluate. Iterations rebind the loop variable for each
 * source element and rerun the body. The subscriber pair set at construction is passed to every
 * operation and used to subscribe to the properties, owner lists and referenced results read along
 * the way.
 */
namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;
    using Eco.Subscription;
    using Eco.UmlRt;

    /// <summary>
    /// The evaluator: computes the value of each node of a checked tree, bottom up. An operation
    /// gets its argument values and fills its result; an iteration binds its loop variable to each
    /// element in turn, collects the body's values and hands both lists to its operation. Members
    /// read are subscribed to when the evaluation is subscribed.
    /// </summary>
    [TUnitName("Eco.Internal.BoldOclEvaluator")]
    public class TBoldOclEvaluatorVisitor : TBoldOclVisitor
    {
        /// <summary>
        /// Never null after construction, because a null argument is replaced with
        /// SubscriberPair.Empty. The subscriber inside it may still be null, and each subscribe
        /// call in this class tests for that.
        /// </summary>
        private readonly SubscriberPair fSubscribers;
        private readonly TBoldOclSymbolHelp fHelp;

        /// <summary>An evaluator telling the subscribers of what it reads.</summary>
        public TBoldOclEvaluatorVisitor(SubscriberPair subscribers, TBoldOclSymbolHelp help)
        {
            fSubscribers = subscribers ?? SubscriberPair.Empty;
            fHelp = help;
        }

        /// <summary>
        /// When this is null, this class subscribes to nothing, but operations still receive the
        /// whole pair through Parameters.
        /// </summary>
        private ISubscriber ValueSubscriber
        {
            get { return fSubscribers.ValueChangeSubscriber; }
        }

        /// <summary>Evaluates a node.</summary>
        public override void VisitTBoldOclNode(TBoldOclNode N)
        {
            Eval(N);
        }

        public override void VisitTBoldOclListCoercion(TBoldOclListCoercion N) { Eval(N); }
        public override void VisitTBoldOclCollectionLiteral(TBoldOClCollectionLiteral N) { Eval(N); }
        public override void VisitTBoldOclOperation(TBoldOclOperation N) { Eval(N); }
        public override void VisitTBoldOclIteration(TBoldOclIteration N) { Eval(N); }
        public override void VisitTBoldOclMember(TBoldOclMember N) { Eval(N); }
        public override void VisitTBoldOclStrLiteral(TBoldOclStrLiteral N) { Eval(N); }
        public override void VisitTBoldOclNumericLiteral(TBoldOclNumericLiteral N) { Eval(N); }
        public override void VisitTBoldOclNamedEnumLiteral(TBoldOclNamedEnumLiteral N) { Eval(N); }
        public override void VisitTBoldOclTypedEnumLiteral(TBoldOclTypedEnumLiteral N) { Eval(N); }
        public override void VisitTBoldOclIntLiteral(TBoldOclIntLiteral N) { Eval(N); }
        public override void VisitTBoldOclDateLiteral(TBoldOclDateLiteral N) { Eval(N); }
        public override void VisitTBoldOclTimeLiteral(TBoldOclTimeLiteral N) { Eval(N); }
        public override void VisitTBoldOclVariableReference(TBoldOclVariableReference N) { Eval(N); }
        public override void VisitTBoldOclTypeNode(TBoldOclTypeNode N) { Eval(N); }

        /// <summary>Computes the value of a node.</summary>
        public void Eval(TBoldOclNode node)
        {
            // Cases are tried top to bottom and a derived type must precede its base, so the let
            // case sits above the iteration and operation cases. A node of a kind not listed falls
            // through and gets no value.
            switch (node)
            {
                case TBoldOclIntLiteral n:
                    Constant(n, n.IntValue);
                    break;
                case TBoldOclNumericLiteral n:
                    Constant(n, n.FloatValue);
                    break;
                case TBoldOclStrLiteral n:
                    Constant(n, n.StrValue);
                    break;
                case TBoldOclDateLiteral n:
                    Constant(n, n.DateValue);
                    break;
                case TBoldOclTimeLiteral n:
                    Constant(n, n.TimeValue);
                    break;
                case TBoldOclNamedEnumLiteral n:
                    // The constant is created with a null type and the literal's name as its
                    // value.
                    n.SetOwnedElement(fHelp.CreateNewConstant(null, n.Name));
                    break;
                case TBoldOclTypedEnumLiteral n:
                    Constant(n, n.EnumValue.Value);
                    break;
                // Type nodes need no work here, because CheckName in the checker already set their
                // classifier when it built them.
                case TBoldOclTypeNode n:
                    break;
                case TBoldOclVariableReference n:
                    // A variable bound to a type passes on its classifier. Otherwise the node
                    // references, rather than owns, the binding's current element, so a loop
                    // variable reference sees whatever EvalIteration set last.
                    if (n.VariableBinding.IsTypeNode)
                    {
                        n.SetReferenceClassifier(n.VariableBinding.ClassifierValue);
                    }
                    else
                    {
                        n.SetReferenceElement(n.VariableBinding.Element);
                    }
                    break;
                case TBoldOclListCoercion n:
                    EvalListCoercion(n);
                    break;
                case TBoldOClCollectionLiteral n:
                    EvalCollection(n);
                    break;
                case TBoldOclMember n:
                    EvalMember(n);
                    break;
                // The value is evaluated first and moved into the binding, so that variable
                // references inside the body read it. The body is evaluated next, and its result
                // is transferred or cloned into the let node.
                case TBoldOclLetOperation n:
                    Eval(n.variableValue);
                    n.variableValue.TransferValue(n.variableBinding);
                    Eval(n.Args[0]);
                    fHelp.TransferOrClone(n.Args[0], n);
                    break;
                case TBoldOclIteration n:
                    EvalIteration(n);
                    break;
                case TBoldOclOperation n:
                    EvalOperation(n);
                    break;
            }
        }

        /// <summary>
        /// SetOwnedElement gives the node its own constant, unlike the SetReferenceElement calls
        /// used for elements that belong to the model or to a binding.
        /// </summary>
        private void Constant(TBoldOclNode node, object value)
        {
            node.SetOwnedElement(fHelp.CreateNewConstant(node.OclType, value));
        }

        /// <summary>
        /// Creates a fresh collection of the node's checked type and makes the node its owner.
        /// Callers add elements to it afterwards.
        /// </summary>
        private IElementCollection NewList(TBoldOclNode node)
        {
            IElementCollection list = fHelp.CreateNewVariable(node.OclType) as IElementCollection;
            node.SetOwnedElement(list);
            return list;
        }

        private void EvalListCoercion(TBoldOclListCoercion n)
        {
            Eval(n.Child);
            IElementCollection list = NewList(n);
            // A missing child value, or one whose AsObject is null, gives an empty list instead of
            // a one-element list holding nothing. For example, coercing an unset single link
            // yields 0 elements.
            if (n.Child.Element != null && n.Child.Element.AsObject != null)
            {
                list.Add(n.Child.Element);
            }
        }

        private void EvalCollection(TBoldOClCollectionLiteral n)
        {
            IElementCollection list = NewList(n);
            // Both bounds are evaluated and unboxed as int, and the range includes both ends. So
            // 1..3 gives 1, 2 and 3, and 3..1 gives an empty list because the loop never runs.
            if (n.IsRange)
            {
                Eval(n.RangeStart);
                Eval(n.RangeStop);
                int from = (int)n.RangeStart.Element.AsObject;
                int to = (int)n.RangeStop.Element.AsObject;
                for (int i = from; i <= to; i++)
                {
                    list.Add(fHelp.CreateNewConstant(n.OclType.ElementType, i));
                }
                return;
            }
            for (int i = 0; i < n.Elements.Count(); i++)
            {
                Eval(n.Elements[i]);
                // For a set, an element already present according to OclValues.IndexOf is skipped.
                // A set literal of 1, 2, 1 therefore keeps two elements, while a sequence keeps
                // three. A null element is dropped for every kind.
                bool duplicate = n.CollectionKind == TBOCollectionKind.OclSet && OclValues.IndexOf(list, n.Elements[i].Element) >= 0;
                if (n.Elements[i].Element != null && !duplicate)
                {
                    list.Add(n.Elements[i].Element);
                }
            }
        }

        private IElement PropertyOf(IElement owner, IStructuralFeature feature)
        {
            // The owner may be an object itself, an element whose AsObject is an object, or one
            // whose AsObject is an object provider. The first instance found is used, and if none
            // is found the result is null.
            IObjectInstance instance = (owner as IObject)?.ObjectInstance ?? (owner.AsObject as IObject)?.ObjectInstance ?? (owner.AsObject as IObjectProvider)?.AsIObject()?.ObjectInstance;
            if (instance == null)
            {
                return null;
            }
            IProperty property = instance.Properties[feature];
            // Subscribing here means a later change to this member's value on this object reaches
            // the value subscriber.
            if (property != null && ValueSubscriber != null)
            {
                property.SubscribeToValue(ValueSubscriber);
            }
            return property;
        }

        private void EvalMember(TBoldOclMember n)
        {
            Eval(n.MemberOf);
            IElement owner = n.MemberOf.Element;
            // A single owner yields the property itself as a reference, or null when the owner or
            // its object is missing. A list of owners is flattened into a new list owned by the
            // node.
            if (!n.MemberOf.OclType.IsListType())
            {
                if (owner == null || owner.AsObject == null)
                {
                    n.SetReferenceElement(null);
                }
                else
                {
                    n.SetReferenceElement(PropertyOf(owner, n.MemberMeta));
                }
                return;
            }
            IElementCollection result = NewList(n);
            // A collection owner is used directly; otherwise GetAsCollection converts it. With no
            // owner at all, the result stays an empty list.
            IElementCollection owners = owner as IElementCollection ?? owner?.GetAsCollection();
            if (owners == null)
            {
                return;
            }
            if (ValueSubscriber != null)
            {
                // Subscribing to the owner list itself also reports elements being added or
                // removed, not only changes to each owner's member.
                owners.SubscribeToValue(ValueSubscriber);
            }
            for (int i = 0; i < owners.Count; i++)
            {
                // A multi-valued property contributes all of its elements, and a single value is
                // added unless it or its object is null. For example, two owners whose links hold
                // 2 and 3 elements give a result of 5.
                IElement value = PropertyOf(owners[i], n.MemberMeta);
                if (value is IElementCollection many)
                {
                    for (int j = 0; j < many.Count; j++)
                    {
                        result.Add(many[j]);
                    }
                }
                else if (value != null && value.AsObject != null)
                {
                    result.Add(value);
                }
            }
        }

        private TBoldOclSymbolParameters Parameters(TBoldOclOperation n, int count)
        {
            // Each slot holds the argument node rather than a bare value. The operation reads
            // values from these nodes and writes its result into n through Result.
            TBoldOclSymbolParameters parameters = new TBoldOclSymbolParameters();
            for (int i = 0; i < count; i++)
            {
                parameters.Values[i] = n.Args[i];
            }
            parameters.Result = n;
            parameters.Position = n.Position;
            parameters.SubscriberBlock = fSubscribers;
            return parameters;
        }

        /// <summary>
        /// Arguments are evaluated first, left to right, so Evaluate finds every argument's element
        /// already filled in.
        /// </summary>
        private void EvalOperation(TBoldOclOperation n)
        {
            for (int i = 0; i < n.Args.Count(); i++)
            {
                Eval(n.Args[i]);
            }
            ((OclOperationBase)n.Symbol).Evaluate(Parameters(n, n.Args.Count()));
            SubscribeToReference(n);
        }

        /// <summary>A result the operation refers to (an extent, an element of a list) is subscribed to.</summary>
        private void SubscribeToReference(TBoldOclNode n)
        {
            if (ValueSubscriber != null && !n.IsTypeNode && !n.OwnsValue && n.Element != null)
            {
                n.Element.SubscribeToValue(ValueSubscriber);
            }
        }

        /// <summary>
        /// The source list is bound element by element to the loop variable; the body's values are
        /// gathered in a list (slot 1) that the iterator's operation reads with the source (slot 0).
        /// </summary>
        private void EvalIteration(TBoldOclIteration n)
        {
            // The source is evaluated once, before the loop. A null list counts as zero elements,
            // so the body never runs and the operation receives an empty body list.
            Eval(n.Args[0]);
            IElementCollection source = fHelp.GetAsList(n.Args[0]);
            TBoldOclNode body = n.Args[1];
            // This node is never placed in the tree; it only carries the collected body values
            // into slot 1.
            TBoldOclNode results = new TBoldOclNode();
            results.Position = body.Position;
            OclElementList bodyValues = new OclElementList(null);
            results.SetOwnedElement(bodyValues);
            int count = source == null ? 0 : source.Count;
            for (int i = 0; i < count; i++)
            {
                // The loop variable references the element instead of copying it. Body variable
                // references read the binding when they are evaluated, so each pass sees the
                // current element.
                n.LoopVar.SetReferenceElement(source[i]);
                Eval(body);
                IElement value = body.Element;
                // Each body value is stored so that the next pass cannot overwrite it. A null
                // value becomes a null constant, typed only when the body type has a UML type. An
                // owned value is kept as is, and a referenced one is cloned.
                bodyValues.Add(value == null ? fHelp.CreateNewConstant(body.OclType.HasUmlType() ? body.OclType : null, null) : body.OwnsValue ? value : value.CloneValue(true));
            }
            // Cleared afterwards so the binding keeps no reference to the last element.
            n.LoopVar.SetReferenceElement(null);
            // Only slot 0, the source, comes from Args; slot 1 gets the collected values instead
            // of the body node.
            TBoldOclSymbolParameters parameters = Parameters(n, 1);
            parameters.Values[1] = results;
            ((OclOperationBase)n.Symbol).Evaluate(parameters);
        }
    }
}
