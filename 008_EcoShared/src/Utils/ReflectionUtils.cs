namespace Eco.Shared.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public static class ReflectionUtils
    {
        /// <summary>The concrete classes that derive from the type, in every loaded assembly.</summary>
        public static IEnumerable<Type> DerivedTypes(this Type baseType) =>
            AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => { try { return assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .Where(type => type.IsClass && !type.IsAbstract && baseType.IsAssignableFrom(type) && type != baseType);

        /// <summary>Whether the type is part of the save: it carries [Serialized], itself or through a base class.</summary>
        public static bool IsSerialized(Type type) => type.IsDefined(typeof(Eco.Shared.Serialization.SerializedAttribute), true);

        /// <summary>Whether the type carries the attribute, itself or through a base class.</summary>
        public static bool HasAttribute<T>(Type type) where T : Attribute => type.IsDefined(typeof(T), true);

        /// <summary>The member's attribute of the type, or null.</summary>
        public static T Attribute<T>(this MemberInfo member, bool inherit) where T : Attribute => (T)System.Attribute.GetCustomAttribute(member, typeof(T), inherit);
    }
}
