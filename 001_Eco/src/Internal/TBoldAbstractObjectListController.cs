namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using System.Collections;
    using System.IO;
    using Eco.Internal.CoreGate;
    using Eco.UmlRt;

    /// <summary>Stores a multi-valued association end: the list of locators of the objects it points to.</summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public abstract partial class TBoldAbstractObjectListController : TBoldAbstractLinkController
    {
        /// <summary>
        /// Factory for TBoldAbstractObjectListController. The static constructor forces the
        /// controller's class constructor to run.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ObjectListControllerFactory : TBoldAbstractLinkController.TBoldAbstractLinkControllerFactory
        {
            public ObjectListControllerFactory() : base()
            {
                FInstanceTypeHandle = typeof(TBoldAbstractObjectListController).TypeHandle;
                FClassParent = TBoldAbstractLinkController.TBoldAbstractLinkControllerFactory.tr;
            }

            static ObjectListControllerFactory()
            {
                Eco.Internal.TBoldAbstractObjectListController.uc = new Eco.Internal.TBoldAbstractObjectListController.ObjectListControllerFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldAbstractObjectListController).TypeHandle);
            }

            /// <summary>
            /// The controller type is abstract, so no instance is built and null is returned.
            /// </summary>
            public virtual object CreateInstance(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            {
                object Result = default(object);
                Result = (object)(null);

                return Result;
            }
        }


        /// <summary>The class reference of the controller.</summary>
        public static ObjectListControllerFactory uc;

        /// <summary>Sets the class policy, the end, its slot and its flag position.</summary>
        protected TBoldAbstractObjectListController(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            : base(Owner, AssociationEnd, MemberContentIndex, FlagIndex)
        {
        }

        /// <summary>The current list of the object, made on first use.</summary>
        public ArrayList GetList(IDefaultCacheLocatorInternal OwningObject)
        {
            object[] contents = OwningCache.GetObjectContents(OwningObject);
            ArrayList list = (ArrayList)GetContents(contents);
            if (list == null)
            {
                list = new ArrayList();
                SetContents(contents, list);
            }
            return list;
        }

        /// <summary>A live view of the current list.</summary>
        public override object GetCurrentValue(IDefaultCacheLocatorInternal OwningObject)
        {
            GetList(OwningObject);
            return new CacheMultilinkCurrentValueAdapter(OwningObject, this);
        }

        /// <summary>A live view of the list as last fetched.</summary>
        public override object GetFetchedValue(IDefaultCacheLocatorInternal OwningObject)
        {
            GetList(OwningObject);
            return new CacheMultilinkFetchedValueAdapter(OwningObject, this);
        }

        /// <summary>Lists change through their single-valued other ends, never as a whole.</summary>
        public override void SetCurrentValue(IDefaultCacheLocatorInternal OwningObject, object value)
        {
            throw new System.InvalidOperationException(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotSetAssociationEndDirectly"));
        }

        /// <summary>Keeps a copy of the current list as the old one.</summary>
        public override void SaveOldValue(object[] ObjectContents)
        {
            ArrayList list = (ArrayList)GetContents(ObjectContents);
            SetOldMemberContent(ObjectContents, list == null ? new ArrayList() : new ArrayList(list));
        }

        /// <summary>Writes the flags only; the links travel with the other ends.</summary>
        public override void DoSerialize(IDefaultCacheLocatorInternal Loc, Stream target, Eco.Framework.EcoSpaceSerializationConfig config)
        {
            SerializeNonEmbeddedLink(Loc, target, config);
        }

        /// <summary>Reads the flags written by <see cref="DoSerialize"/>.</summary>
        public override void DoDeserialize(IDefaultCacheLocatorInternal Loc, Stream source)
        {
            SetFlags(OwningCache.GetObjectContents(Loc), new BinaryReader(source).ReadByte());
        }
    }
}
