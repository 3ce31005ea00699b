/*
 * Index of one referenced type and the member references that point into it, grouped by member
 * name so overloads share one list. TypeInfos builds these and queries them to reuse existing
 * method references instead of creating duplicates.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mono.Cecil;

namespace Eco.Fody
{
    public class TypeInfo
    {
        public TypeReference Type;

        public Dictionary<string, List<MemberReference>> Members;

        public TypeInfo(TypeReference type, IEnumerable<MemberReference> members)
        {
            this.Type = type;
            this.Members = members.GroupBy(m => m.Name).ToDictionary(m => m.Key, m => m.ToList());
        }

        public bool HasMember(MemberReference memberReference)
        {
            // Membership compares FullName, so two distinct reference objects with the same
            // signature count as the same member.
            return this.Members.TryGetValue(memberReference.Name, out var list) && list.Contains(memberReference, MemberEqualityComparer.Instance);
        }

        public bool TryGetMethod(string methodName, IEnumerable<string> paramTypes, [MaybeNullWhen(false)] out MethodReference methodReference)
        {
            // For an unknown name, sets the out value to null and returns false.
            if (!this.Members.TryGetValue(methodName, out var list))
                return (methodReference = null) is not null;

            var members = list.OfType<MethodReference>();

            // Picks the first overload whose parameter type full names match paramTypes in order
            // and count; return type and static-ness are not compared here.
            methodReference = members.FirstOrDefault(m => m.Parameters.Select(p => p.ParameterType.FullName).SequenceEqual(paramTypes));
            return methodReference is not null;
        }

        private class MemberEqualityComparer : IEqualityComparer<MemberReference>
        {
            public static readonly MemberEqualityComparer Instance = new MemberEqualityComparer();


            public bool Equals(MemberReference x, MemberReference y)
            {
                return ReferenceEquals(x, y) || (x is not null && y is not null && x.FullName.Equals(y.FullName));
            }

            public int GetHashCode(MemberReference obj)
            {
                return obj.FullName.GetHashCode();
            }
        }
    }
}
