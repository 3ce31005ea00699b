using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Eco.Shared.Serialization
{
    /// <summary>
    /// A value of the game's binary serialization: null, a primitive (bool, int, long, double or
    /// string), an array of values or a document of named values.
    /// </summary>
    public class BSONValue
    {
        /// <summary>
        /// The null value.
        /// </summary>
        public static readonly BSONValue Null = new BSONValue(null);

        private BSONValue(object value, List<BSONValue> items = null, List<KeyValuePair<string, BSONValue>> fields = null)
        {
            this.Value = value;
            this.Items = items;
            this.Fields = fields;
        }

        /// <summary>
        /// The primitive value, or null for null, arrays and documents.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// The items of an array, else null.
        /// </summary>
        public IReadOnlyList<BSONValue> Items { get; }

        /// <summary>
        /// The named values of a document in their order, else null.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, BSONValue>> Fields { get; }

        /// <summary>
        /// The document's value of that name, or null when there is none.
        /// </summary>
        public BSONValue this[string name] => this.Fields?.FirstOrDefault(f => f.Key == name).Value;

        /// <summary>
        /// A primitive; anything but bool, int, long, double and string is refused.
        /// </summary>
        public static BSONValue Primitive(object value)
        {
            if (value == null)
            {
                return Null;
            }

            if (!(value is bool || value is int || value is long || value is double || value is string))
            {
                throw new ArgumentException($"{value.GetType()} is no BSON primitive", nameof(value));
            }

            return new BSONValue(value);
        }

        /// <summary>
        /// An array of the values.
        /// </summary>
        public static BSONValue Array(IEnumerable<BSONValue> items)
        {
            return new BSONValue(null, items.ToList());
        }

        /// <summary>
        /// A document of the named values, in the order given.
        /// </summary>
        public static BSONValue Document(IEnumerable<KeyValuePair<string, BSONValue>> fields)
        {
            return new BSONValue(null, null, fields.ToList());
        }

        /// <summary>
        /// The BSON bytes of a document; any other value is written as the document {"v": value}.
        /// </summary>
        public byte[] ToBytes()
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                var fields = this.Fields ?? new[] { new KeyValuePair<string, BSONValue>("v", this) };
                WriteDocument(writer, fields);
            }

            return stream.ToArray();
        }

        /// <summary>
        /// JSON-like text of the value.
        /// </summary>
        public override string ToString()
        {
            if (this.Items != null)
            {
                return "[" + string.Join(",", this.Items) + "]";
            }

            if (this.Fields != null)
            {
                return "{" + string.Join(",", this.Fields.Select(f => Quote(f.Key) + ":" + f.Value)) + "}";
            }

            switch (this.Value)
            {
                case null: return "null";
                case bool b: return b ? "true" : "false";
                case string s: return Quote(s);
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(this.Value, CultureInfo.InvariantCulture);
            }
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static void WriteDocument(BinaryWriter writer, IEnumerable<KeyValuePair<string, BSONValue>> fields)
        {
            var start = writer.BaseStream.Position;
            writer.Write(0);
            foreach (var field in fields)
            {
                field.Value.WriteElement(writer, field.Key);
            }

            writer.Write((byte)0);
            var end = writer.BaseStream.Position;
            writer.BaseStream.Position = start;
            writer.Write((int)(end - start));
            writer.BaseStream.Position = end;
        }

        private void WriteElement(BinaryWriter writer, string name)
        {
            var type = this.Items != null ? 0x04 : this.Fields != null ? 0x03 : this.Value switch
            {
                null => 0x0A,
                double _ => 0x01,
                string _ => 0x02,
                bool _ => 0x08,
                int _ => 0x10,
                _ => 0x12,
            };
            writer.Write((byte)type);
            WriteCString(writer, name);
            switch (type)
            {
                case 0x04: WriteDocument(writer, this.Items.Select((item, i) => new KeyValuePair<string, BSONValue>(i.ToString(CultureInfo.InvariantCulture), item))); break;
                case 0x03: WriteDocument(writer, this.Fields); break;
                case 0x01: writer.Write((double)this.Value); break;
                case 0x02:
                    var bytes = Encoding.UTF8.GetBytes((string)this.Value);
                    writer.Write(bytes.Length + 1);
                    writer.Write(bytes);
                    writer.Write((byte)0);
                    break;
                case 0x08: writer.Write((bool)this.Value); break;
                case 0x10: writer.Write((int)this.Value); break;
                case 0x12: writer.Write((long)this.Value); break;
            }
        }

        private static void WriteCString(BinaryWriter writer, string text)
        {
            writer.Write(Encoding.UTF8.GetBytes(text));
            writer.Write((byte)0);
        }
    }
}
