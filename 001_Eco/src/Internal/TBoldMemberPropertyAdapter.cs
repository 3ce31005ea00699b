/*
 * Presents one structural feature of one object as an IElement and IProperty value. Every read,
 * write and subscription goes through the MemberFrontsidePolicy and passes along the locator
 * captured at construction. Reads first subscribe any active auto-subscriber, so that callers
 * evaluating values are notified of changes. Writes reject read-only members, then choose between
 * the policy's setter path and direct application. The Delphi-style class helpers forward to
 * TObjectHelper, and the nested metaclass supplies a default instance for the adapter type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Borland.Delphi;

using Eco.Cache;
using Eco.Internal.Units;
using Eco.ObjectRepresentation;
using Eco.Subscription;
using Eco.UmlRt;

namespace Eco.Internal
{

	[TUnitName("Eco.Internal.MemberPropertyAdapter")]
	public abstract partial class TBoldMemberPropertyAdapter: IProperty, IElement
	{
		/// <summary>
		/// Identifies the owning object for every policy call. The constructor casts it to
		/// DefaultFrontsideLocator, so any other Locator subtype throws InvalidCastException there.
		/// </summary>
		private DefaultFrontsideLocator fLocator;
		/// <summary>
		/// Supplies the feature's metadata and performs the actual retrieval, storage and
		/// subscription for this member.
		/// </summary>
		private MemberFrontsidePolicy fMemberPolicy;

		public abstract IElement CloneValue(bool readOnly);

		public abstract ContentType get_ContentType();

		public abstract IElementCollection GetAsCollection();

		public abstract bool IsEqual(IElement element);

		public abstract int GetIsEqualHashCode();

		public abstract void Assign(IElement element);

		/// <summary>The member's type.</summary>
		public virtual IClassifier get_UMLType()
		{
			return MemberPolicy.Feature.Type_;
		}

		/// <summary>The class an association end points to.</summary>
		public IClass get_UMLClass()
		{
			// The explicit casts here and in the two methods below throw InvalidCastException when
			// the feature is of the other kind, for example an attribute asked for its association
			// end class.
			return ((IAssociationEnd)MemberPolicy.Feature).Class_;
		}

		/// <summary>The list type of a multi-valued end.</summary>
		public ICollectionType get_UMLCollectionType()
		{
			return (ICollectionType)MemberPolicy.Feature.Type_;
		}

		/// <summary>The type of an attribute.</summary>
		public IDataType get_UMLDataType()
		{
			return (IDataType)MemberPolicy.Feature.Type_;
		}

		/// <summary>
		/// The explicit interface members forward to the public get_/set_ methods, so both access
		/// routes share the same subscription and read-only logic.
		/// </summary>
		object IElement.AsObject { get => get_AsObject(); set => set_AsObject(value); }

		ContentType IElement.ContentType => get_ContentType();

		bool IElement.ReadOnly => get_ReadOnly();

		bool IElement.Mutable => get_Mutable();

		public bool get_IsProperty()
		{
			bool result = true;
			return result;
		}

		public bool get_ReadOnly()
		{
			// Read-only status is judged per locator, so one policy can answer differently for
			// different objects.
			bool result = MemberPolicy.GetIsReadOnly(Locator);
			return result;
		}

		public object get_AsObject()
		{
			AutoSubscribe();
			object result = GetAsObject();
			return result;
		}

		public virtual T GetValue<T>()
		{
			T result = default(T);
			AutoSubscribe();
			// The cast unboxes, so for value types T must match the stored type exactly: a stored
			// int read as long throws InvalidCastException, and a null result with a non-nullable
			// value type throws NullReferenceException.
			result = (T)GetAsObject();
			return result;
		}

		public void SetValue<T>(T value)
		{
			// Goes through the same read-only check and setter selection as the AsObject property.
			set_AsObject(value);
		}

		public virtual IList<T> GetAsIList<T>()
		{
			IList<T> result = null;
			return result;
		}

		public virtual void set_AsObject(object value)
		{
			if (MemberPolicy.GetIsReadOnly(Locator))
			{
				// The message is built from a format string looked up by key and filled with the
				// operation name, the owning class's name and the feature's name.
				throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst),"Eco.Internal.BORepresentationConst:sMemberFailureMessage"), new object[] { "set_AsObject", ((IModelElement)((IFeature)MemberPolicy.Feature).Owner).Name, ((IModelElement)MemberPolicy.Feature).Name }));
			}
			// The setter path is taken only when the policy uses a setter and either the type
			// tolerates null or the value is non-null. For example, with UseSetter true,
			// TypeHandlesNull false and a null value, the value goes to ApplyMemberValue with
			// false.
			if (MemberPolicy.UseSetter && (MemberPolicy.TypeHandlesNull || value != null))
			{
				MemberPolicy.ApplyMemberValueViaSetter(Locator, value);
			}
			else
			{
				MemberPolicy.ApplyMemberValue(Locator, value, false);
			}
		}

		public bool get_Mutable()
		{
			bool result = true;
			return result;
		}

		IClassifier IElement.UmlType => get_UMLType();

		public void SubscribeToValue(ISubscriber subscriber)
		{
			MemberPolicy.SubscribeToValue(Locator, subscriber);
		}

		public IFeatured get_Owner()
		{
			IFeatured result = Locator;
			return result;
		}

		public IStructuralFeature get_StructuralFeature()
		{
			IStructuralFeature result = MemberPolicy.Feature;
			return result;
		}

		protected void AutoSubscribe()
		{
			// The active subscriber comes from the shared frontside policy. When no subscriber is
			// active, reads subscribe nothing.
			ISubscriber AutoSubscriber = FrontsidePolicy.AutoSubscriptionService.ActiveSubscriber;
			if (AutoSubscriber != null)
			{
				SubscribeToValue(AutoSubscriber);
			}
		}

		protected object GetAsObject()
		{
			object result;
			AutoSubscribe();
			// When the type handles null, the getter is read directly. Otherwise the raw value is
			// read first and the getter is consulted only if that value is non-null. For example,
			// with UseGetter true, TypeHandlesNull false and a stored null, the result is null and
			// the getter is never called.
			if (MemberPolicy.UseGetter && MemberPolicy.TypeHandlesNull)
			{
				result = MemberPolicy.RetrieveMemberValueViaGetter(Locator);
			}
			else
			{
				result = MemberPolicy.RetrieveMemberValue(Locator);
				if (MemberPolicy.UseGetter && result != null)
				{
					result = MemberPolicy.RetrieveMemberValueViaGetter(Locator);
				}
			}
			return result;
		}

		protected DefaultFrontsidePolicy FrontsidePolicy
		{
			get
			{
				// Walks two levels up: from the member policy to its owner, then to that owner's
				// owner.
				DefaultFrontsidePolicy result = MemberPolicy.Owner.Owner;
				return result;
			}
		}

		/// <summary>
		/// Expose the FMemberPolicy field
		/// </summary>
		protected MemberFrontsidePolicy MemberPolicy
		{
			get
			{
				MemberFrontsidePolicy result = fMemberPolicy;
				return result;
			}
		}

		/// <summary>
		/// Expose the FLocator field
		/// </summary>
		protected DefaultFrontsideLocator Locator
		{
			get
			{
				DefaultFrontsideLocator result = fLocator;
				return result;
			}
		}

		public TBoldMemberPropertyAdapter(Locator Locator, MemberFrontsidePolicy MemberPolicy)
		{
			// Neither argument is checked for null, so a null policy fails only on first use.
			fLocator = (DefaultFrontsideLocator)(Locator);
			fMemberPolicy = MemberPolicy;
		}

		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassHandle))]
		public ClassHandle ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}

		[TMethodAttribute(4U)]
		public static string ClassName(AdapterMetaclass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4U)]
		public static bool ClassNameIs(AdapterMetaclass Self, [In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4U)]
		[return: TAliasType(typeof(ClassHandle))]
		public static ClassHandle ClassParent(AdapterMetaclass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4U)]
		public static Type ClassInfo(AdapterMetaclass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4U)]
		public static bool InheritsFrom(AdapterMetaclass Self, ClassHandle AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4U)]
		public static System.Reflection.MemberInfo MethodAddress(AdapterMetaclass Self, [In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4U)]
		public static string MethodName(AdapterMetaclass Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		#region Initialization
		static TBoldMemberPropertyAdapter()
		{
			// Forces MemberPropertyAdapter's static constructor to run when this type is first
			// initialized.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemberPropertyAdapter).TypeHandle);
		}
		#endregion
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public partial class AdapterMetaclass: ClassHandle
		{
			public static AdapterMetaclass adi;
			public static AdapterMetaclass adp;
			public static AdapterMetaclass adq;
			public static AdapterMetaclass ads;

			public AdapterMetaclass()
			{
				// Every metaclass instance describes TBoldMemberPropertyAdapter through its type
				// handle.
				FInstanceTypeHandle = typeof(TBoldMemberPropertyAdapter).TypeHandle;
			}
			static AdapterMetaclass()
			{
				// After adi is created, the outer type's static constructor is run, so the outer
				// type's static setup is complete before the metaclass is used.
				adi = new AdapterMetaclass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldMemberPropertyAdapter).TypeHandle);
			}
			public virtual object CreateAdapter(Locator Locator, MemberFrontsidePolicy MemberPolicy)
			{
				// The base metaclass creates no adapter and returns null.
				object result = null;
				return result;
			}
		}

		IStructuralFeature IProperty.StructuralFeature => get_StructuralFeature();
	}
}
