namespace Eco.Ocl.Support
{
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>The standard types, value helpers and services an operation works with.</summary>
    public interface IOclOperationSupport
    {
        /// <summary>Boolean.</summary>
        IOclType BooleanType { get; }

        /// <summary>The type of type values.</summary>
        IOclType TypeType { get; }

        /// <summary>A collection of anything.</summary>
        IOclType ListType { get; }

        /// <summary>String.</summary>
        IOclType StringType { get; }

        /// <summary>A collection of strings.</summary>
        IOclType StringListType { get; }

        /// <summary>A collection of constraints.</summary>
        IOclType ConstraintListType { get; }

        /// <summary>The lists of objects of a class.</summary>
        IExtentService ExtentService { get; }

        /// <summary>The OCL service that evaluates expressions.</summary>
        IOclService OclService { get; }

        /// <summary>Makes variables and constants.</summary>
        IVariableFactoryService VariableFactory { get; }

        /// <summary>The boolean a slot holds.</summary>
        bool GetAsBoolean(IOclValue value);

        /// <summary>The collection a slot holds, or null.</summary>
        IElementCollection GetAsList(IOclValue value);

        /// <summary>Moves an owned value into the destination, or clones a referenced one.</summary>
        void TransferOrClone(IOclValue source, IOclValue destination);

        /// <summary>Puts a new boolean in a slot.</summary>
        void MakeNewBoolean(IOclValue destination, bool value);

        /// <summary>A new variable of a type.</summary>
        IElement CreateNewVariable(IOclType oclType);

        /// <summary>A new constant of a type holding a value.</summary>
        IElement CreateNewConstant(IOclType oclType, object value);

        /// <summary>The OCL type of a model type.</summary>
        IOclType GetOclTypeFor(IClassifier classifier);

        /// <summary>The value of an element converted to a type.</summary>
        object ConvertElement(IOclType oclType, IElement element);
    }
}
