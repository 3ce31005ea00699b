namespace Eco.UmlRt.Impl
{
    /// <summary>Attributes.</summary>
    public class AttributeCollection : ElementList<IAttribute>, IAttributeCollection
    {
    }
}
