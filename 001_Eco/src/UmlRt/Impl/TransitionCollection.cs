namespace Eco.UmlRt.Impl
{
    /// <summary>Transitions of a region or vertex.</summary>
    public class TransitionCollection : ElementList<ITransition>, ITransitionCollection
    {
    }
}
