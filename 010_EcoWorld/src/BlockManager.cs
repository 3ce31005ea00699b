namespace Eco.World
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>The block types of the loaded Eco assemblies.</summary>
    public static class BlockManager
    {
        /// <summary>Every block class, abstract ones included.</summary>
        public static IEnumerable<Type> BlockTypes => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetName().Name.StartsWith("Eco", StringComparison.Ordinal))
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
            .Where(t => typeof(Block).IsAssignableFrom(t));

        /// <summary>The block's id: the place of its type among the block types, by full name.</summary>
        public static int GetID(this Block block) => Array.IndexOf(BlockTypes.Select(t => t.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray(), block.GetType().FullName);

        /// <summary>The block type with the name (full or short), in any case; null when there is none.</summary>
        public static Type FromTypeName(string name) => BlockTypes.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                                                      ?? BlockTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
    }
}
