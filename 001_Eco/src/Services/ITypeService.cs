namespace Eco.Services
{
    using Eco.Ocl.Support;
    using Eco.UmlRt;

    /// <summary>Type-checks expressions and holds the installed operations.</summary>
    public interface ITypeService
    {
        /// <summary>The result type of an expression.</summary>
        IClassifier ExpressionType(string expression, IClassifier context, bool reRaise);

        /// <summary>The result type of an expression with external variables.</summary>
        IClassifier ExpressionType(string expression, IClassifier context, bool reRaise, IExternalVariableList variableList);

        /// <summary>The model member an expression ends in, or null.</summary>
        IStructuralFeature ExpressionModelInfo(string expression, IClassifier context, bool reRaise);

        /// <summary>The model member an expression ends in, or null.</summary>
        IStructuralFeature ExpressionModelInfo(string expression, IClassifier context, bool reRaise, IExternalVariableList variableList);

        /// <summary>Whether the expression's result cannot be written.</summary>
        bool ExpressionIsReadOnly(string expression, IClassifier context, bool reRaise);

        /// <summary>Whether the expression's result cannot be written.</summary>
        bool ExpressionIsReadOnly(string expression, IClassifier context, bool reRaise, IExternalVariableList variableList);

        /// <summary>Installs an operation.</summary>
        void InstallOperation(IOclOperation operation);
    }
}
