namespace Eco.Services
{
    using Eco.ObjectRepresentation;

    /// <summary>Runs action-language expressions (with side effects).</summary>
    public interface IActionLanguageService
    {
        /// <summary>Runs an expression without a root.</summary>
        void Execute(string expression);

        /// <summary>Runs an expression without a root, with variables.</summary>
        void Execute(string expression, IExternalVariableList vars);

        /// <summary>Runs an expression on a root.</summary>
        void Execute(IElement root, string expression);

        /// <summary>Runs an expression on a root, with variables.</summary>
        void Execute(IElement root, string expression, IExternalVariableList vars);

        /// <summary>Runs an expression and returns its value.</summary>
        IElement Evaluate(string expression);

        /// <summary>Runs an expression with variables and returns its value.</summary>
        IElement Evaluate(string expression, IExternalVariableList vars);

        /// <summary>Runs an expression on a root and returns its value.</summary>
        IElement Evaluate(IElement root, string expression);

        /// <summary>Runs an expression on a root with variables and returns its value.</summary>
        IElement Evaluate(IElement root, string expression, IExternalVariableList vars);
    }
}
