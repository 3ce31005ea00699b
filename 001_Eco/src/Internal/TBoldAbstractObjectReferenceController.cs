namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using System.IO;
    using Eco.Cache;
    using Eco.Internal.CoreGate;
    using Eco.UmlRt;

    /// <summary>Stores a single-valued association end: the locator of the object it points to.</summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public abstract partial class TBoldAbstractObjectReferenceController : TBoldAbstractLinkController
    {
        /// <summary>
        /// Factory for TBoldAbstractObjectReferenceController. The static constructor runs the
        /// controller's class constructor when the factory is first used.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [CLSCompliant(false)]
        public class ObjectReferenceControllerFactory : TBoldAbstractLinkController.TBoldAbstractLinkControllerFactory
        {
            /// <summary>The class reference, kept in the controller's <c>tx</c>.</summary>
            public static new ObjectReferenceControllerFactory Instance => tx;

            public ObjectReferenceControllerFactory() : base()
            {
                FInstanceTypeHandle = typeof(TBoldAbstractObjectReferenceController).TypeHandle;
                FClassParent = TBoldAbstractLinkController.TBoldAbstractLinkControllerFactory.tr;
            }

            static ObjectReferenceControllerFactory()
            {
                Eco.Internal.TBoldAbstractObjectReferenceController.tx = new Eco.Internal.TBoldAbstractObjectReferenceController.ObjectReferenceControllerFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldAbstractObjectReferenceController).TypeHandle);
            }

            /// <summary>
            /// The controller type is abstract, so this factory creates nothing and always returns
            /// null.
            /// </summary>
            public virtual object CreateInstance(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            {
                object Result = default(object);
                Result = (object)(null);

                return Result;
            }
        }


        /// <summary>The class reference of the controller.</summary>
        public static ObjectReferenceControllerFactory tx;

        /// <summary>Sets the class policy, the end, its slot and its flag position.</summary>
        protected TBoldAbstractObjectReferenceController(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            : base(Owner, AssociationEnd, MemberContentIndex, FlagIndex)
        {
        }

        /// <summary>The object the end points to, or null.</summary>
        public IDefaultCacheLocatorInternal GetContentsAsLocator(IDefaultCacheLocatorInternal OwningObject)
        {
            return (IDefaultCacheLocatorInternal)GetContents(OwningObject);
        }

        /// <summary>Points the end at another object, keeping the opposite end in step.</summary>
        public abstract void SetLocator_Current(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject);

        /// <summary>Sets the position of this object in the ordered list at the other end.</summary>
        public virtual void SetOrderNo_cache(int orderNo, IDefaultCacheLocatorInternal OwningObject)
        {
            SetOrderNo(OwningObject, orderNo);
        }

        /// <summary>Points the end at the given locator (or null).</summary>
        public override void SetCurrentValue(IDefaultCacheLocatorInternal OwningObject, object value)
        {
            SetLocator_Current((IDefaultCacheLocatorInternal)value, OwningObject);
        }

        /// <summary>Writes the flags only; the link travels with the other end.</summary>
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
