/*
 * Implements OCL operations as partial classes. Each one registers its name, argument types and
 * result type (or a rule for deducing the result type) in Init, then computes its value in
 * Evaluate from Params.Values into Params.Result. Collection operations read their inputs with
 * ListOf, create the result with NewResultList and append to it; scalar operations read with
 * ValueOf and write with SetResult. The three state operations share StateMachines.Of, which also
 * subscribes the evaluation's value-change subscriber. The external-id and timestamp operations
 * obtain their service through static helpers, and the external-id helper throws a runtime OCL
 * error when the service is absent.
 */
namespace Eco.Internal
{
    using System;
    using System.Globalization;
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;
    using Eco.Services;
    using Eco.UmlRt;

    internal partial class CollectOperation
    {
        protected override void Init()
        {
            // The result type is taken from the second argument, which is the body, and Evaluate
            // reads that argument rather than the source list.
            InternalInit("collect", new IOclType[] { Support.ListType, TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg2);
        }

        /// <summary>The body's values in order; a body value that is a collection is flattened.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Argument 1 holds the body's values, one per source element. A null collection leaves
            // the new result list empty because of the loop guard.
            IElementCollection values = ListOf(Params, 1);
            IElementCollection result = NewResultList(Params);
            for (int i = 0; values != null && i < values.Count; i++)
            {
                // A collection value is flattened one level, and its inner elements are added
                // without a null check. For example, [a, [b, c], null] gives [a, b, c].
                if (values[i] is IElementCollection many)
                {
                    for (int j = 0; j < many.Count; j++)
                    {
                        result.Add(many[j]);
                    }
                }
                else if (values[i]?.AsObject != null)
                {
                    // Reached only when AsObject is non-null, so null elements and elements
                    // without a value are dropped from the result.
                    result.Add(values[i]);
                }
            }
        }
    }

    internal partial class ConcatOperation
    {
        protected override void Init()
        {
            InternalInit("concat", new IOclType[] { Support.StringType, Support.StringType }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A null or non-string argument counts as an empty string, so concat(null, 'x') gives
            // 'x' rather than null.
            SetResult(Params, (ValueOf(Params, 0) as string ?? "") + (ValueOf(Params, 1) as string ?? ""));
        }
    }

    internal partial class CountOperation
    {
        protected override void Init()
        {
            InternalInit("count", new IOclType[] { Support.ListType, TOclType.AnyType() }, Support.Types().IntegerType);
        }

        /// <summary>How often a value occurs in the collection.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // A null collection gives a count of 0.
            IElementCollection list = ListOf(Params, 0);
            int count = 0;
            for (int i = 0; list != null && i < list.Count; i++)
            {
                // Matches by OclValues.Equal against the second argument's element, so every equal
                // occurrence counts. For example, [1, 2, 1] counted for 1 gives 2.
                if (OclValues.Equal(list[i], Params.Values[1].Element))
                {
                    count++;
                }
            }
            SetResult(Params, count);
        }
    }

    internal partial class EmptyListOperation
    {
        protected override void Init()
        {
            InternalInit("emptyList", new IOclType[] { Support.TypeType }, OclResultTypeDeduceMethod.rdmClassAllInstances);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Creating the empty result list is the whole evaluation. Its element type comes from
            // the type argument through rdmClassAllInstances.
            NewResultList(Params);
        }
    }

