/*
 * Defines byte masks and flags for member and object state, plus an empty hook called from the
 * static constructor. A private nested class declares fields of the locator, cache-policy, cache
 * and dictionary types.
 */
namespace Eco.Internal.Units
{
    using Eco.Cache;
    using Eco.Internal.Units;
    using Borland.Delphi;

    public sealed class BoldSystem
    {

		/// <summary>
		/// A two-bit mask over bits 0–1. The bmf flags 4, 8 and 16 sit above it: state 2 plus
		/// touched gives 6, and 6 &amp; 3 recovers 2.
		/// </summary>
		public const byte bmmPersistenceState = 3;
        public const byte bmfTouched = 4;
        public const byte bmfMayBeOutOfOrder = 8;
        public const byte bmfHasOldValue = 16;
        /// <summary>
        /// bofTouched equals bmfMayBeOutOfOrder (both 8), so one byte holding both groups could not
        /// tell them apart.
        /// </summary>
        public const byte bofTouched = 8;
        public const byte bofHasModifedMember = 32;
        public const byte bofHasModifedMemberKnown = 64;

        static BoldSystem()
        {
            BoldSystem.InitializeSystem();
        }

        public static void InitializeSystem()
        {
        }

		private class LocatorCacheRefs
		{
			private Locator[] LocatorArray;
			private byte[] ByteArray;
			private object[] TObjectArray;
			private MemberCachePolicy MemberCachePolicy;
			private MemberCachePolicy[] MemberCachePolicyArray;
			private ClassCachePolicy ClassCachePolicy;
			private ClassCachePolicy[] ClassCachePolicyArray;
			private Locator[] TLocatorArray;
			private CacheImpl CacheImpl;
			private TBoldLocatorDictionary TBoldLocatorDictionary;
			private TBoldLocatorDictionaryComparer TBoldLocatorDictionaryComparer;
		}
    }
}
