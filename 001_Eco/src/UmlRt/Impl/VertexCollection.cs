namespace Eco.UmlRt.Impl
{
    /// <summary>Vertices of a region.</summary>
    public class VertexCollection : ElementList<IVertex>, IVertexCollection
    {
    }
}
