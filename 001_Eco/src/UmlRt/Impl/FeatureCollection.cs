namespace Eco.UmlRt.Impl
{
    /// <summary>Features of a classifier.</summary>
    public class FeatureCollection : ElementList<IFeature>, IFeatureCollection
    {
    }
}
