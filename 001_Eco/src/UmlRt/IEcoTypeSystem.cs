namespace Eco.UmlRt
{
    using System;

    /// <summary>The runtime model: classes, associations and types of one application.</summary>
    public interface IEcoTypeSystem : IModelElement
    {
        /// <summary>The classifier for a .NET type, or null.</summary>
        IClassifier GetClassifierByType(Type type);

        /// <summary>The classifier with the given name, or null.</summary>
        IClassifier GetClassifierByName(string name);

        /// <summary>The types every model has.</summary>
        IPredefinedTypes PredefinedTypes { get; }
    }
}
