namespace Eco.World.Serializers
{
    using System;

    /// <summary>Writes and reads a block of type <typeparamref name="T"/>: its type name; blocks hold no other state.</summary>
    public class BlockSerializer<T> where T : Block
    {
        public static string Serialize(T block) => block.GetType().FullName;

        public static T Deserialize(string typeName) => (T)Activator.CreateInstance(Type.GetType(typeName) ?? FindType(typeName));

        internal static Type FindType(string typeName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GetType(typeName) is Type type) return type;
            throw new TypeLoadException(typeName);
        }
    }
}
