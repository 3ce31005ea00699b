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

        /// <summary>The derived types that can be made with no arguments.</summary>
        public static IEnumerable<Type> CreatableTypes(this Type baseType) => baseType.DerivedTypes().Where(type => type.GetConstructor(Type.EmptyTypes) != null);

        /// <summary>The types (public or not) of every loaded assembly that carry the attribute.</summary>
        public static IEnumerable<Type> GetTypesWithAttribute<T>() where T : Attribute =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypesCached()).Where(type => type.IsDefined(typeof(T), false));

        /// <summary>The attribute of the member, if it has one.</summary>
        public static bool TryGetAttribute<T>(MemberInfo member, bool inherit, out T attribute) where T : Attribute => (attribute = member.GetCustomAttribute<T>(inherit)) != null;

        /// <summary>The types of the assembly (those that load), looked up once.</summary>
        public static Type[] GetTypesCached(this Assembly assembly) => typesCache.GetOrAdd(assembly, a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } });

        static readonly System.Collections.Concurrent.ConcurrentDictionary<Assembly, Type[]> typesCache = new System.Collections.Concurrent.ConcurrentDictionary<Assembly, Type[]>();

        /// <summary>Whether the type is part of the save: it carries [Serialized], itself or through a base class.</summary>
        public static bool IsSerialized(Type type) => type.IsDefined(typeof(Eco.Shared.Serialization.SerializedAttribute), true);

        /// <summary>Whether the type carries the attribute, itself or through a base class.</summary>
        public static bool HasAttribute<T>(Type type) where T : Attribute => type.IsDefined(typeof(T), true);

        /// <summary>The member's attribute of the type, or null.</summary>
        public static T Attribute<T>(this MemberInfo member, bool inherit) where T : Attribute => (T)System.Attribute.GetCustomAttribute(member, typeof(T), inherit);

        /// <summary>The member's name without the generic arity suffix ("List`1" gives "List").</summary>
        public static string NameNoGeneric(this MemberInfo member)
        {
            var tick = member.Name.IndexOf('`');
            return tick < 0 ? member.Name : member.Name.Substring(0, tick);
        }

        /// <summary>The type's attribute of type <typeparamref name="T"/>, if it has one.</summary>
        public static bool TryGetAttribute<T>(this Type type, bool inherit, out T attribute) where T : Attribute
        {
            attribute = (T)type.GetCustomAttributes(typeof(T), inherit).FirstOrDefault();
            return attribute != null;
        }

        /// <summary>
        /// The attributes of type <paramref name="attributeType"/> on the type itself and on each of the
        /// properties and fields it declares, each paired with the type or member it stands on.
        /// </summary>
        public static IEnumerable<(MemberInfo, Attribute)> DeepAttributes(this Type type, Type attributeType)
        {
            const BindingFlags declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            var members = new MemberInfo[] { type }.Concat(type.GetProperties(declared)).Concat(type.GetFields(declared));
            return members.SelectMany(member => member.GetCustomAttributes(attributeType, false).Cast<Attribute>().Select(attribute => (member, attribute)));
        }

        /// <summary>The value of the object's string property <paramref name="name"/>; null if it has none or it is unset.</summary>
        public static string GetStringPropertyByName(this object obj, string name) => obj.GetType().GetProperty(name)?.GetValue(obj) as string;

        /// <summary>Whether players never see the type: it is abstract or not public.</summary>
        public static bool IsHidden(this Type type) => type.IsAbstract || !type.IsVisible;
    }
}
