namespace Eco.UmlRt.Impl
{
    /// <summary>States, in depth-first order.</summary>
    public class StateCollection : ElementList<IState>, IStateCollection
    {
    }
}
