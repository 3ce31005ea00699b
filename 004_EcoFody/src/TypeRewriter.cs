/*
 * Redirects every use of one referenced type to a type in another assembly, and renames its member
 * references. Rewrite edits the existing TypeReference in place, changing its name, namespace and
 * scope, so all IL and signatures holding that reference follow without being visited one by one.
 * Member references are renamed through MemberMapping, and a member keeps its name when no mapping
 * exists.
 */
using System.Collections.Generic;
using Mono.Cecil;

namespace Eco.Fody
{
    public class TypeRewriter
    {
        public string OriginalType;

        public QualifiedTypeName NewTypeName;

        public Dictionary<string, string> MemberMapping = new Dictionary<string, string>();

        public TypeRewriter(string originalType, string newType)
        {
            this.OriginalType = originalType;

            // Requires an assembly part after a comma; a bare type name is rejected.
            if (newType.IndexOf(',') >= 0)
            {
                this.NewTypeName = QualifiedTypeName.Parse(newType);
            }
            else
            {
                throw new System.ArgumentException($"{newType} should be fully qualified type like 'System.Int32, mscorlib'");
            }
        }

        /// <summary>
        /// Yields the type definition's methods first, then its fields.
        /// </summary>
        public IEnumerable<MemberReference> CollectMemberReferences(TypeDefinition typeDefinition)
        {
            foreach (var method in typeDefinition.Methods)
            {
                yield return method;
            }

            foreach (var field in typeDefinition.Fields)
            {
                yield return field;
            }
        }

        public void Rewrite(ModuleWeaver weaver, TypeInfos typeInfos)
        {
            // When the module never references the original type, a warning is written and the
            // rule is skipped.
            if (!typeInfos.TryGetTypeInfo(this.OriginalType, out var typeInfo))
            {
                weaver.WriteWarning($"Rewriting for {this.OriginalType} to {this.NewTypeName.FullName} not applied, because there no reference for original type.");
                return;
            }

            // Imports the target type, adding its assembly reference if needed, to take its name,
            // namespace and scope.
            var newTypeRef = typeInfos.GetOrAddType(NewTypeName);
            typeInfo.Type.Name = newTypeRef.Name;
            typeInfo.Type.Namespace = newTypeRef.Namespace;
            typeInfo.Type.Scope = newTypeRef.Scope;
            weaver.WriteInfo($"{this.OriginalType} rewritten with {this.NewTypeName.FullName}");

            foreach (var member in typeInfo.Members)
            {
                this.RewriteMembersWithName(weaver, member.Key, member.Value);
            }
        }

        /// <summary>
        /// Overloads share a name, so every reference in the group gets the same new name.
        /// </summary>
        void RewriteMembersWithName(ModuleWeaver weaver, string memberName, IEnumerable<MemberReference> members)
        {
            if (!MemberMapping.TryGetValue(memberName, out var to))
            {
                to = memberName;
            }

            if (to != memberName)
            {
                weaver.WriteInfo($"Rewriting {this.OriginalType}.{memberName} with {NewTypeName.FullName}.{to}...");
            }

            foreach (var member in members)
            {
                member.Name = to;
            }
        }
    }
}
