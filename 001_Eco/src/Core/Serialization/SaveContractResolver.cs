/*
 * Extends Json.NET's default mapping for saves. GetSerializableMembers adds non-public fields and
 * properties marked [Serialized], and CreateProperty lets those be read and lets fields and
 * settable properties be written. CreateContract gives types marked [SerializedAsEnumerable] a
 * converter that writes their items as a JSON array and rebuilds the collection by calling its Add
 * method once per item.
 */
namespace Eco.Core.Serialization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Eco.Core.Serialization.Migrations;
    using Eco.Shared.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// How the save maps objects to JSON: members marked [Serialized] are kept even when not public, read-only fields are
    /// restored, collections marked [SerializedAsEnumerable] are kept as the list of their items, and type names renamed
    /// by a <see cref="ClassRenameMigration"/> load as their new class.
    /// </summary>
    public class SaveContractResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var members = base.GetSerializableMembers(objectType);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // DeclaredOnly returns only what each type declares itself, so every base type up to
            // object is visited in turn, and the private members of base classes are found too.
            for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                members.AddRange(type.GetFields(flags).Cast<MemberInfo>().Concat(type.GetProperties(flags))
                    .Where(m => m.IsDefined(typeof(SerializedAttribute), true) && !members.Contains(m)));
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // Every field is made writable, read-only ones included, so their saved values are
            // restored on load.
            if (member is FieldInfo) property.Writable = true;
            // A property with any setter, private ones included, becomes writable; a property
            // without a setter keeps the default.
            if (member is PropertyInfo info && info.SetMethod != null) property.Writable = true;
            if (member.IsDefined(typeof(SerializedAttribute), true)) property.Readable = true;
            return property;
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            var contract = base.CreateContract(objectType);
            // The converter replaces the contract's normal handling of the whole object, not of
            // single members.
            if (objectType.IsDefined(typeof(SerializedAsEnumerableAttribute), true)) contract.Converter = new EnumerableConverter();
            return contract;
        }

        /// <summary>Writes a collection as the list of its items and reads it back by adding them one by one.</summary>
        class EnumerableConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => true;

            /// <summary>
            /// Takes the first IEnumerable&lt;&gt; the type implements. For
            /// Dictionary&lt;string,int&gt; that gives KeyValuePair&lt;string,int&gt;. First throws
            /// when the type implements none.
            /// </summary>
            static Type ItemType(Type type) => type.GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // The items are copied into a List<T> so they are written as a plain JSON array.
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ItemType(value.GetType())));
                // A collection that other threads change is read through its snapshot.
                var items = value.GetType().GetInterface(typeof(Eco.Core.Utils.ISnapshotable<>).Name)?.GetProperty("Snapshot").GetValue(value) ?? value;
                foreach (var item in (IEnumerable)items) list.Add(item);
                serializer.Serialize(writer, list);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                var itemType = ItemType(objectType);
                var items = (IEnumerable)serializer.Deserialize(reader, typeof(List<>).MakeGenericType(itemType));
                // The collection type needs a parameterless constructor.
                var result = Activator.CreateInstance(objectType);
                var isPair = itemType.IsGenericType && itemType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>);
                // Pairs go through the two-argument Add(key, value) that dictionaries have, and
                // other items through Add(item).
                var add = isPair ? objectType.GetMethod("Add", itemType.GetGenericArguments()) : objectType.GetMethod("Add", new[] { itemType });
                foreach (var item in items)
                    add.Invoke(result, isPair ? new[] { itemType.GetProperty("Key").GetValue(item), itemType.GetProperty("Value").GetValue(item) } : new[] { item });
                return result;
            }
        }
    }
}
