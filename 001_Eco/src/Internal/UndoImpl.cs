/*
 * Combines an undo handler and an undo-aware cache wrapper into one space part. The constructor
 * creates the handler and builds the wrapper around it. Setting Cache updates the handler's cache
 * and the wrapper's NextCache together. Activation and deserialization both require
 * ObjectRepresentationProvider and Cache to be set first, and the handler is handled before the
 * wrapper.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Eco.Cache;
using Eco.Framework;
using Eco.Internal.CoreGate;
using Eco.Services;
using Eco.UmlRt;

namespace Eco.Internal
{
	[global::Borland.Delphi.TUnitName("Eco.Internal.BoldUndoHandler")]
	public sealed class UndoImpl : EcoSpacePartWithTypeSystem, IDefaultUndoImpl
	{
		/// <summary>
		/// Returned by get_UndoableCache; wraps fUndoService and passes calls on to NextCache.
		/// </summary>
		private UndoCacheWrapper fUndoableCache;

		public IUndoService get_UndoService()
		{
			IUndoService Result = fUndoService;
			return Result;
		}

		public ICache get_UndoableCache()
		{
			ICache Result = fUndoableCache;
			return Result;
		}

		private TBoldUndoHandler fUndoService;

		public IObjectRepresentationProvider get_ObjectRepresentationProvider()
		{
			IObjectRepresentationProvider Result = fUndoService.ObjectRepresentationProvider;
			return Result;
		}

		public void set_ObjectRepresentationProvider(IObjectRepresentationProvider value)
		{
			fUndoService.ObjectRepresentationProvider = value;
		}

		public ICache get_Cache()
		{
			ICache Result = fUndoService.Cache;
			return Result;
		}

		/// <summary>
		/// Updates both objects so the wrapper's NextCache is always the cache the handler uses.
		/// </summary>
		public void set_Cache(ICache value)
		{
			fUndoService.Cache = value;
			fUndoableCache.NextCache = value;
		}

		#region Constructor
		public UndoImpl(IEcoTypeSystem TypeSystem)
			: base(TypeSystem)
		{
			fUndoService = new TBoldUndoHandler(TypeSystem);
			fUndoableCache = new UndoCacheWrapper(fUndoService);
		}

		#endregion
		#region Overridden Methods
		static UndoImpl()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.BoldUndoHandler).TypeHandle);
		}

		public void ObjectsUpdated(Object sender, LocatorCollectionEventArgs args)
		{
			fUndoService.ObjectsUpdated(sender, args);
		}

		/// <summary>
		/// Fails early if either property is unset, then activates the handler before the wrapper.
		/// </summary>
		protected override void DoActivate()
		{
			// Activate internals
			EnsurePropertySet(get_ObjectRepresentationProvider(), "ObjectRepresentationProvider");
			EnsurePropertySet(get_Cache(), "Cache");
			fUndoService.Activate();
			fUndoableCache.Activate();
		}

		protected override void DoDeactivate()
		{
			// Deactivate internals
			fUndoService.Deactivate();
			fUndoableCache.Deactivate();
		}

		/// <summary>
		/// Only the handler's state is written; the wrapper is not serialized.
		/// </summary>
		protected override void DoSerialize(Stream target, EcoSpaceSerializationConfig config)
		{
			// Serialize this class
			fUndoService.Serialize(target, config);
		}

		/// <summary>
		/// After the handler reads its state, the wrapper is activated so it is usable again.
		/// </summary>
		protected override void DoDeserialize(Stream source)
		{
			// Deserialize all own objects
			EnsurePropertySet(get_ObjectRepresentationProvider(), "ObjectRepresentationProvider");
			EnsurePropertySet(get_Cache(), "Cache");
			fUndoService.Deserialize(source);
			fUndoableCache.Activate();
		}

		#endregion

		public void Activate()
		{
			base.Activate();
		}

		public void Deactivate()
		{
			base.Deactivate();
		}

		public void Serialize(Stream target, EcoSpaceSerializationConfig config)
		{
			base.Serialize(target, config);
		}

		public void Deserialize(Stream source)
		{
			base.Deserialize(source);
		}
	}
}
