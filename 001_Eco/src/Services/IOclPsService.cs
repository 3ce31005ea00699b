namespace Eco.Services
{
    using Eco.ObjectRepresentation;
    using Eco.Persistence;

    /// <summary>Evaluates OCL expressions in the database.</summary>
    public interface IOclPsService
    {
        /// <summary>Builds a retrieve condition from an expression.</summary>
        AbstractCondition CreateRetrieveCondition(IElement root, IExternalVariableList vars, string expression);

        /// <summary>Runs an expression in the database.</summary>
        IObjectList Execute(string expression);

        /// <summary>Runs an expression in the database, one page of the answers.</summary>
        IObjectList Execute(string expression, int maxAnswers, int offset);

        /// <summary>Runs an expression on a root in the database.</summary>
        IObjectList Execute(IElement root, string expression);

        /// <summary>Runs an expression on a root with variables in the database, one page of the answers.</summary>
        IObjectList Execute(IElement root, IExternalVariableList variableList, string expression, int maxAnswers, int offset);
    }
}
