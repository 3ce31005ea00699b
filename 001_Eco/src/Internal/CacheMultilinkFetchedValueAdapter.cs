/*
 * Exposes the owning object's multilink member content, as returned by GetOldMemberContent, by
 * fetching that list again through the list controller on every query.
 */
using System;
using System.Collections;
using Borland.Delphi;
using Eco;

namespace Eco.Internal {
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldLinks")]
    public sealed class CacheMultilinkFetchedValueAdapter : CacheMultilinkAdapter {
        static CacheMultilinkFetchedValueAdapter() {
            // Forces the BoldLinks unit's class constructor to run before this type is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Eco.Internal.Units.BoldLinks).TypeHandle);
        }

        public CacheMultilinkFetchedValueAdapter(Eco.Internal.CoreGate.IDefaultCacheLocatorInternal OwningObject, TBoldAbstractObjectListController ListController)
            : base(OwningObject, ListController) {
        }

        /// <summary>
        /// Looks up the content on each call rather than keeping a snapshot; the cast throws if the
        /// content is not an ArrayList.
        /// </summary>
        private System.Collections.ArrayList GetList() {
            ArrayList result;
            object tempVar;
            tempVar = fListController.GetOldMemberContent(fListController.OwningCache.GetObjectContents(fOwningObject));
            result = (ArrayList)tempVar;
            return result;
        }

        public override bool Contains(object value) {
            bool result;
            // A value that is not a cache locator throws InvalidCastException instead of giving
            // false.
            result = GetList().Contains((Eco.Internal.CoreGate.IDefaultCacheLocatorInternal)value);
            return result;
        }

        public override int IndexOf(object value) {
            int result;
            result = GetList().IndexOf((Eco.Internal.CoreGate.IDefaultCacheLocatorInternal)value);
            return result;
        }

        public override object get_Item(int index) {
            object result;
            // An index outside 0..Count-1 makes the ArrayList throw ArgumentOutOfRangeException.
            result = GetList()[index];
            return result;
        }

        public override int get_Count() {
            int result;
            result = GetList().Count;
            return result;
        }
    }
}
