namespace Eco.UmlRt.Impl
{
    /// <summary>Methods of a class.</summary>
    public class MethodCollection : ElementList<IMethod>, IMethodCollection
    {
    }
}
