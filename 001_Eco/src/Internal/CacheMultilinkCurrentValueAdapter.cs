/*
 * A read-only list view of one object's multi-valued end that keeps no list of its own: it asks
 * the end's list controller for the list again on every call. A nested class reference, kept in
 * the static field ud, builds instances through CreateInstance. The static constructor of that
 * reference fills ud and then makes sure the adapter's own type initializer has run.
 */
namespace Eco.Internal
{
    using System;
    using Borland.Delphi;
    using System.Collections;
    using Eco.Internal.CoreGate;

    /// <summary>A live view of an object's current list.</summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public sealed partial class CacheMultilinkCurrentValueAdapter : CacheMultilinkAdapter
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        [CLSCompliant(false)]
        public class CurrentValueAdapterFactory : CacheMultilinkAdapter.CacheMultilinkAdapterFactory
        {
            public CurrentValueAdapterFactory() : base()
            {
                // Points the handle at this adapter type and names the base adapter's shared
                // reference as parent.
                FInstanceTypeHandle = typeof(CacheMultilinkCurrentValueAdapter).TypeHandle;
                FClassParent = CacheMultilinkAdapter.CacheMultilinkAdapterFactory.ue;
            }

            static CurrentValueAdapterFactory()
            {
                // ud is set before the adapter's type initializer is forced to run.
                Eco.Internal.CacheMultilinkCurrentValueAdapter.ud = new Eco.Internal.CacheMultilinkCurrentValueAdapter.CurrentValueAdapterFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CacheMultilinkCurrentValueAdapter).TypeHandle);
            }

            /// <summary>
            /// Each call makes a new adapter, returned as object.
            /// </summary>
            public virtual object CreateInstance(IDefaultCacheLocatorInternal OwningObject, TBoldAbstractObjectListController ListController)
            {
                object Result = default(object);
                Result = new CacheMultilinkCurrentValueAdapter(OwningObject, ListController);

                return Result;
            }
        }


        /// <summary>The class reference of the view.</summary>
        public static CurrentValueAdapterFactory ud;

        /// <summary>Sets the object and the end's policy.</summary>
        public CacheMultilinkCurrentValueAdapter(IDefaultCacheLocatorInternal OwningObject, TBoldAbstractObjectListController ListController)
            : base(OwningObject, ListController)
        {
        }

        /// <summary>
        /// Every member calls this afresh, and an index out of range is left to ArrayList.
        /// </summary>
        private ArrayList GetList() => fListController.GetList(fOwningObject);

        /// <inheritdoc/>
        public override bool Contains(object value) => GetList().Contains(value);

        /// <inheritdoc/>
        public override int IndexOf(object value) => GetList().IndexOf(value);

        /// <inheritdoc/>
        public override object get_Item(int index) => GetList()[index];

        /// <inheritdoc/>
        public override int get_Count() => GetList().Count;
    }
}
