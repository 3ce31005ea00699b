namespace Eco.Internal
{
    /// <summary>The direction of one sort key of orderBy/orderGeneric.</summary>
    public enum OclSortDirection
    {
        /// <summary>Smallest first.</summary>
        osdAscending,

        /// <summary>Largest first.</summary>
        osdDescending
    }
}
