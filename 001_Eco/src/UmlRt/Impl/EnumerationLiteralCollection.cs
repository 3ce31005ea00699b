namespace Eco.UmlRt.Impl
{
    /// <summary>Literals of an enumeration.</summary>
    public class EnumerationLiteralCollection : ElementList<IEnumerationLiteral>, IEnumerationLiteralCollection
    {
    }
}
