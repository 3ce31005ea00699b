/*
 * Exposes three byte codes for region events and an empty initialization hook called from the
 * static constructor. A private nested class declares fields of the region, lookup, expander and
 * adapter types, and it contains no logic.
 */
namespace Eco.Internal.Units
{
    using Eco.Cache;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Eco.Internal.Units;
    using Eco.UmlRt;

	public sealed class BoldLockRegions
    {
        /// <summary>
        /// breNone is 0, and the other two codes are distinct single bits. If they are treated as
        /// flags, both set together give 3, and a test with &amp; 1 or &amp; 2 separates them.
        /// </summary>
        public const byte breNone = 0;
        public const byte breParentsChanged = 1;
        public const byte breSubregionsChanged = 2;

        static BoldLockRegions()
        {
            BoldLockRegions.InitializeLockRegions();
        }

        public static void InitializeLockRegions()
        {
        }

		private class LockRegionRefs
		{
			private TBoldRegionEvent TBoldRegionEvent;
			private TBoldLockManagerProgressEvent TBoldLockManagerProgressEvent;
			private Locator[] LocatorArray;
			private IdChangedEventargs IdChangedEventargs;
			private TBoldIdChangedAdapter TBoldIdChangedAdapter;
			private TBoldRegionChangedAdapter TBoldRegionChangedAdapter;
			private IStructuralFeature[] TStructuralFeatureArray;
			private TRegionElement TRegionElement;
			private TRegionElement[] TRegionElementArray;
			private TBoldRegion TBoldRegion;
			private TBoldRegionFactory TBoldRegionFactory;
			private TBoldRegion[] TBoldRegionArray;
			private TBoldRegionLookup TBoldRegionLookup;
			private TBoldOrderedRegionLookup TBoldOrderedRegionLookup;
			private TBoldRegionList TBoldRegionList;
			private TBoldRegionExpander TBoldRegionExpander;
		}
    }
}
