namespace Eco.UmlRt.Impl
{
    /// <summary>The states directly in a region, unique by name.</summary>
    public class StateNamedCollection : ElementList<IState>, IStateNamedCollection, IStateCollection
    {
    }
}
