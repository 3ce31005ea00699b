using Mono.Cecil;

namespace Eco.Fody
{
    /// <summary>
    /// Something that names a type by its full name and can give a reference to it that is valid
    /// in a given module.
    /// </summary>
    public interface ITypeReferenceResolver
    {
        /// <summary>
        /// The full name the type is keyed by, e.g. "Eco.Shared.Serialization.BSONValue".
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Gives a reference to the type that the module can use, adding what the module lacks.
        /// </summary>
        TypeReference ResolveReference(ModuleDefinition module);
    }
}
