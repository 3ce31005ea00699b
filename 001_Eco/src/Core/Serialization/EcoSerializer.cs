namespace Eco.Core.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Eco.Core.Serialization.Migrations;
    using Eco.Core.Serialization.Migrations.Attributes;

    /// <summary>
    /// The version of the save and the migrations that bring older saves up to date. A save written now carries the
    /// highest version any migration names, so it needs none of them.
    /// </summary>
    public static class EcoSerializer
    {
        static Type[] migrationTypes = new Type[0];
        static int scannedAssemblies;

        /// <summary>The migration classes of the Eco assemblies loaded so far.</summary>
        static Type[] MigrationTypes
        {
            get
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (assemblies.Length == scannedAssemblies) return migrationTypes;
                migrationTypes = assemblies
                    .Where(a => a.GetName().Name.StartsWith("Eco", StringComparison.Ordinal))
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                                && (typeof(ClassRenameMigration).IsAssignableFrom(t) || typeof(IDataStoreMigration).IsAssignableFrom(t)))
                    .ToArray();
                scannedAssemblies = assemblies.Length;
                return migrationTypes;
            }
        }

        /// <summary>The version this build writes.</summary>
        public static double CurrentVersion => MigrationTypes.Select(t => t.GetCustomAttribute<MigrationAttribute>()?.SinceVersion ?? 0).DefaultIfEmpty(0).Max();

        static double? saveVersion;

        /// <summary>The version of the loaded save; 0 for a save that names none, <see cref="CurrentVersion"/> while there is no save.</summary>
        public static double SaveVersion { get => saveVersion ?? CurrentVersion; set => saveVersion = value; }

        /// <summary>Whether the loaded save was written before <paramref name="version"/>.</summary>
        public static bool IsOlderVersion(double version) => SaveVersion < version;

        /// <summary>The migrations of the loaded Eco assemblies that apply to the loaded save.</summary>
        public static IEnumerable<T> Migrations<T>() => MigrationTypes
            .Where(t => typeof(T).IsAssignableFrom(t))
            .Where(t => t.GetCustomAttribute<MigrationAttribute>() is not { } attribute || IsOlderVersion(attribute.SinceVersion))
            .Select(t => (T)Activator.CreateInstance(t));
    }
}
