/*
 * Keeps one object's value for a single model attribute in the object-contents array and checks
 * the runtime type of each incoming value. SetCurrentValue, GetCurrentValue and SetFetchedValue
 * clone array values so that callers do not share the cached array. Writes go through PreChange,
 * store, ValueChanged. The fetched value lives in a separate old-content slot handled by
 * SetFetchedValue, SaveOldValue and ClearOldValue. DoSerialize writes a flags byte, then the
 * current value, then the fetched value when one exists, and DoDeserialize reads them back in that
 * order.
 */
namespace Eco.Internal
{
	using System;
	using System.IO;

	using Borland.Delphi;

	using Eco.Internal.CoreGate;
	#region Type Aliases
	#endregion

	#region AttributeMemberPolicy

    internal sealed class AttributeMemberPolicy : MemberCachePolicy
	{
		/// <summary>
		/// The model attribute whose declared type drives validation, array cloning and the type
		/// used when reading serialized values; set once by the constructor.
		/// </summary>
		private UmlRt.IAttribute fAttribute;

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class AttributeMemberPolicyFactory : MemberCachePolicy.MemberCachePolicyFactory
		{

            public AttributeMemberPolicyFactory()
			{
				// Records which policy type this factory produces and links it to the base policy
				// factory's singleton as its parent.
				FInstanceTypeHandle = typeof(AttributeMemberPolicy).TypeHandle;
				FClassParent = MemberCachePolicy.MemberCachePolicyFactory.Instance;
			}

            public virtual object CreateInstance(ClassCachePolicy Owner, UmlRt.IAttribute Attribute, int MemberContentIndex, int FlagIndex)
			{
				object Result;
				Result = new AttributeMemberPolicy(Owner, Attribute, MemberContentIndex, FlagIndex);
				return Result;
			}
			
			#region Statics
			
			/// <summary>
			/// Singleton built by the static constructor below.
			/// </summary>
			public static new readonly AttributeMemberPolicyFactory Instance;
			
			static AttributeMemberPolicyFactory()
			{
				Instance = new AttributeMemberPolicyFactory();
                // Forces the policy's own class constructor to run as soon as the factory
                // singleton exists.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AttributeMemberPolicy).TypeHandle);
			}
			
			#endregion
		}

		/// <summary>
		/// The type check runs before PreChange, so a rejected value raises ArgumentException
		/// without a change having been started; ValueChanged follows the store.
		/// </summary>
		public override void SetCurrentValue(IDefaultCacheLocatorInternal OwningObject, object value)
		{
			ValidateDatatype(value);
			PreChange(OwningObject);
			// Arrays are stored as a shallow clone, so later edits to the caller's array leave the
			// cached value unchanged.
			if ((value != null) && fAttribute.Type_.ObjectType.IsArray) 
			{
				SetContents(OwningObject, ((System.Array)(value)).Clone());
			}
			else
			{
				SetContents(OwningObject, value);
			}
			ValueChanged(OwningObject);
		}

		public override object GetCurrentValue(IDefaultCacheLocatorInternal OwningObject)
		{
			object Result;
			Result = GetContents(OwningObject);
			// Hands out a clone of an array value, so changing the returned array does not alter
			// the cached one.
			if ((Result != null) && fAttribute.Type_.ObjectType.IsArray)
			{
				Result = ((System.Array)(Result)).Clone();
			}
			return Result;
		}

		/// <summary>
		/// When the member's persistence state is Unavailable, the value is always stored and
		/// ValueChanged raised. Otherwise this happens only when object.Equals finds the value
		/// differs from the current contents. This path raises no PreChange and does not clone
		/// arrays.
		/// </summary>
		public override void SetCurrentAndFetchedValue(object Value, IDefaultCacheLocatorInternal OwningObject)
		{
			if (OwningCache.GetMemberPersistenceState(OwningObject, fAttribute) == Cache.PersistenceState.Unavailable)
			{
				ValidateDatatype(Value);
				SetContents(OwningObject, Value);
				ValueChanged(OwningObject);
			}
			else if (!object.Equals(Value, GetContents(OwningObject)))
			{
				ValidateDatatype(Value);
				SetContents(OwningObject, Value);
				ValueChanged(OwningObject);
			}
		}


		/// <summary>
		/// Writes the fetched value into the old-content slot after the same type check and array
		/// cloning as the current value; the current value is left as it is.
		/// </summary>
		public override void SetFetchedValue(IDefaultCacheLocatorInternal OwningObject, object Value)
		{
			ValidateDatatype(Value);
			if ((Value != null) && fAttribute.Type_.ObjectType.IsArray)
			{
				Value = ((System.Array)(Value)).Clone();
			}
			SetOldMemberContent(OwningCache.GetObjectContents(OwningObject), Value);
		}

		public override object GetFetchedValue(IDefaultCacheLocatorInternal OwningObject)
		{
			object Result;
			Result = GetOldMemberContent(OwningCache.GetObjectContents(OwningObject));
			return Result;
		}

		public override void SaveOldValue(object[] ObjectContents)
		{
			CopyOldMemberContent(ObjectContents);
		}

