namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using System.Collections;
    using System.Linq;
    using Eco.Internal.CoreGate;
    using Eco.Internal.Units;
    using Eco.UmlRt;

    /// <summary>
    /// A multi-valued end whose links are held by the single-valued ends of the objects it lists:
    /// those ends add and remove this object's list entries through <see cref="IOtherEndController"/>.
    /// </summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public abstract partial class TBoldMainMultiLinkController : TBoldAbstractObjectListController, IOtherEndController
    {
        /// <summary>
        /// Factory for TBoldMainMultiLinkController. It takes FClassParent from the object list
        /// controller factory.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MainMultiLinkControllerFactory : TBoldAbstractObjectListController.ObjectListControllerFactory
        {
            public MainMultiLinkControllerFactory() : base()
            {
                FInstanceTypeHandle = typeof(TBoldMainMultiLinkController).TypeHandle;
                FClassParent = TBoldAbstractObjectListController.uc;
            }

            static MainMultiLinkControllerFactory()
            {
                Eco.Internal.TBoldMainMultiLinkController.ub = new Eco.Internal.TBoldMainMultiLinkController.MainMultiLinkControllerFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldMainMultiLinkController).TypeHandle);
            }

            /// <summary>
            /// TBoldMainMultiLinkController is abstract, so this always returns null.
            /// </summary>
            public virtual object CreateInstance(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            {
                object Result = default(object);
                Result = (object)(null);

                return Result;
            }
        }


        /// <summary>The class reference of the controller.</summary>
        public static MainMultiLinkControllerFactory ub;

        /// <summary>Sets the class policy, the end, its slot and its flag position.</summary>
        protected TBoldMainMultiLinkController(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            : base(Owner, AssociationEnd, MemberContentIndex, FlagIndex)
        {
        }

        /// <summary>Puts the list of the object in the order of its objects' order numbers after one of them changed.</summary>
        public void MarkPossiblyOutOfOrder(IDefaultCacheLocatorInternal OwningObject)
        {
            if (OwningObject == null)
            {
                return;
            }
            MemberCachePolicy singleEnd = OwningCache.GetMemberPolicy(AssociationEnd.OppositeEnd);
            ArrayList list = GetList(OwningObject);
            IDefaultCacheLocatorInternal[] ordered = list.Cast<IDefaultCacheLocatorInternal>().OrderBy(singleEnd.GetOrderNo).ToArray();
            if (!ordered.SequenceEqual(list.Cast<IDefaultCacheLocatorInternal>()))
            {
                list.Clear();
                list.AddRange(ordered);
                ValueChanged(OwningObject);
            }
        }

        /// <summary>Removes the old object from the current and the fetched list.</summary>
        public void Unlink_CurrentAndFetched(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject)
        {
            Unlink_fetched(OldLocator, OwningObject);
            GetList(OwningObject).Remove(OldLocator);
            ValueChanged(OwningObject);
        }

        /// <summary>Removes the old object from the current list.</summary>
        public void Unlink_Current(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject)
        {
            PreChange(OwningObject);
            GetList(OwningObject).Remove(OldLocator);
            ValueChanged(OwningObject);
        }

        /// <summary>Removes the old object from the fetched list.</summary>
        public void Unlink_fetched(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject)
        {
            object[] contents = OwningCache.GetObjectContents(OwningObject);
            if (GetHasOldValue(contents))
            {
                ((ArrayList)GetOldMemberContent(contents)).Remove(OldLocator);
            }
        }

        /// <summary>Adds the new object to the current and the fetched list.</summary>
        public void LinkTo_CurrentAndFetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
        {
            LinkTo_fetched(NewLocator, OwningObject);
            ArrayList list = GetList(OwningObject);
            if (!list.Contains(NewLocator))
            {
                list.Add(NewLocator);
                ValueChanged(OwningObject);
            }
        }

        /// <summary>Adds the new object to the current list.</summary>
        public void LinkTo_Current(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
        {
            ArrayList list = GetList(OwningObject);
            if (!list.Contains(NewLocator))
            {
                PreChange(OwningObject);
                list.Add(NewLocator);
                ValueChanged(OwningObject);
            }
        }

        /// <summary>Adds the new object to the fetched list.</summary>
        public void LinkTo_fetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
        {
            object[] contents = OwningCache.GetObjectContents(OwningObject);
            if (GetHasOldValue(contents))
            {
                ArrayList fetched = (ArrayList)GetOldMemberContent(contents);
                if (!fetched.Contains(NewLocator))
                {
                    fetched.Add(NewLocator);
                }
            }
        }
    }
}
