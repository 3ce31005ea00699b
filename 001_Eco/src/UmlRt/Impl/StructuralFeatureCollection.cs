namespace Eco.UmlRt.Impl
{
    /// <summary>Structural features of a class.</summary>
    public class StructuralFeatureCollection : ElementList<IStructuralFeature>, IStructuralFeatureCollection
    {
    }
}