		public override void ClearOldValue(object[] ObjectContents)
		{
			RemoveOldMemberContent(ObjectContents);
		}

		public override UmlRt.IStructuralFeature StructuralFeature
		{
			get
			{
				UmlRt.IStructuralFeature Result;
				Result = this.fAttribute;
				return Result;
			}
		}


		#region Support methods

		/// <summary>
		/// Null is always accepted. Otherwise the value's runtime type must equal the required type
		/// exactly, so a subclass instance is rejected. When the attribute type is nullable and the
		/// value's type is not, the type from GetNullableParameterType is compared instead.
		/// </summary>
		private void ValidateDatatype(object Value)
		{
			System.Type BORequired;
			if (Value != null)
			{
				BORequired = fAttribute.Type_.ObjectType;
				if (UmlRt.Impl.UmlRtSupport.IsNullable(BORequired) && !UmlRt.Impl.UmlRtSupport.IsNullable(Value.GetType()))
					BORequired = UmlRt.Impl.UmlRtSupport.GetNullableParameterType(BORequired);
				// The message names the owning class, the attribute, the given type and the
				// attribute's declared type.
				if (!Object.Equals(Value.GetType(), BORequired))
					throw new ArgumentException(string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						Borland.Delphi.Units.System.Format(typeof(Eco.Internal.Units.BORepresentationConst), "Eco.Internal.BORepresentationConst:sIncompatibleAssignment"),
						((UmlRt.IFeature)(fAttribute)).Owner.Name,
						((UmlRt.IModelElement)(fAttribute)).Name,
						Value.GetType().ToString(),
						fAttribute.Type_.ObjectType.ToString()));
			}
		}
		#endregion

		static AttributeMemberPolicy()
		{
			// Makes sure the BoldSystem unit's class constructor has run before this class is
			// used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldSystem).TypeHandle);
		}

		public AttributeMemberPolicy(
			ClassCachePolicy Owner, 
			UmlRt.IAttribute Attribute, 
		    int MemberContentIndex, 
			int FlagIndex) : 
				base(Owner, MemberContentIndex, FlagIndex)
		{
			fAttribute = Attribute;
		}

		/// <summary>
		/// Drops only the current value by nulling its slot at MemberContentIndex; the old-content
		/// slot is untouched.
		/// </summary>
		public override void FreeMemberContent(object[] ObjectContents)
		{
			ObjectContents[MemberContentIndex] = null;
		}

		#region persistence

		public override void DoSerialize(IDefaultCacheLocatorInternal Loc, Stream target, Eco.Framework.EcoSpaceSerializationConfig config)
		{
			object[] ObjectContents;
			BinaryWriter writer;
            Cache.PersistenceState percieved;
			byte flags;
			ObjectContents = OwningCache.GetObjectContents(Loc);
			writer = new BinaryWriter(target);
			flags = GetFlags(ObjectContents);
			// In full cache mode, a delayed-fetch attribute of a persistent cache that was never
			// fetched (Absent) is written as Unavailable, so no value follows its flags byte.
			if (config.CacheMode == Eco.Framework.EcoSpaceSerializationConfig.CacheSerializationMode.Full && this.OwningCache.Persistent && GetPersistenceState(ObjectContents) == Cache.PersistenceState.Absent && fAttribute.IsDelayedFetch)
				flags = UpdatePersistenceStateFlags(flags, Cache.PersistenceState.Unavailable);

			writer.Write(flags);
			// The low two bits of the flags byte carry the persistence state, the same state
			// DoDeserialize checks after reading the byte back.
			percieved = (Cache.PersistenceState)(flags & 0x3);
			if (percieved != Cache.PersistenceState.Unavailable)
			{
				// The current value comes first, then the fetched value only when the object has
				// one; DoDeserialize relies on this order.
				Eco.Support.SerializationSupport.Write(target, GetContents(ObjectContents), fAttribute.AllowNull);
				if (GetHasOldValue(ObjectContents))
				{
					Eco.Support.SerializationSupport.Write(target, GetOldMemberContent(ObjectContents), fAttribute.AllowNull);
				}
			}
		}

		public override void DoDeserialize(IDefaultCacheLocatorInternal Loc, Stream source)
		{
			BinaryReader reader;
			reader = new BinaryReader(source);
			// Flags are restored first because the persistence-state and has-old-value checks
			// below read them from the contents.
			SetFlags(OwningCache.GetObjectContents(Loc), reader.ReadByte());
            object[] Rec = OwningCache.GetObjectContents(Loc);
			if (GetPersistenceState(OwningCache.GetObjectContents(Loc)) != Cache.PersistenceState.Unavailable)
			{
				// Reads with the attribute's declared type and AllowNull setting, matching how
				// DoSerialize wrote the value.
				SetContents(Rec, Eco.Support.SerializationSupport.Read(source, fAttribute.Type_.ObjectType, fAttribute.AllowNull));
				if (GetHasOldValue(Rec))
				{
					SetOldMemberContent(Rec, Eco.Support.SerializationSupport.Read(source, fAttribute.Type_.ObjectType, fAttribute.AllowNull));
				}
			}
		}

		#endregion
	}

	#endregion
}
