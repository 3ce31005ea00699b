namespace Eco.Shared.Serialization
{
    using System;

    /// <summary>Names the serializer of a type, and the one that reads saves of its older versions.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class SerializedWithAttribute : Attribute
    {
        public Type SerializerType { get; }
        public Type MigrationSerializerType { get; }

        public SerializedWithAttribute(Type serializerType, Type migrationSerializerType = null)
        {
            this.SerializerType = serializerType;
            this.MigrationSerializerType = migrationSerializerType;
        }
    }
}
