namespace Eco.Services
{
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>Creates free-standing elements (variables and constants).</summary>
    public interface IVariableFactoryService
    {
        /// <summary>An element holding null.</summary>
        IElement NullReference { get; }

        /// <summary>A variable list with no variables.</summary>
        IExternalVariableList EmptyVariableList { get; }

        /// <summary>A new variable of a type.</summary>
        IElement CreateVariable(IClassifier type);

        /// <summary>A new read-only element of a type holding a value.</summary>
        IElement CreateConstant(IClassifier type, object value);

        /// <summary>A new read-only element holding a value; the type follows from the value.</summary>
        IElement CreateConstant(object value);

        /// <summary>A new list of objects of any class.</summary>
        IObjectList CreateUntypedObjectList(bool removeDeletedObjects);

        /// <summary>A new, empty, modifiable variable list.</summary>
        IModifiableVariableList CreateVariableList();

        /// <summary>The result of checking a constraint on an object.</summary>
        IElement CreateConstraintCheck(object result, IConstraint constraint, IObjectInstance subject);
    }
}
