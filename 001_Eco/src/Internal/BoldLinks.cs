/*
 * Controllers for single-valued association ends whose link is held in the object's contents,
 * keeping the opposite end in step. The direct controller has three kinds of operations. The
 * _Current ones change the current value within PreChange/ValueChanged, and the _fetched ones
 * change only the fetched (old) value. The _CurrentAndFetched ones update both, touching the
 * fetched value only when an old value exists. Setting a locator first unlinks the owner from the
 * previous target's opposite end, then links it into the new one. The link-object controller
 * additionally reports each change to an indirect controller at the far end, and serialization
 * writes object ids in place of locators.
 */
namespace Eco.Internal
{
	using System;
	using System.IO;

	using Borland.Delphi;

	using Eco.Internal.CoreGate;
	#region Type Aliases
	#endregion

	[TUnitName("Eco.Internal.BoldLinks")]
	public sealed class TBoldLinkObjectSingleLinkController : TBoldDirectSingleLinkController
	{
		/// <summary>
		/// Controller of the association-class end pointing away from the main opposite end, looked
		/// up from the owner in Pass2 and used to find the far object.
		/// </summary>
		private TBoldLinkObjectSingleLinkController fOtherController;
		/// <summary>
		/// Controller of the main opposite end's opposite end in the owning cache, told about
		/// indirect adds and removes; also assigned in Pass2, so both fields stay null until that
		/// pass runs.
		/// </summary>
		private IIndirectController fOtherOuterController;

		/// <summary>
		/// Yields whatever fetched contents fOtherController holds for the owner as a locator,
		/// possibly null.
		/// </summary>
		private IDefaultCacheLocatorInternal GetOtherOuterLocator(IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal Result;
			Result = fOtherController.GetContentsAsLocator(OwningObject);
			return Result;
		}

		/// <summary>
		/// The old target and far object are read before the base call, which replaces the
		/// contents. If a far object exists, a non-null new target removes the old target (when it
		/// differs) and adds the new one. A null target raises PreChange on the far object and
		/// removes the old target. Without a far object, no indirect update happens.
		/// </summary>
		public override void SetLocator_Current(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal OuterLocator;
			IDefaultCacheLocatorInternal OldObject;
			OldObject = GetContentsAsLocator(OwningObject);
			OuterLocator = GetOtherOuterLocator(OwningObject);
			base.SetLocator_Current(NewLocator, OwningObject);
			if (OuterLocator != null)
			{
				if (NewLocator != null)
				{
					if ((OldObject != null) && (OldObject != NewLocator))
					{
						fOtherOuterController.AdjustIndirectRemove(OldObject, OuterLocator);
					}
					fOtherOuterController.AdjustIndirectAdd(NewLocator, OuterLocator);
				}
				else
				{
					fOtherOuterController.PreChange(OuterLocator);
					fOtherOuterController.AdjustIndirectRemove(OldObject, OuterLocator);
				}
			}
		}

		public override void SetCurrentAndFetchedValue(
			object value,
			IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal OuterObject;
			IDefaultCacheLocatorInternal Old;
			Old = GetContentsAsLocator(OwningObject);
			// Old is captured before the base call replaces the contents, and the far object is
			// read afterwards; the old target is removed and the new one added even when they are
			// the same.
			base.SetCurrentAndFetchedValue(value, OwningObject);
			OuterObject = GetOtherOuterLocator(OwningObject);
			if (OuterObject != null)
			{
				if (Old != null)
				{
					fOtherOuterController.AdjustIndirectRemove(Old, OuterObject);
				}
				if (value != null)
				{
					fOtherOuterController.AdjustIndirectAdd(((IDefaultCacheLocatorInternal)(value)), OuterObject);
				}
			}
		}

		/// <summary>
		/// After base.Pass2 both cross-controller references are resolved; the casts throw
		/// InvalidCastException if the policies found are of other types.
		/// </summary>
		public override void Pass2()
		{
			base.Pass2();
			fOtherController = (TBoldLinkObjectSingleLinkController)Owner.GetMemberPolicy(MainOppositeEnd.AssociationClassEndPointingAway);
			fOtherOuterController = (IIndirectController)(MemberCachePolicy)OwningCache.GetMemberPolicy(MainOppositeEnd.OppositeEnd);
		}