    internal partial class ExcludingOperation
    {
        protected override void Init()
        {
            InternalInit("excluding", new IOclType[] { Support.ListType, TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        /// <summary>The collection without any occurrence of a value.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            IElementCollection result = NewResultList(Params);
            for (int i = 0; list != null && i < list.Count; i++)
            {
                // Every occurrence equal to the value is removed and the rest keep their order.
                // For example, [1, 2, 1, 3] excluding 1 gives [2, 3].
                if (!OclValues.Equal(list[i], Params.Values[1].Element))
                {
                    result.Add(list[i]);
                }
            }
        }
    }

    internal partial class ExistingOperation
    {
        protected override void Init()
        {
            InternalInit("existing", new IOclType[] { Support.ListType }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        /// <summary>The elements that hold a value.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            IElementCollection result = NewResultList(Params);
            for (int i = 0; list != null && i < list.Count; i++)
            {
                // Drops null elements as well as elements whose AsObject is null.
                if (list[i]?.AsObject != null)
                {
                    result.Add(list[i]);
                }
            }
        }
    }

    internal partial class ExternalIdOperation
    {
        protected override void Init()
        {
            InternalInit("externalId", new IOclType[] { TOclType.AnyObjectType() }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IObject obj = Params.Values[0].Element as IObject;
            // An argument that is not an IObject gives a null result without asking the
            // external-id service.
            SetResult(Params, obj == null ? null : Ids(this, Params).IdForObject(obj));
        }

        /// <summary>
        /// Shared with ObjectFromExternalIdOperation. When the type system has no external-id
        /// service, it throws borteOperationNotDefinedOnArgTypes with the expression position and
        /// the operation name.
        /// </summary>
        internal static IExternalIdService Ids(OclOperationBase op, IOclOperationParameters Params)
        {
            IExternalIdService ids = op.Support.Types().ExternalIdService;
            if (ids == null)
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.borteOperationNotDefinedOnArgTypes), new object[] { Params.pos, op.Name }, EBoldOCLError.ErrorOptions.None);
            }
            return ids;
        }
    }

