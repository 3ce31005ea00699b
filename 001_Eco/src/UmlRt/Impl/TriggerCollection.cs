namespace Eco.UmlRt.Impl
{
    /// <summary>Triggers.</summary>
    public class TriggerCollection : ElementList<ITrigger>, ITriggerCollection
    {
    }
}