		static TBoldLinkObjectSingleLinkController()
		{
			// Makes sure the BoldLinks unit's class constructor has run.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldLinks).TypeHandle);
		}

		public TBoldLinkObjectSingleLinkController(
			ClassCachePolicy Owner, 
			UmlRt.IAssociationEnd AssociationEnd, 
			int MemberContentIndex, 
			int FlagIndex) : 
				base(Owner, AssociationEnd, MemberContentIndex, FlagIndex)
		{
		}

		/// <summary>
		/// Factory for TBoldLinkObjectSingleLinkController instances, parented to the direct
		/// single-link factory singleton.
		/// </summary>
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class LinkObjectSingleLinkControllerFactory : TBoldDirectSingleLinkController.DirectSingleLinkControllerFactory
		{

			public LinkObjectSingleLinkControllerFactory()
			{
				FInstanceTypeHandle = typeof(TBoldLinkObjectSingleLinkController).TypeHandle;
				FClassParent = TBoldDirectSingleLinkController.DirectSingleLinkControllerFactory.Instance;
			}

			public new virtual object CreateInstance(ClassCachePolicy Owner, UmlRt.IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
			{
				object Result;
				Result = new TBoldLinkObjectSingleLinkController(Owner, AssociationEnd, MemberContentIndex, FlagIndex);
				return Result;
			}

			#region Statics

			/// <summary>
			/// Singleton whose static constructor also forces the controller's class constructor to
			/// run.
			/// </summary>
			public static new readonly LinkObjectSingleLinkControllerFactory Instance;

			static LinkObjectSingleLinkControllerFactory()
			{
				Instance = new LinkObjectSingleLinkControllerFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldLinkObjectSingleLinkController).TypeHandle);
			}

