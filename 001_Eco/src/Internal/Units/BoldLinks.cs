/*
 * Holds two process-wide settings for multilink consistency checking. The static constructor sets
 * the flag to true and the limit to 5000 before InitializeLinks, which is empty, runs. Both fields
 * are public and mutable, so any code may change them after the type is initialized. A private
 * nested class declares one field per link-controller and cache-adapter type.
 */
namespace Eco.Internal.Units
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Eco.Internal.Units;

	public sealed class BoldLinks
	{
		/// <summary>
		/// Reads as true unless some code assigns it, because the static constructor runs before
		/// the first read.
		/// </summary>
		public static bool BoldPerformMultilinkConsistencyCheck;
		/// <summary>
		/// Starts at 5000. Nothing in this class reads it, so its meaning as a limit rests with its
		/// callers.
		/// </summary>
		public static int BoldPerformMultiLinkConsistenceCheckLimit;

		static BoldLinks()
		{
			BoldPerformMultilinkConsistencyCheck = true;
			BoldPerformMultiLinkConsistenceCheckLimit = 5000;
			BoldLinks.InitializeLinks();
		}

		public static void InitializeLinks()
		{
		}

		private class LinkControllerRefs
		{
			private int[] TIntArray;
			private IOtherEndController IOtherEndController;
			private IIndirectController IIndirectController;
			private TBoldAbstractLinkController TBoldAbstractLinkController;
			private TBoldAbstractObjectReferenceController TBoldAbstractObjectReferenceController;
			private TBoldAbstractObjectListController TBoldAbstractObjectListController;
			private TBoldMainMultiLinkController TBoldMainMultiLinkController;
			private CacheMultilinkAdapter CacheMultilinkAdapter;
			private CacheMultilinkCurrentValueAdapter CacheMultilinkCurrentValueAdapter;
			private CacheMultilinkFetchedValueAdapter CacheMultilinkFetchedValueAdapter;
			private CacheMultilinkEnumerator CacheMultilinkEnumerator;
		}
	}
}
