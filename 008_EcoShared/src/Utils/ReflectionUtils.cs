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

        /// <summary>Whether players never see the type: it is abstract or not public.</summary>
        public static bool IsHidden(this Type type) => type.IsAbstract || !type.IsVisible;
    }
}
