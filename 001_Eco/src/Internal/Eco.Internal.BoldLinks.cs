/*
 * Abstract base for member cache policies that handle one association end. The constructor records
 * the end and the main association end of its opposite end. Pass2 later looks up the owning
 * cache's policy for that opposite main end. Setting a value directly is always refused, and
 * SerializeNonEmbeddedLink writes only a flag byte for the member.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Eco.Cache;
using Eco.UmlRt;

namespace Eco.Internal {
    [TUnitName("Eco.Internal.BoldLinks")]
    public abstract class TBoldAbstractLinkController : MemberCachePolicy {
        /// <summary>Class reference of TBoldAbstractLinkController.</summary>
        public class TBoldAbstractLinkControllerFactory : MemberCachePolicyFactory {
            /// <summary>The class reference.</summary>
            public static readonly TBoldAbstractLinkControllerFactory tr = new TBoldAbstractLinkControllerFactory();

            /// <summary>
            /// Describes the class reference: its instance type is TBoldAbstractLinkController and
            /// its parent is MemberCachePolicyFactory.Instance.
            /// </summary>
            public TBoldAbstractLinkControllerFactory() {
                FInstanceTypeHandle = typeof(TBoldAbstractLinkController).TypeHandle;
                FClassParent = MemberCachePolicyFactory.Instance;
            }
        }
        private IAssociationEnd fAssociationEnd;
        private IAssociationEnd fMainOppositeEnd;
        private IOtherEndController fMainOppositeEndController;
        public override IStructuralFeature get_StructuralFeature() {
            IStructuralFeature result = fAssociationEnd;
            return result;
        }
        
        /// <summary>
        /// Every call throws InvalidOperationException with a resource message, so no value is ever
        /// stored through this method.
        /// </summary>
        public override void SetCurrentAndFetchedValue(System.Object value, Eco.Internal.CoreGate.IDefaultCacheLocatorInternal OwningObject) {
            throw new InvalidOperationException(Borland.Delphi.Units.System.LoadResourceString(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotSetAssociationEndDirectly"));
        }
        
        /// <summary>
        /// Writes exactly one byte and no link data. Bit 0x10 is cleared first, so flags of 0x13
        /// become 0x03. The persistence state is then forced to Invalid in two cases. The first is
        /// when a chosen object set is serialized without an optimistic locking precondition. The
        /// second is when the precondition's datablock lacks this member.
        /// </summary>
        protected internal void SerializeNonEmbeddedLink(Eco.Internal.CoreGate.IDefaultCacheLocatorInternal Loc, global::System.IO.Stream target, Eco.Framework.EcoSpaceSerializationConfig config) {
            System.Byte flags;
            // The writer is not disposed, so the target stream is left open for the caller to keep
            // writing.
            System.IO.BinaryWriter w = new System.IO.BinaryWriter(target);
            flags = (System.Byte)(this.GetFlags(this.OwningCache.GetObjectContents(Loc)) & ~0x10);
            if (config.ObjectsToSerialize != null && config.OptimisticLockingPrecondition == null) {
                flags = this.UpdatePersistenceStateFlags(flags, PersistenceState.Invalid);}
            else if (config.OptimisticLockingPrecondition != null && !this.MemberExistsInDatablock(Loc, config.OptimisticLockingPrecondition.Datablock)) {
                flags = this.UpdatePersistenceStateFlags(flags, PersistenceState.Invalid);
            }
            w.Write((System.Byte)(flags));
        }
        
        [Browsable(false)]
        public IAssociationEnd AssociationEnd {
            get {
                IAssociationEnd result = fAssociationEnd;
                return result;
            }
        }
        
        [Browsable(false)]
        public IAssociationEnd MainOppositeEnd {
            get {
                IAssociationEnd result = fMainOppositeEnd;
                return result;
            }
        }
        
        [Browsable(false)]
        public IOtherEndController MainOppositeEndController {
            get {
                IOtherEndController result = fMainOppositeEndController;
                return result;
            }
        }
        
        /// <summary>
        /// Resolves the opposite main end immediately, so AssociationEnd and its OppositeEnd must
        /// not be null. MainOppositeEndController stays null until Pass2 runs.
        /// </summary>
        public TBoldAbstractLinkController(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, System.Int32 MemberContentIndex, System.Int32 FlagIndex) : base(Owner, MemberContentIndex, FlagIndex) {
            fAssociationEnd = AssociationEnd;
            fMainOppositeEnd = AssociationEnd.OppositeEnd.MainAssociationEnd;
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the returned policy does not implement
        /// IOtherEndController; a null policy passes and leaves the controller null.
        /// </summary>
        public override void Pass2() {
            base.Pass2();
            fMainOppositeEndController = (IOtherEndController)this.OwningCache.GetMemberPolicy((IStructuralFeature)this.AssociationEnd.OppositeEnd.MainAssociationEnd);
        }
    }
}
