namespace Eco.Framework
{
    /// <summary>How much to fetch when objects are read.</summary>
    public enum FetchStrategy
    {
        /// <summary>Whole objects, now.</summary>
        fsEager = 0,
        /// <summary>On first use.</summary>
        fsLazy = 1,
        /// <summary>Ids only.</summary>
        IDOnly = 2,
        /// <summary>Members and type information.</summary>
        MemberAndTypeInfo = 3,
        /// <summary>Several objects in one round trip.</summary>
        MultiObject = 4,
        /// <summary>Raw rows, with multiplicity for joins.</summary>
        RawWithMultiplicityForJoin = 5,
    }
}
