/*
 * Lookup from type full name to TypeInfo for the types a module references, used to find existing
 * type and method references before creating new ones. CollectReferences seeds it from the
 * module's member and type references, leaving out generic instances and arrays. The GetOrAdd
 * methods resolve or build whatever is missing, import it into the module and record it, so
 * repeated requests return the same reference. Nullable<T> instances and the IsVolatile modifier
 * type are built by hand in the core library's scope.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

namespace Eco.Fody
{
    public class TypeInfos
    {
        private static readonly TypeName NullableGenericTypeName = "System.Nullable`1";
        private static readonly TypeName IsVolatileTypeName = "System.Runtime.CompilerServices.IsVolatile";
        private readonly ModuleDefinition moduleDefinition;
        /// <summary>
        /// Keyed by TypeReference.FullName, e.g. 'System.Int32' or
        /// 'System.Nullable`1&lt;System.Int32&gt;'.
        /// </summary>
        private readonly Dictionary<string, TypeInfo> lookup;
        public global::Fody.TypeSystem TypeSystem { get; }

        private TypeInfos(ModuleDefinition moduleDefinition, global::Fody.TypeSystem typeSystem, Dictionary<string, TypeInfo> lookup)
        {
            this.moduleDefinition = moduleDefinition;
            this.TypeSystem = typeSystem;
            this.lookup = lookup;
        }

        public bool TryGetTypeInfo(string fullName, [MaybeNullWhen(false)] out TypeInfo typeInfo)
        {
            return this.lookup.TryGetValue(fullName, out typeInfo);
        }

        public bool TryGetTypeReference(ITypeReferenceResolver typeResolver, [MaybeNullWhen(false)] out TypeReference typeReference)
        {
            if (!this.TryGetTypeInfo(typeResolver.FullName, out var typeInfo))
            {
                typeReference = null;
                return false;
            }

            typeReference = typeInfo.Type;
            return true;
        }

        public bool TryGetTypeReference(string fullName, [MaybeNullWhen(false)] out TypeReference typeReference)
        {
            if (!this.lookup.TryGetValue(fullName, out var typeInfo))
            {
                typeReference = null;
                return false;
            }

            typeReference = typeInfo.Type;
            return true;
        }

        public bool TryGetTypeDefinition(string fullName, [MaybeNullWhen(false)] out TypeDefinition typeDefinition)
        {
            // Returns false when the name is unknown or when Resolve yields null.
            return (this.TryGetTypeReference(fullName, out var typeReference) ? typeDefinition = typeReference.Resolve() : typeDefinition = null) is not null;
        }

        public static TypeInfos CollectReferences(BaseModuleWeaver moduleWeaver)
        {
            var moduleDefinition = moduleWeaver.ModuleDefinition;

            // Groups member references by declaring type, so each type's TypeInfo starts with the
            // members the module already uses.
            var lookup = moduleDefinition
                .GetMemberReferences()
                .GroupBy(m => m.DeclaringType)
                .Where(g => !IsCompositeType(g.Key))
                .ToDictionary(g => g.Key.FullName, g => new TypeInfo(g.Key, g));

            // Adds referenced types that have no member references, keeping any entry already
            // created above.
            foreach (var typeReference in moduleDefinition.GetTypeReferences().Where(t => !IsCompositeType(t)))
            {
                if (!lookup.ContainsKey(typeReference.FullName))
                {
                    lookup.Add(typeReference.FullName, new TypeInfo(typeReference, Enumerable.Empty<MemberReference>()));
                }
            }

            return new TypeInfos(moduleDefinition, moduleWeaver.TypeSystem, lookup);
        }

        public TypeReference GetOrAddType(ITypeReferenceResolver typeResolver)
        {
            if (this.TryGetTypeInfo(typeResolver.FullName, out var typeInfo))
            {
                return typeInfo.Type;
            }

            var typeRef = typeResolver.ResolveReference(this.moduleDefinition);

            // Generic parameters are returned but not recorded in the lookup.
            if (typeRef is not GenericParameter)
            {
                this.AddTypeInfo(typeRef);
            }

            return typeRef;
        }

        public TypeInfo GetOrAddTypeInfo(ITypeReferenceResolver typeResolver)
        {
            if (!this.TryGetTypeInfo(typeResolver.FullName, out var typeInfo))
            {
                typeInfo = this.AddTypeInfo(typeResolver.ResolveReference(this.moduleDefinition));
            }

            return typeInfo;
        }

        /// <summary>
        /// Finds or builds a reference to a type by namespace and name, placing it in the scope of
        /// the module's void reference, the same assembly that defines void; genericParamsCount
        /// adds that many generic parameters.
        /// </summary>
        private TypeInfo GetOrImportSystemTypeInfo(TypeName typeName, int genericParamsCount = 0)
        {
            if (this.lookup.TryGetValue(typeName.FullName, out var exists))
            {
                return exists;
            }

            var baseType = this.TypeSystem.VoidReference;
            var type = new TypeReference(typeName.Namespace, typeName.Name, baseType.Module, baseType.Scope, true);
            for (int i = 1; i <= genericParamsCount; i++)
            {
                type.GenericParameters.Add(new GenericParameter($"T{i+1}", type));
            }

            // Imported so the module can use it, and stored under the constructed reference's full
            // name.
            return lookup[type.FullName] = new TypeInfo(this.moduleDefinition.ImportReference(type), Enumerable.Empty<MemberReference>());
        }

        private TypeInfo GetOrImportNullableGenericDefinitionTypeInfo()
        {
            return GetOrImportSystemTypeInfo(NullableGenericTypeName, 1);
        }

        public TypeInfo GetOrAddNullableTypeInfo(TypeReference typeReference)
        {
            // For System.Int32 the key is 'System.Nullable`1<System.Int32>', the same form as a
            // generic instance's FullName.
            var typeName = $"{NullableGenericTypeName}<{typeReference.FullName}>";
            if (this.lookup.TryGetValue(typeName, out var exists))
            {
                return exists;
            }

            // Instantiates the imported Nullable`1 definition with the given type argument.
            GenericInstanceType typeInstance = GetOrImportNullableGenericDefinitionTypeInfo().Type.MakeGenericInstanceType(typeReference);
            return lookup[typeName] = new TypeInfo(typeInstance, Enumerable.Empty<MemberReference>());
        }

        /// <summary>
        /// Wraps the type as modreq(IsVolatile), the form used for volatile fields.
        /// </summary>
        public TypeReference MakeVolatileType(TypeReference typeReference)
        {
            return new RequiredModifierType(GetOrImportSystemTypeInfo(IsVolatileTypeName).Type, typeReference);
        }

        /// <summary>
        /// Dictionary.Add throws if the full name is already present, so callers check the lookup
        /// first.
        /// </summary>
        private TypeInfo AddTypeInfo(TypeReference typeReference)
        {
            var typeInfo = new TypeInfo(typeReference, Enumerable.Empty<MemberReference>());
            this.lookup.Add(typeInfo.Type.FullName, typeInfo);
            return typeInfo;
        }

        /// <summary>
        /// Returns the method on declaringType with this name and parameter types. A known
        /// reference is reused when one matches; otherwise a new one is created, imported and
        /// recorded. Types are compared by full name.
        /// </summary>
        public MethodReference GetOrAddMethodReference(ITypeReferenceResolver declaringType, bool isInstanceMethod, ITypeReferenceResolver returnType, string methodName, params ITypeReferenceResolver[] paramTypes)
        {
            var declTypeInfo = this.GetOrAddTypeInfo(declaringType);
            MethodReference? methodReference;
            if (declTypeInfo.TryGetMethod(methodName, paramTypes.Select(t => t.FullName), out methodReference))
            {
                // A match on name and parameters with the wrong static or instance kind, or the
                // wrong return type, throws rather than creating a second reference.
                if (methodReference.HasThis != isInstanceMethod)
                {
                    throw new InvalidOperationException($"Method {declaringType}.{methodName} found, but it is {(isInstanceMethod ? "a static" : "an instance")} when expected to be {(isInstanceMethod ? "an instance" : "a static")}");
                }

                if (methodReference.ReturnType.FullName != returnType.FullName)
                {
                    throw new InvalidOperationException($"Method {declaringType}.{methodName} found, but it has wrong return type '{methodReference.ReturnType.FullName}' when expected to have '{returnType}'");
                }

                return methodReference;
            }

            // Return and parameter types go through GetOrAddType, so any that are missing are
            // imported and recorded too.
            methodReference = CreateMethodReference(declTypeInfo.Type, isInstanceMethod, this.GetOrAddType(returnType), methodName, paramTypes.Select(this.GetOrAddType));
            methodReference = this.moduleDefinition.ImportReference(methodReference);

            // Records the new reference under its name so later calls with the same signature
            // reuse it.
            if (declTypeInfo.Members.TryGetValue(methodName, out var list))
            {
                list.Add(methodReference);
            }
            else
            {
                declTypeInfo.Members.Add(methodName, new List<MemberReference> { methodReference });
            }

            return methodReference;
        }

        private MethodReference CreateMethodReference(TypeReference declaringType, bool isInstanceMethod, TypeReference returnType, string methodName, IEnumerable<TypeReference> paramTypes)
        {
            // HasThis marks an instance method; parameters are added in order, without names.
            var method = new MethodReference(methodName, returnType, declaringType) { HasThis = isInstanceMethod };

            foreach (var paramType in paramTypes)
            {
                method.Parameters.Add(new ParameterDefinition(paramType));
            }

            return method;
        }

        /// <summary>
        /// Generic instances and arrays are built from other types and are kept out of the
        /// collected lookup.
        /// </summary>
        internal static bool IsCompositeType(TypeReference type) => type.IsGenericInstance || type.IsArray;
    }
}
