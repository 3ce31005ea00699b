/*
 * Wraps a TypeReference already in hand as an ITypeReferenceResolver, so it can be passed where a
 * resolver is expected. FullName and ResolveReference both come straight from that reference, and
 * the module argument is ignored.
 */
using Mono.Cecil;

namespace Eco.Fody
{
    public class SimpleTypeReferenceResolver : ITypeReferenceResolver
    {
        private readonly TypeReference typeReference;

        public SimpleTypeReferenceResolver(TypeReference typeReference)
        {
            this.typeReference = typeReference;
        }

        public string FullName => typeReference.FullName;

        public TypeReference ResolveReference(ModuleDefinition module)
        {
            return typeReference;
        }
    }

    public static class SimpleTypeReferenceResolverExtensions
    {
        public static SimpleTypeReferenceResolver AsResolver(this TypeReference typeReference)
        {
            return new SimpleTypeReferenceResolver(typeReference);
        }
    }
}
