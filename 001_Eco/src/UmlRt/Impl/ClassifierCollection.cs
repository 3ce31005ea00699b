namespace Eco.UmlRt.Impl
{
    /// <summary>Classifiers.</summary>
    public class ClassifierCollection : ElementList<IClassifier>, IClassifierCollection
    {
    }
}
