namespace Eco.UmlRt.Impl
{
    using System;

    /// <summary>Which .NET types the model accepts as attribute types.</summary>
    public static class UmlRtSupport
    {
        /// <summary>Whether the type is Nullable&lt;T&gt;.</summary>
        public static bool IsNullable(Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>T of Nullable&lt;T&gt;.</summary>
        public static Type GetNullableParameterType(Type type)
        {
            return type.GetGenericArguments()[0];
        }

        /// <summary>
        /// Primitives, enumerations, string, decimal, date and time, Guid, byte arrays, other
        /// non-generic value types, and nullable forms of those can be attribute types.
        /// </summary>
        public static bool IsValidEcoAttributeType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            if (IsNullable(type))
            {
                return IsValidEcoAttributeType(GetNullableParameterType(type));
            }
            return type == typeof(string) || type == typeof(byte[]) || (type.IsValueType && !type.IsGenericType);
        }
    }
}
