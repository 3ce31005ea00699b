namespace Eco.UmlRt
{
    using System.Reflection;

    /// <summary>A feature of a classifier.</summary>
    public interface IFeature : IModelElement
    {
        /// <summary>The classifier declaring the feature.</summary>
        IClassifier Owner { get; }

        /// <summary>The kind of feature.</summary>
        FeatureType FeatureType { get; }
    }

    /// <summary>An attribute or an association end: a feature that holds a value.</summary>
    public interface IStructuralFeature : IFeature
    {
        /// <summary>The type of the value.</summary>
        IClassifier Type_ { get; }

        /// <summary>Index in the owner's AllStructuralFeatures.</summary>
        int IndexInAllStructuralFeatures { get; }

        /// <summary>Index of the feature among the members the object's code reaches through its loopback.</summary>
        int LoopbackIndex { get; }

        /// <summary>Multiplicity of the value.</summary>
        IMultiplicity Multiplicity { get; }

        /// <summary>Whether the value is fetched only on first use.</summary>
        bool IsDelayedFetch { get; }

        /// <summary>Whether the value is stored.</summary>
        bool Persistent { get; }

        /// <summary>Whether the value is kept in the object's own row.</summary>
        bool IsStoredInObject { get; }

        /// <summary>When the value is saved.</summary>
        SaveAction SaveAction { get; }

        /// <summary>Whether the model class has hand-written code for the feature.</summary>
        bool HasUserCode { get; }

        /// <summary>Whether the value is computed.</summary>
        bool IsDerived { get; }

        /// <summary>Whether a computed value can be written back.</summary>
        bool IsReverseDerived { get; }
    }

    /// <summary>An attribute.</summary>
    public interface IAttribute : IStructuralFeature
    {
        /// <summary>Whether the value may be null.</summary>
        bool AllowNull { get; }

        /// <summary>Maximum length of a string value (0 or less: unlimited).</summary>
        int Length { get; }

        /// <summary>Whether the attribute holds a state of the class's state machine.</summary>
        bool IsStateAttribute { get; }
    }

    /// <summary>An end of an association.</summary>
    public interface IAssociationEnd : IStructuralFeature
    {
        /// <summary>The other end.</summary>
        IAssociationEnd OppositeEnd { get; }

        /// <summary>The end that carries the link's storage.</summary>
        IAssociationEnd MainAssociationEnd { get; }

        /// <summary>How the end is realised.</summary>
        AssociationEndKind AssociationEndKind { get; }

        /// <summary>What happens to linked objects on delete.</summary>
        DeleteAction DeleteAction { get; }

        /// <summary>The class the end points to.</summary>
        IClass Class_ { get; }

        /// <summary>Ordering of a multi-valued end.</summary>
        OrderingKind Ordering { get; }

        /// <summary>When the linked objects are fetched.</summary>
        LinkFetchStrategy LinkFetchStrategy { get; }

        /// <summary>On a link class: the end pointing away from it to this end's class.</summary>
        IAssociationEnd AssociationClassEndPointingAway { get; }

        /// <summary>On a link class: the end pointing back to it.</summary>
        IAssociationEnd AssociationClassEndPointingHere { get; }

        /// <summary>The inner end pointing to the link objects.</summary>
        IAssociationEnd EndPointingToAssociationClass { get; }
    }

    /// <summary>Multiplicity of a structural feature.</summary>
    public interface IMultiplicity
    {
        /// <summary>Lower bound.</summary>
        int Lower { get; }

        /// <summary>Upper bound (int.MaxValue for many).</summary>
        int Upper { get; }

        /// <summary>Whether at most one value is held.</summary>
        bool IsSingle { get; }
    }

    /// <summary>A method of a class.</summary>
    public interface IMethod : IFeature
    {
        /// <summary>Whether calling the method fires a state machine trigger.</summary>
        bool IsTrigger { get; }

        /// <summary>Whether the method has no side effects.</summary>
        bool IsQuery { get; }

        /// <summary>The method body in the action language, or null.</summary>
        IExpression Implementation { get; }

        /// <summary>The parameters.</summary>
        IParameterCollection Parameters { get; }

        /// <summary>The .NET method, or null.</summary>
        MethodInfo MethodInfo { get; }

        /// <summary>The return type, or null.</summary>
        IClassifier ReturnType { get; }
    }

    /// <summary>A method parameter.</summary>
    public interface IParameter : IModelElement
    {
        /// <summary>The parameter type.</summary>
        IClassifier Type { get; }

        /// <summary>The direction.</summary>
        ParameterDirectionKind Kind { get; }
    }

    /// <summary>An expression in the model (OCL or action language).</summary>
    public interface IExpression
    {
        /// <summary>The expression text.</summary>
        string Body { get; }
    }

    /// <summary>An action (a side-effecting expression).</summary>
    public interface IActivity : IExpression
    {
    }

    /// <summary>A package of the model.</summary>
    public interface IPackage : IModelElement
    {
    }
}
