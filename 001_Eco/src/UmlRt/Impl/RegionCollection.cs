namespace Eco.UmlRt.Impl
{
    /// <summary>Regions of a state machine or state.</summary>
    public class RegionCollection : ElementList<IRegion>, IRegionCollection
    {
    }
}
