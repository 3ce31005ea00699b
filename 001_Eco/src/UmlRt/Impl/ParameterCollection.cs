namespace Eco.UmlRt.Impl
{
    /// <summary>Method parameters.</summary>
    public class ParameterCollection : ElementList<IParameter>, IParameterCollection
    {
    }
}
