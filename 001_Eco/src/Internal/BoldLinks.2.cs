using System;
using Eco.Internal.CoreGate;
using Eco.Internal;
using Eco.Cache;
using Eco.UmlRt;
using Borland.Delphi;

namespace Eco.Internal
{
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

	}

	[TUnitName("Eco.Internal.BoldLinks")]
	public abstract partial class TBoldMainMultiLinkController : TBoldAbstractObjectListController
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
				FClassParent = TBoldAbstractObjectListController.ObjectListControllerFactory.uc;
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

	}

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

	}

	[TUnitName("Eco.Internal.BoldLinks")]
	public sealed partial class CacheMultilinkCurrentValueAdapter : CacheMultilinkAdapter
	{
		/// <summary>
		/// Factory for the sealed CacheMultilinkCurrentValueAdapter. Unlike the abstract controller
		/// factories, it builds real instances.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class CurrentValueAdapterFactory : CacheMultilinkAdapter.CacheMultilinkAdapterFactory
		{
			public CurrentValueAdapterFactory() : base()
			{
				FInstanceTypeHandle = typeof(CacheMultilinkCurrentValueAdapter).TypeHandle;
				FClassParent = CacheMultilinkAdapter.CacheMultilinkAdapterFactory.ue;
			}

			static CurrentValueAdapterFactory()
			{
				Eco.Internal.CacheMultilinkCurrentValueAdapter.ud = new Eco.Internal.CacheMultilinkCurrentValueAdapter.CurrentValueAdapterFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CacheMultilinkCurrentValueAdapter).TypeHandle);
			}

			/// <summary>
			/// Returns a new adapter for the given owning object and list controller on every call.
			/// </summary>
			public virtual object CreateInstance(IDefaultCacheLocatorInternal OwningObject, TBoldAbstractObjectListController ListController)
			{
				object Result = default(object);
				Result = new CacheMultilinkCurrentValueAdapter(OwningObject, ListController);

				return Result;
			}
		}

	}
}