			#endregion
		}

	}

	/// <summary>
	/// Implements the LinkTo and Unlink entry points of IOtherEndController; its own AddToOtherEnd
	/// and RemoveFromOtherEnd call these same methods on MainOppositeEndController.
	/// </summary>
	[TUnitName("Eco.Internal.BoldLinks")]
	public class TBoldDirectSingleLinkController : TBoldAbstractObjectReferenceController, IOtherEndController
	{

		/// <summary>
		/// The fetched value is cleared only when an old value is recorded. The current value is
		/// cleared through InternalSetLocator, which raises no PreChange and resets the order
		/// number; OldLocator is not used.
		/// </summary>
		public void Unlink_CurrentAndFetched(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			if (GetHasOldValue(OwningCache.GetObjectContents(OwningObject)))
				Unlink_fetched(OldLocator, OwningObject);
			InternalSetLocator(null, OwningObject);
		}

		/// <summary>
		/// Clears only the current value, wrapped in PreChange and ValueChanged.
		/// </summary>
		public void Unlink_Current(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			PreChange(OwningObject);
			SetContents(OwningObject, null);
			ValueChanged(OwningObject);
		}

		public void Unlink_fetched(IDefaultCacheLocatorInternal OldLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			SetOldMemberContent(OwningCache.GetObjectContents(OwningObject), null);
		}


		/// <summary>
		/// When the link already points to NewLocator, only the fetched value is updated, and only
		/// if present. Otherwise the owner is first removed from its current target's opposite end,
		/// then the new locator is stored.
		/// </summary>
		public void LinkTo_CurrentAndFetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			if (GetHasOldValue(OwningCache.GetObjectContents(OwningObject)))
				LinkTo_fetched(NewLocator, OwningObject);
			if (GetContentsAsLocator(OwningObject) != NewLocator)
			{
				RemoveFromOtherEnd_CurrentAndFetched(OwningObject);

				InternalSetLocator(NewLocator, OwningObject);
			}
		}

		/// <summary>
		/// Only an empty end can be linked this way; an already linked end throws
		/// InvalidOperationException instead of being overwritten.
		/// </summary>
		public void LinkTo_Current(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			if (GetContentsAsLocator(OwningObject) != null)
				throw new System.InvalidOperationException(Borland.Delphi.Units.System.Format(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotLinkLinkedSingleLink"));
			PreChange(OwningObject);
			SetContents(OwningObject, NewLocator);
			ValueChanged(OwningObject);
		}

		public void LinkTo_fetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			SetOldMemberContent(OwningCache.GetObjectContents(OwningObject), NewLocator);
		}

		/// <summary>
		/// Registers the owner with its current target's opposite end; nothing happens while the
		/// link is empty.
		/// </summary>
		private void AddToOtherEnd_CurrentAndFetched(IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal CurrentObject;
			CurrentObject = GetContentsAsLocator(OwningObject);
			if (CurrentObject != null)
			{
				MainOppositeEndController.LinkTo_CurrentAndFetched(OwningObject, CurrentObject);
			}
		}

		private void AddToOtherEnd_Current(IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal CurrentObject;
			CurrentObject = GetContentsAsLocator(OwningObject);
			if (CurrentObject != null)
			{
				MainOppositeEndController.LinkTo_Current(OwningObject, CurrentObject);
			}
		}

		/// <summary>
		/// Asks the current target's opposite end to drop the owner; it reads the target from the
		/// contents, so it must run before the contents change.
		/// </summary>
		private void RemoveFromOtherEnd_CurrentAndFetched(IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal CurrentObject;
			CurrentObject = GetContentsAsLocator(OwningObject);
			if (CurrentObject != null)
			{
				MainOppositeEndController.Unlink_CurrentAndFetched(OwningObject, CurrentObject);
			}
		}

		private void RemoveFromOtherEnd_Current(IDefaultCacheLocatorInternal OwningObject)
		{
			IDefaultCacheLocatorInternal CurrentObject;
			CurrentObject = GetContentsAsLocator(OwningObject);
			if (CurrentObject != null)
			{
				MainOppositeEndController.Unlink_Current(OwningObject, CurrentObject);
			}
		}

		/// <summary>
		/// Stores without PreChange, and an unchanged value raises no ValueChanged. Clearing the
		/// link also sets the order number to -1 when this end tracks one; an OrderNoIndex of -1
		/// means it tracks none.
		/// </summary>
		private void InternalSetLocator(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			if (GetContentsAsLocator(OwningObject) != NewLocator)
			{
				SetContents(OwningObject, NewLocator);
				if ((NewLocator == null) && (OrderNoIndex != -1))
				{
					SetOrderNo(OwningObject, -1);
				}
				ValueChanged(OwningObject);
			}
		}

		/// <summary>
		/// Besides the member's own old value, copies the current order number into the old-values
		/// array at the same OrderNoIndex.
		/// </summary>
		public override void SaveOldValue(object[] ObjectContents)
		{
			CopyOldMemberContent(ObjectContents);
			if (OrderNoIndex != -1)
			{
				GetEnsuredOldValues(ObjectContents)[OrderNoIndex] = ObjectContents[OrderNoIndex];
			}
		}

		public override void ClearOldValue(object[] ObjectContents)
		{
			// Only links stored in the object keep an old value here; for others the call does
			// nothing.
			if (AssociationEnd.IsStoredInObject)
			{
				RemoveOldMemberContent(ObjectContents);
				if (OrderNoIndex != -1)
				{
					GetEnsuredOldValues(ObjectContents)[OrderNoIndex] = null;
				}
			}
		}

		/// <summary>
		/// Unlinks from the old target's opposite end, stores the new locator, links into the new
		/// target's opposite end, then raises ValueChanged. There is no PreChange and no equality
		/// check, so this runs even when the locator is unchanged.
		/// </summary>
		public void SetLocator_CurrentAndFetched(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			RemoveFromOtherEnd_CurrentAndFetched(OwningObject);
			SetContents(OwningObject, NewLocator);
			AddToOtherEnd_CurrentAndFetched(OwningObject);
			ValueChanged(OwningObject);
		}

		/// <summary>
		/// Only embedded links can be set; others throw InvalidOperationException. PreChange comes
		/// before the opposite end is told. Contents and order number change only when the locator
		/// differs, and the target is linked back afterwards even if nothing changed.
		/// </summary>
		public override void SetLocator_Current(IDefaultCacheLocatorInternal NewLocator, IDefaultCacheLocatorInternal OwningObject)
		{
			if (!AssociationEnd.IsStoredInObject)
				throw new System.InvalidOperationException(Borland.Delphi.Units.System.Format(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotSetValueOfNonembeddedLinkInCache"));

			PreChange(OwningObject);
			RemoveFromOtherEnd_Current(OwningObject);
			if (GetContentsAsLocator(OwningObject) != NewLocator)
			{
				SetContents(OwningObject, NewLocator);
				if ((NewLocator == null) && (OrderNoIndex != -1))
				{
					SetOrderNo(OwningObject, -1);
				}
				ValueChanged(OwningObject);
			}
			AddToOtherEnd_Current(OwningObject);
		}

		/// <summary>
		/// An equal order number does nothing. A new number needs an assigned link unless it is -1.
		/// After storing it, the opposite end, which must be a TBoldMainMultiLinkController, is
		/// told the target's list may be out of order.
		/// </summary>
		public override void SetOrderNo_cache(int orderNo, IDefaultCacheLocatorInternal OwningObject)
		{
			if (orderNo != GetOrderNo(OwningObject))
			{
				if (GetContentsAsLocator(OwningObject) == null && (orderNo != -1))
					throw new System.InvalidOperationException(Borland.Delphi.Units.System.Format(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotSetOrderNumOnUnassignedLink"));
				SetOrderNo(OwningObject, orderNo);
				((TBoldMainMultiLinkController)MainOppositeEndController).MarkPossiblyOutOfOrder(GetContentsAsLocator(OwningObject));
			}
		}

		public override void SetCurrentAndFetchedValue(
			object value,
			IDefaultCacheLocatorInternal OwningObject)
		{
			// Only embedded links are accepted. The value must be a locator or null, or the cast
			// throws, and SetLocator_CurrentAndFetched does the work.
			if (!(AssociationEnd.IsStoredInObject))
			{
                throw new System.InvalidOperationException(Borland.Delphi.Units.System.Format(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sCannotSetValueOfNonembeddedLinkInCache"));
			}
			IDefaultCacheLocatorInternal oldLoc;
			oldLoc = (IDefaultCacheLocatorInternal)(value);
			SetLocator_CurrentAndFetched(oldLoc, OwningObject);
		}

		#region serialization

        /// <summary>
        /// Null maps to a null id; any other object must be a locator.
        /// </summary>
        private static DataRepresentation.ObjectId LocatorToObjectId(object obj)
		{
            DataRepresentation.ObjectId Result;
			if (obj != null)
			{
				IDefaultCacheLocatorInternal CacheLocatorInternal;
				CacheLocatorInternal = (IDefaultCacheLocatorInternal)(obj);
				Result = CacheLocatorInternal.ObjectId;
			}
			else
			{
				Result = null;
			}
			return Result;
		}

        /// <summary>
        /// A null id gives a null locator; otherwise the owning cache supplies a locator for the id
        /// through GetEnsuredLocatorById.
        /// </summary>
        private static Eco.Cache.Locator ObjectIdToLocator([System.Runtime.InteropServices.In] TBoldDirectSingleLinkController Self, DataRepresentation.ObjectId id)
		{
            Eco.Cache.Locator Result;
			if (id != null)
			{
				Result = Self.OwningCache.GetEnsuredLocatorById(id);
			}
			else
			{
				Result = null;
			}
			return Result;
		}

        /// <summary>
        /// The embedded layout is: flags byte, current target id, and the order number if tracked.
        /// Only when an old value exists do the fetched target id and fetched order number follow.
        /// Non-embedded links go to SerializeNonEmbeddedLink.
        /// </summary>
        public override void DoSerialize(IDefaultCacheLocatorInternal Loc, Stream target, Eco.Framework.EcoSpaceSerializationConfig config)
		{
			if (AssociationEnd.IsStoredInObject)
			{
				BinaryWriter writer;
				object[] ObjectContents;
				ObjectContents = OwningCache.GetObjectContents(Loc);
				writer = new BinaryWriter(target);
				writer.Write(GetFlags(ObjectContents));
				DataRepresentation.ObjectId.SerializeId(target, LocatorToObjectId(GetContents(ObjectContents)));
				if (OrderNoIndex != -1)
				{
					writer.Write(GetOrderNo(ObjectContents));
				}
				if (GetHasOldValue(ObjectContents))
				{
					DataRepresentation.ObjectId.SerializeId(target, LocatorToObjectId(GetOldMemberContent(ObjectContents)));
					if (OrderNoIndex != -1)
					{
						writer.Write(GetFetchedOrderNo(Loc));
					}
				}
			}
			else
			{
                SerializeNonEmbeddedLink(Loc, target, config);
			}
		}

		public override void DoDeserialize(IDefaultCacheLocatorInternal Loc, Stream source)
		{
			bool HasOldValue;
			BinaryReader reader;
			object[] ObjectContents;
			Eco.DataRepresentation.ObjectId Id;
			byte flags;
			ObjectContents = OwningCache.GetObjectContents(Loc);
			reader = new BinaryReader(source);
			flags = reader.ReadByte();
			// Takes every flag bit from the stream except 0x10, which keeps the object's existing
			// value; stored flags 0x00 and stream flags 0x13 give 0x03.
			SetFlags(ObjectContents, (byte)((flags & (~0x10)) | (GetFlags(ObjectContents) & 0x10)));
			// For non-embedded links only the flags byte is read.
			if (AssociationEnd.IsStoredInObject)
			{
				// The stream's 0x10 bit decides whether a fetched id and order number follow.
				HasOldValue = (flags & 0x10) != 0;
				Id = Eco.DataRepresentation.ObjectId.DeserializeId(source);
				// Going through SetLocator_CurrentAndFetched also unlinks the previous target's
				// opposite end and registers the owner at the new target's opposite end.
				SetLocator_CurrentAndFetched(((IDefaultCacheLocatorInternal)(ObjectIdToLocator(this, Id))), Loc);
				if (OrderNoIndex != -1)
				{
					SetOrderNo(ObjectContents, reader.ReadInt32());
				}
				if (HasOldValue)
				{
					Id = Eco.DataRepresentation.ObjectId.DeserializeId(source);
					SetFetchedValue(Loc, (Eco.Cache.Locator)(ObjectIdToLocator(this, Id)));
					if (OrderNoIndex != -1)
					{
						// The fetched order number goes straight into the old-values array at
						// OrderNoIndex, mirroring SaveOldValue.
						GetEnsuredOldValues(ObjectContents)[OrderNoIndex] = reader.ReadInt32();
					}
				}
			}
		}

		#endregion

		static TBoldDirectSingleLinkController()
		{
			// Makes sure the BoldLinks unit's class constructor has run.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldLinks).TypeHandle);
		}

		public TBoldDirectSingleLinkController(
			ClassCachePolicy Owner, 
			UmlRt.IAssociationEnd AssociationEnd, 
			int MemberContentIndex, 
			int FlagIndex) : 
				base(Owner, AssociationEnd, MemberContentIndex, FlagIndex)
		{
		}

		/// <summary>
		/// Factory for TBoldDirectSingleLinkController instances, parented to the object-reference
		/// controller factory singleton.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class DirectSingleLinkControllerFactory : TBoldAbstractObjectReferenceController.ObjectReferenceControllerFactory
		{

			public DirectSingleLinkControllerFactory()
			{
				FInstanceTypeHandle = typeof(TBoldDirectSingleLinkController).TypeHandle;
				FClassParent = TBoldAbstractObjectReferenceController.ObjectReferenceControllerFactory.Instance;
			}

			public new virtual object CreateInstance(ClassCachePolicy Owner, UmlRt.IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
			{
				object Result;
				Result = new TBoldDirectSingleLinkController(Owner, AssociationEnd, MemberContentIndex, FlagIndex);
				return Result;
			}

			#region Statics

			/// <summary>
			/// Singleton whose static constructor also forces the controller's class constructor to
			/// run.
			/// </summary>
			public static new readonly DirectSingleLinkControllerFactory Instance;

			static DirectSingleLinkControllerFactory()
			{
				Instance = new DirectSingleLinkControllerFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldDirectSingleLinkController).TypeHandle);
			}

			#endregion
		}
	}
}
