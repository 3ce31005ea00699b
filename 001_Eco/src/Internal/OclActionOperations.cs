/*
 * Runs the action-language operations that change state: assigning to a member, deleting an
 * object, and adding to, removing from or clearing a collection held by a member. Each class
 * registers its OCL name and argument types in Init through InternalInit, then does its work in
 * Evaluate on Params.Values. The four list operations share one Evaluate in
 * ListChangeOperationBase. That Evaluate checks the target list, passes the optional second
 * argument to the subclass's Change, and returns the changed list itself as a reference.
 */
namespace Eco.Internal
{
    using Eco.Internal.Units;
    using Eco.ObjectRepresentation;
    using Eco.Ocl.Support;

    /// <summary>member := value: sets a member of an object (action language only).</summary>
    internal class AssignOperation : OclOperationBase
    {
        protected override void Init()
        {
            // Registered as infix with the result typed like the first argument, so a := b yields
            // the member that was assigned.
            InternalInit(":=", new IOclType[] { TOclType.AnyType(), TOclType.AnyType() }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
            IsInfix = true;
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElement target = Params.Values[0].Element;
            // Only a changeable member of a changeable element may be assigned. A plain value, a
            // read-only member or a null element raises the members-only error, carrying the
            // position and the operation name.
            if (!(Params.Values[0] is TBoldOclMember member) || member.IsReadOnly || target == null || target.ReadOnly)
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeOperationOnlyAllowedOnMembers), new object[] { Params.pos, Name }, EBoldOCLError.ErrorOptions.None);
            }
            // A right side with no element stores null. The result refers to the target element
            // itself, not a copy.
            target.AsObject = Params.Values[1].Element?.AsObject;
            Params.Result.SetReferenceElement(target);
        }
    }

    /// <summary>Deletes an object (action language only).</summary>
    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpDelete")]
    internal class DeleteOperation : OclOperationBase
    {
        protected override void Init()
        {
            InternalInit("delete", new IOclType[] { TOclType.AnyObjectType() }, Support.BooleanType);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            // Accepts either an element that is an object or an element whose value is an object,
            // such as a single-link member. If neither gives an IObject, nothing is deleted and
            // the result is false.
            IObject obj = Params.Values[0].Element as IObject ?? Params.Values[0].Element?.AsObject as IObject;
            obj?.Delete();
            Support.MakeNewBoolean(Params.Result, obj != null);
        }
    }

    /// <summary>Changes a collection held by a member: add, remove, removeAt, clear (action language only).</summary>
    internal abstract class ListChangeOperationBase : OclOperationBase
    {
        protected abstract string OclName { get; }

        protected abstract IOclType Argument { get; }

        protected abstract void Change(IElementCollection list, IOclValue argument);

        protected override void Init()
        {
            // Clear returns null from Argument, so it is registered with the list alone; the other
            // operations take the list and one argument.
            InternalInit(OclName, Argument == null ? new IOclType[] { Support.ListType } : new IOclType[] { Support.ListType, Argument }, OclResultTypeDeduceMethod.rdmSameTypeAsArg1);
        }

        public override void Evaluate(IOclOperationParameters Params)
        {
            IElementCollection list = ListOf(Params, 0);
            // A first argument that is not a collection, or a read-only one, raises the same
            // members-only error as assignment.
            if (list == null || list.ReadOnly)
            {
                throw new EBoldOclRunTimeError(Borland.Delphi.Units.System.LoadResourceString(typeof(BoldOclError), BoldOclError.boeOperationOnlyAllowedOnMembers), new object[] { Params.pos, Name }, EBoldOCLError.ErrorOptions.None);
            }
            // The length check serves clear, whose Change receives null because it was registered
            // without a second argument.
            Change(list, Params.Values.Length > 1 ? Params.Values[1] : null);
            Params.Result.SetReferenceElement(list);
        }
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpListAdd")]
    internal class ListAddOperation : ListChangeOperationBase
    {
        protected override string OclName => "add";

        protected override IOclType Argument => TOclType.AnyType();

        protected override void Change(IElementCollection list, IOclValue argument) => list.Add(argument.Element);
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpListRemove")]
    internal class ListRemoveOperation : ListChangeOperationBase
    {
        protected override string OclName => "remove";

        protected override IOclType Argument => TOclType.AnyType();

        protected override void Change(IElementCollection list, IOclValue argument) => list.Remove(argument.Element);
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpListRemoveAt")]
    internal class ListRemoveAtOperation : ListChangeOperationBase
    {
        protected override string OclName => "removeAt";

        protected override IOclType Argument => Support.Types().IntegerType;

        /// <summary>
        /// OCL positions are 1-based, so removeAt(1) removes index 0. The cast requires the value
        /// to be a boxed int.
        /// </summary>
        protected override void Change(IElementCollection list, IOclValue argument) => list.RemoveAt((int)argument.Element.AsObject - 1);
    }

    [EcoOclOperationResourcedHelp("Eco.Internal.BoldOclConst:OclHelpListClear")]
    internal class ListClearOperation : ListChangeOperationBase
    {
        protected override string OclName => "clear";

        protected override IOclType Argument => null;

        protected override void Change(IElementCollection list, IOclValue argument) => list.Clear();
    }
}
