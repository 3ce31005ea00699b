namespace Eco.UmlRt
{
    /// <summary>A class of the model: its instances are objects.</summary>
    public interface IClass : IClassifier
    {
        /// <summary>Position of the class in the model's sorted class list.</summary>
        int InternalIndex { get; }

        /// <summary>The superclass, or null.</summary>
        IClass SuperClass { get; }

        /// <summary>Attributes and association ends, inherited ones first.</summary>
        IStructuralFeatureCollection AllStructuralFeatures { get; }

        /// <summary>Methods of the class and its superclasses.</summary>
        IMethodCollection AllMethods { get; }

        /// <summary>The OCL expression giving an object's text (tagged value Eco.DefaultStringRepresentation, else the superclass's).</summary>
        string DefaultStringRepresentation { get; }

        /// <summary>The class's state machine, or null.</summary>
        IEcoStateMachine StateMachine { get; }

        /// <summary>Index in AllStructuralFeatures of the feature with the given loopback index.</summary>
        int GetStructuralFeatureIndexByLoopbackIndex(int loopbackIndex);
    }
}
