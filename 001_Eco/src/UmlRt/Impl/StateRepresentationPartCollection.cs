namespace Eco.UmlRt.Impl
{
    /// <summary>Attribute values that represent a state.</summary>
    public class StateRepresentationPartCollection : ElementList<IStateRepresentationPart>, IStateRepresentationPartCollection
    {
    }
}
