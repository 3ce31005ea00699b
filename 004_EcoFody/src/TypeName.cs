/*
 * Namespace, simple name and full name of a type, usually parsed from a dotted string:
 * 'System.Nullable`1' gives namespace 'System' and name 'Nullable`1'.
 */
using Mono.Cecil;

namespace Eco.Fody
{
    public class TypeName
    {
        public readonly string Namespace;

        public readonly string Name;

        public string FullName { get; }

        public TypeName(string ns, string name, string fullName)
        {
            this.Namespace = ns;
            this.Name = name;
            this.FullName = fullName;
        }

        public static TypeName Parse(string fullTypeName)
        {
            var lastIndex = fullTypeName.LastIndexOf('.');
            // Splits at the last dot, so a multi-part namespace stays whole in Namespace.
            return new TypeName(fullTypeName[..lastIndex], fullTypeName[(lastIndex + 1)..], fullTypeName);
        }

        /// <summary>
        /// Compares only name and namespace, not the assembly.
        /// </summary>
        public bool Matches(TypeReference typeReference)
        {
            return this.Name == typeReference.Name && this.Namespace == typeReference.Namespace;
        }

        public static implicit operator TypeName(string value)
        {
            return TypeName.Parse(value);
        }
    }
}