    internal partial class ObjectFromExternalIdOperation
    {
        protected override void Init()
        {
            InternalInit("objectFromExternalId", new IOclType[] { Support.StringType }, OclResultTypeDeduceMethod.rdmTypeIsObject);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            string id = ValueOf(Params, 0) as string;
            // A null id skips the service entirely and yields a null reference.
            IObject obj = id == null ? null : ExternalIdOperation.Ids(this, Params).ObjectForId(id);
            // An id that is given but resolves to no object is an error
            // (boertObjectFromExternalIdInvalidObject) rather than a null result.
            if (id != null && obj == null)
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boertObjectFromExternalIdInvalidObject), new object[] { Params.pos, id }, EBoldOCLError.ErrorOptions.None);
            }
            // The result is set as a reference to the found object, or to null when the id was
            // null.
            Params.Result.SetReferenceElement(obj);
        }
    }

    internal partial class FilterOnTypeOperation
    {
        protected override void Init()
        {
            InternalInit("filterOnType", new IOclType[] { Support.ListType, Support.TypeType }, OclResultTypeDeduceMethod.rdmListWithTypeOfArg2);
        }

        /// <summary>The elements whose type conforms to a type.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            IClassifier type = Params.Values[1].ClassifierValue;
            IElementCollection result = NewResultList(Params);
            for (int i = 0; list != null && i < list.Count; i++)
            {
                // Null elements and elements without a type are skipped. ConformsTo decides the
                // match, so elements of types conforming to the argument type also pass.
                if (list[i]?.AsObject != null && OclValues.TypeOf(list[i]) != null && OclValues.TypeOf(list[i]).ConformsTo(type))
                {
                    result.Add(list[i]);
                }
            }
        }
    }

    internal partial class FirstOperation
    {
        protected override void Init()
        {
            InternalInit("first", new IOclType[] { Support.ListType }, OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            // A null or empty collection gives the result type's default value instead of an
            // error.
            if (list == null || list.Count == 0)
            {
                Params.Result.SetDefaultValue(Support);
            }
            else
            {
                Params.Result.SetReferenceElement(list[0]);
            }
        }
    }

    internal partial class LastOperation
    {
        protected override void Init()
        {
            InternalInit("last", new IOclType[] { Support.ListType }, OclResultTypeDeduceMethod.rdmSameTypeAsListElemOfArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            if (list == null || list.Count == 0)
            {
                Params.Result.SetDefaultValue(Support);
            }
            else
            {
                // Takes the element at Count - 1. The Count == 0 case is handled above, so the
                // index is never -1.
                Params.Result.SetReferenceElement(list[list.Count - 1]);
            }
        }
    }

    internal partial class FormatDateTimeOperation
    {
        protected override void Init()
        {
            InternalInit("formatDateTime", new IOclType[] { Support.Types().DateTimeType, Support.StringType }, Support.StringType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // A first argument that is not a DateTime gives null. Otherwise the second argument is
            // the .NET format string, applied in the current culture, and a null format falls back
            // to the general format.
            SetResult(Params, ValueOf(Params, 0) is DateTime d ? d.ToString(ValueOf(Params, 1) as string, CultureInfo.CurrentCulture) : null);
        }
    }

    internal partial class FormatOperation
    {
        protected override void Init()
        {
            InternalInit("format", new IOclType[] { Support.StringType, TOclType.AnyType() }, Support.StringType);
            // Allows more arguments than the two registered. Evaluate counts how many were
            // actually supplied.
            RepeatParameters = 1;
        }

        /// <summary>A composite format ({0}, {1}, …) filled with the other arguments.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Counts the supplied slots up to the end of Values or the first null slot. For
            // example, [fmt, x, y, null] gives count 3 and args [x, y].
            int count = 1;
            while (count < Params.Values.Length && Params.Values[count] != null)
            {
                count++;
            }
            object[] args = new object[count - 1];
            for (int i = 1; i < count; i++)
            {
                args[i - 1] = ValueOf(Params, i);
            }
            // Uses the current culture. A placeholder such as {2} with only two arguments makes
            // string.Format throw a FormatException.
            SetResult(Params, string.Format(CultureInfo.CurrentCulture, ValueOf(Params, 0) as string ?? "", args));
        }
    }

    internal partial class UnkeyedOperation
    {
        protected override void Init()
        {
            InternalInit("unkeyed", new IOclType[] { Support.ListType }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        /// <summary>The collection as it is (its elements, without any key lookup).</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Hands argument 0 to the result through TransferOrClone; its elements are not
            // changed.
            Support.TransferOrClone(Params.Values[0], Params.Result);
        }
    }

    internal partial class IncludesAllOperation
    {
        protected override void Init()
        {
            InternalInit("includesAll", new IOclType[] { Support.ListType, Support.ListType }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            IElementCollection other = ListOf(Params, 1);
            bool all = true;
            // Stops at the first element of the second list that is missing from the first. A null
            // or empty second list leaves the result true.
            for (int i = 0; other != null && i < other.Count && all; i++)
            {
                all = OclValues.IndexOf(list, other[i]) >= 0;
            }
            Support.MakeNewBoolean(Params.Result, all);
        }
    }

    internal partial class IncludingOperation
    {
        protected override void Init()
        {
            InternalInit("including", new IOclType[] { Support.ListType, TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // The work is done in ListAdd.Evaluate, which receives this operation, the parameters
            // and the flag false.
            ListAdd.Evaluate(this, Params, false);
        }
    }

    internal partial class IndexOfOperation
    {
        protected override void Init()
        {
            InternalInit("indexOf", new IOclType[] { Support.ListType, TOclType.AnyType() }, Support.Types().IntegerType);
        }

        /// <summary>The 1-based position of a value, 0 when absent.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Adds 1 to OclValues.IndexOf, so a match at index 2 gives 3. The summary's 0 for an
            // absent value means IndexOf returns -1 in that case.
            SetResult(Params, OclValues.IndexOf(ListOf(Params, 0), Params.Values[1].Element) + 1);
        }
    }

    internal partial class LetOperation
    {
        protected override void Init()
        {
            InternalInit("let", new IOclType[] { TOclType.AnyType(), TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg2);
        }

        public override bool ResultIsReadOnly(bool[] args)
        {
            // The result counts as read-only when no argument flags are given, or when the last
            // argument is read-only. This follows the second argument, which is what Evaluate
            // passes through.
            return args.Length < 1 || args[args.Length - 1];
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // The value of let is its second argument, handed over by TransferOrClone.
            Support.TransferOrClone(Params.Values[1], Params.Result);
        }
    }

    internal partial class MaxLengthOperation
    {
        protected override void Init()
        {
            InternalInit("maxLength", new IOclType[] { Support.StringType }, Support.Types().IntegerType);
        }

        /// <summary>The declared length of a string attribute.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Only a member value (TBoldOclMember) whose meta is an IAttribute has a declared
            // length. A plain string constant fails this test.
            IAttribute attribute = (Params.Values[0] as TBoldOclMember)?.MemberMeta as IAttribute;
            if (attribute == null)
            {
                // Raises boeOperationOnlyAllowedOnMembers with the position and operation name.
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeOperationOnlyAllowedOnMembers), new object[] { Params.pos, Name }, EBoldOCLError.ErrorOptions.None);
            }
            SetResult(Params, attribute.Length);
        }
    }

    internal partial class ObjectTimeStampOperation
    {
        protected override void Init()
        {
            InternalInit("objectTimeStamp", new IOclType[] { TOclType.AnyObjectType() }, Support.Types().IntegerType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IObject obj = Params.Values[0].Element as IObject;
            // The cast to object lets the conditional hold both a null and the numeric timestamp.
            // A non-object argument gives null and never calls Versions.
            SetResult(Params, obj == null ? null : (object)TimeStampToTimeOperation.Versions(this, Params).ObjectTimeStamp(obj));
        }
    }

    /// <summary>The state machine of an object, or null.</summary>
    internal static class StateMachines
    {
        /// <summary>
        /// Returns a state machine only when the element is an IObject whose instance implements
        /// IStateMachineAccess, and null otherwise. When the evaluation has a value-change
        /// subscriber, it is subscribed to the machine's state on every call.
        /// </summary>
        public static IObjectStateMachine Of(IElement element, IOclOperationParameters Params)
        {
            IObjectInstance instance = (element as IObject)?.ObjectInstance;
            IObjectStateMachine machine = instance is IStateMachineAccess access ? new ObjectStateMachine(access) : null;
            Eco.Subscription.ISubscriber subscriber = Params.SubscriberBlock?.ValueChangeSubscriber;
            if (machine != null && subscriber != null)
            {
                machine.SubscribeToState(subscriber);
            }
            return machine;
        }
    }

    internal partial class GetStatesOperation
    {
        protected override void Init()
        {
            InternalInit("oclGetStates", new IOclType[] { TOclType.AnyObjectType() }, Support.StringListType);
        }

        /// <summary>The names of the object's active states.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // The result list is created before the null check, so an object without a state
            // machine yields an empty list rather than no result.
            IElementCollection names = NewResultList(Params);
            IObjectStateMachine machine = StateMachines.Of(Params.Values[0].Element, Params);
            if (machine == null)
            {
                return;
            }
            // StateFilter.All is passed, and each state's name is added to the list as a new
            // string constant.
            foreach (IState state in machine.GetStates(StateFilter.All))
            {
                names.Add(Support.CreateNewConstant(Support.StringType, state.Name));
            }
        }
    }

    internal partial class GetTriggersOperation
    {
        protected override void Init()
        {
            InternalInit("oclGetTriggers", new IOclType[] { TOclType.AnyObjectType() }, Support.StringListType);
        }

        /// <summary>The names of the triggers the object's active states take.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            // Created before the null check, so an object without a state machine yields an empty
            // list.
            IElementCollection names = NewResultList(Params);
            IObjectStateMachine machine = StateMachines.Of(Params.Values[0].Element, Params);
            if (machine == null)
            {
                return;
            }
            foreach (ITrigger trigger in machine.GetTriggers())
            {
                // Each trigger name is wrapped as a new string constant in the result list.
                names.Add(Support.CreateNewConstant(Support.StringType, trigger.Name));
            }
        }
    }

    internal partial class IsInStateOperation
    {
        protected override void Init()
        {
            InternalInit("oclIsInState", new IOclType[] { TOclType.AnyObjectType(), Support.StringType }, Support.BooleanType);
        }

        /// <summary>Whether the state of a (partial) name is active.</summary>
        public override void Evaluate(IOclOperationParameters Params)
        {
            IObjectStateMachine machine = StateMachines.Of(Params.Values[0].Element, Params);
            // With no state machine the result is false without calling IsInState. Otherwise the
            // second argument is passed as a string, or as null when it is not one.
            Support.MakeNewBoolean(Params.Result, machine != null && machine.IsInState(ValueOf(Params, 1) as string));
        }
    }
}
