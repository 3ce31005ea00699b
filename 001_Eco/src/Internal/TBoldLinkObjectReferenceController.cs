/*
 * Provides a cache-policy member controller for an object reference that cannot be set directly
 * and has no old value to clear. After setup it finds the owner's controller for the main
 * association end. A nested factory creates instances of it and keeps one shared prototype.
 */
using System;

using SysUni = Borland.Delphi.Units.System;

using BoldLinks = Eco.Internal.Units.BoldLinks;
using BORepresentationConst = Eco.Internal.Units.BORepresentationConst;

using Eco.Internal.CoreGate;

using Eco.UmlRt;

namespace Eco.Internal
{
    [Borland.Delphi.TUnitName("Eco.Internal.BoldLinks")]
    public sealed class TBoldLinkObjectReferenceController:TBoldAbstractObjectReferenceController
    {
        public override void SetLocator_Current(IDefaultCacheLocatorInternal NewLocator, 
        	IDefaultCacheLocatorInternal OwningObject)
        {
            // Any attempt to assign this reference fails with InvalidOperationException, whose
            // message is looked up from the sCannotSetLinkObjectReference resource constant.
            throw new InvalidOperationException(SysUni.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotSetLinkObjectReference"));
        }

        public override void SaveOldValue(object[] ObjectContents)
        {
            // Saving the old value copies the member's current content from ObjectContents.
            CopyOldMemberContent(ObjectContents);
        }

        /// <summary>
        /// Does nothing, so whatever old value was saved is left in place.
        /// </summary>
        public override void ClearOldValue(object[] ObjectContents)
        {
        }

        public override void Pass2()
        {
            base.Pass2();
            // The cast throws InvalidCastException if the owner's policy for the main end is not a
            // TBoldIndirectSingleLinkController.
            fMainReferenceController = 
            	(TBoldIndirectSingleLinkController)Owner.GetMemberPolicy(AssociationEnd.MainAssociationEnd);
        }

        public TBoldLinkObjectReferenceController(ClassCachePolicy Owner, IAssociationEnd AssociationEnd,
        	int MemberContentIndex, int FlagIndex
        	): base(Owner,AssociationEnd,MemberContentIndex,FlagIndex)
        {}

        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public class LinkControllerFactory:ObjectReferenceControllerFactory
        {
            public virtual object CreateInstance(ClassCachePolicy Owner, IAssociationEnd AssociationEnd,
            	int MemberContentIndex, int FlagIndex)
            {
            	object controller = new TBoldLinkObjectReferenceController(Owner,AssociationEnd,MemberContentIndex,FlagIndex);
                return controller;
            }

            public LinkControllerFactory()
            {
                FInstanceTypeHandle = typeof(TBoldLinkObjectReferenceController).TypeHandle;
                FClassParent= tx;
            }

            static LinkControllerFactory()
            {
                // Runs once, the first time the factory type is used, so a single prototype is
                // shared.
                prototype =new LinkControllerFactory();
                // Makes sure the controller's static constructor has run before the factory is
                // used.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldLinkObjectReferenceController).TypeHandle);
            }
        }

        static TBoldLinkObjectReferenceController()
        {
            // Makes sure the BoldLinks unit's static initialization has run before this class is
            // used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldLinks).TypeHandle);
        }
    }
}
