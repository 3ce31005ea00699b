namespace Eco.UmlRt.Impl
{
    /// <summary>Constraints of a model element.</summary>
    public class ConstraintCollection : ElementList<IConstraint>, IConstraintCollection
    {
    }
}
