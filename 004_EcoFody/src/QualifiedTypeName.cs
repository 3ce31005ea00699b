/*
 * Type name that also carries an assembly name, parsed from strings like 'System.Int32, mscorlib'.
 * It can produce a TypeReference to that type inside a given module, adding an assembly reference
 * when the module lacks one.
 */
using System;
using System.Reflection;
using Eco.Fody.Extensions;
using Mono.Cecil;

namespace Eco.Fody
{
    public class QualifiedTypeName : TypeName, ITypeReferenceResolver
    {
        public readonly AssemblyName Assembly;

        public QualifiedTypeName(AssemblyName assembly, string ns, string name, string fullName)
            : base(ns, name, fullName)
        {
            Assembly = assembly;
        }

        public TypeReference ResolveReference(ModuleDefinition module)
        {
            var scopeReference = module.GetAssemblyReference(Assembly.Name);
            if (scopeReference is null)
            {
                // The new reference copies the name and version from the parsed AssemblyName.
                var newAssemblyReference = new AssemblyNameReference(Assembly.Name, Assembly.Version);
                module.AssemblyReferences.Add(newAssemblyReference);
                scopeReference = newAssemblyReference;
            }

            return module.ImportReference(new TypeReference(Namespace, this.Name, null, scopeReference));
        }

        public static QualifiedTypeName Parse(string qualifiedName)
        {
            // WARN: Does not support generic types
            var assemblyNameIdx = qualifiedName.IndexOf(',');
            var typeName = qualifiedName[..assemblyNameIdx];
            // Everything after the first comma is the assembly name: for 'System.Int32, mscorlib',
            // typeName is 'System.Int32' and the assembly is 'mscorlib'.
            var assemblyName = new AssemblyName(qualifiedName[(assemblyNameIdx + 1)..].TrimStart());
            // Splits at the last dot, giving namespace 'System' and name 'Int32'.
            var namespaceNameIdx = typeName.LastIndexOf('.');
            return new QualifiedTypeName(assemblyName, typeName[..namespaceNameIdx], typeName[(namespaceNameIdx + 1)..], typeName);
        }

        public static implicit operator QualifiedTypeName(string value)
        {
            return Parse(value);
        }
    }
}
