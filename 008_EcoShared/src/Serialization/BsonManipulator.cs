using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eco.Shared.Networking;

namespace Eco.Shared.Serialization
{
    /// <summary>
    /// Turns objects into BSON values.
    /// </summary>
    public static class BsonManipulator
    {
        /// <summary>
        /// Converts the object: primitives, enums (as their number), strings, dictionaries (as
        /// documents) and other sequences (as arrays). Any other object becomes a document of its
        /// public readable properties when <paramref name="useReflection"/> is set, else its text.
        /// A reference cycle gives null where it closes. <paramref name="client"/> is the client the
        /// value is meant for, null for all; every client gets the same value here.
        /// </summary>
        public static BSONValue ToBson(object value, INetClient client, bool useReflection)
        {
            return ToBson(value, useReflection, new List<object>());
        }

        private static BSONValue ToBson(object value, bool useReflection, List<object> open)
        {
            switch (value)
            {
                case null: return BSONValue.Null;
                case BSONValue bson: return bson;
                case BSONCachedValue cached: return cached.Value;
                case string _:
                case bool _:
                case int _:
                case long _:
                case double _:
                    return BSONValue.Primitive(value);
                case char c: return BSONValue.Primitive(c.ToString());
                case float f: return BSONValue.Primitive((double)f);
                case decimal m: return BSONValue.Primitive((double)m);
                case Enum e: return ToBson(Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType())), useReflection, open);
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                    return BSONValue.Primitive(Convert.ToInt32(value));
                case uint _:
                case ulong _:
                    return BSONValue.Primitive(Convert.ToInt64(value));
            }

            if (open.Any(o => ReferenceEquals(o, value)))
            {
                return BSONValue.Null;
            }

            open.Add(value);

            try
            {
                switch (value)
                {
                    case IDictionary dictionary:
                        return BSONValue.Document(dictionary.Keys.Cast<object>()
                            .Select(k => new KeyValuePair<string, BSONValue>(Convert.ToString(k), ToBson(dictionary[k], useReflection, open))));
                    case IEnumerable sequence:
                        return BSONValue.Array(sequence.Cast<object>().Select(item => ToBson(item, useReflection, open)).ToList());
                }

                if (!useReflection)
                {
                    return BSONValue.Primitive(value.ToString());
                }

                return BSONValue.Document(value.GetType()
                    .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                    .Select(p => new KeyValuePair<string, BSONValue>(p.Name, ToBson(p.GetValue(value), useReflection, open)))
                    .ToList());
            }
            finally
            {
                open.RemoveAt(open.Count - 1);
            }
        }
    }
}
