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

        /// <summary>The types (public or not) of every loaded assembly that carry the attribute.</summary>
        public static IEnumerable<Type> GetTypesWithAttribute<T>() where T : Attribute =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypesCached()).Where(type => type.IsDefined(typeof(T), false));

        /// <summary>The attribute of the member, if it has one.</summary>
        public static bool TryGetAttribute<T>(MemberInfo member, bool inherit, out T attribute) where T : Attribute => (attribute = member.GetCustomAttribute<T>(inherit)) != null;

        /// <summary>The types of the assembly (those that load), looked up once.</summary>
        public static Type[] GetTypesCached(this Assembly assembly) => typesCache.GetOrAdd(assembly, a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } });

        static readonly System.Collections.Concurrent.ConcurrentDictionary<Assembly, Type[]> typesCache = new System.Collections.Concurrent.ConcurrentDictionary<Assembly, Type[]>();

        /// <summary>Whether players never see the type: it is abstract or not public.</summary>
        public static bool IsHidden(this Type type) => type.IsAbstract || !type.IsVisible;
    }
}
