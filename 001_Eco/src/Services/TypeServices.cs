namespace Eco.Services
{
    /// <summary>Type-level service of the OCL evaluator.</summary>
    public interface IOclTypeService : ITypeService
    {
    }

    /// <summary>Type-level service of the database OCL evaluator.</summary>
    public interface IOclPsTypeService : ITypeService
    {
    }

    /// <summary>Type-level service of the action language.</summary>
    public interface IActionLanguageTypeService : ITypeService
    {
    }

    /// <summary>Gives the model of an object space.</summary>
    public interface ITypeSystemService
    {
        /// <summary>The model.</summary>
        Eco.UmlRt.IEcoTypeSystem TypeSystem { get; }
    }
}
