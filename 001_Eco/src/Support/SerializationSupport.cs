/*
 * Writes one attribute value to a stream and reads it back in a fixed binary layout, so Read needs
 * the same type and null flag that Write was given. When nulls are allowed, a leading boolean
 * marks whether a value follows, and nothing follows a null. Known primitive, date, time, Guid,
 * byte array and enum values get fixed encodings; any other value goes through BinaryFormatter on
 * the underlying stream.
 */
namespace Eco.Support
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>Writes and reads single attribute values in the cache's binary format.</summary>
    public static class SerializationSupport
    {
        /// <summary>Writes a value (a null flag first when nulls are allowed).</summary>
        public static void Write(Stream stream, object value, bool allowNull)
        {
            // The writer wraps the caller's stream and is not disposed, so the stream stays open
            // for later values.
            var target = new BinaryWriter(stream);
            if (allowNull)
            {
                target.Write(value != null);
                if (value == null)
                {
                    return;
                }
            }
            switch (value)
            {
                case string s: target.Write(s); break;
                case int i: target.Write(i); break;
                case long l: target.Write(l); break;
                case short sh: target.Write(sh); break;
                case byte b: target.Write(b); break;
                case bool bo: target.Write(bo); break;
                case double d: target.Write(d); break;
                case float f: target.Write(f); break;
                case decimal de: target.Write(de); break;
                case char ch: target.Write(ch); break;
                // ToBinary keeps the DateTimeKind, which DateTime.FromBinary restores on read.
                case DateTime dt: target.Write(dt.ToBinary()); break;
                case TimeSpan ts: target.Write(ts.Ticks); break;
                // A Guid is 16 bytes with no length prefix, and Read takes exactly 16 bytes back.
                case Guid g: target.Write(g.ToByteArray()); break;
                case byte[] bytes:
                    // The length prefix tells Read how many bytes to take: a 3-byte array becomes
                    // a 4-byte int 3 followed by the 3 bytes.
                    target.Write(bytes.Length);
                    target.Write(bytes);
                    break;
                default:
                    if (value != null && value.GetType().IsEnum)
                    {
                        // Every enum is stored as a long whatever its underlying type, and Read
                        // rebuilds it with Enum.ToObject.
                        target.Write(Convert.ToInt64(value));
                    }
                    else
                    {
                        new BinaryFormatter().Serialize(target.BaseStream, value);
                    }
                    break;
            }
        }

        /// <summary>Reads a value of the given type written by Write.</summary>
        public static object Read(Stream stream, Type type, bool allowNull)
        {
            var source = new BinaryReader(stream);
            if (allowNull && !source.ReadBoolean())
            {
                return null;
            }
            // A Nullable type such as int? is read as its underlying int, because the null case
            // was already settled by the flag.
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(string)) return source.ReadString();
            if (t == typeof(int)) return source.ReadInt32();
            if (t == typeof(long)) return source.ReadInt64();
            if (t == typeof(short)) return source.ReadInt16();
            if (t == typeof(byte)) return source.ReadByte();
            if (t == typeof(bool)) return source.ReadBoolean();
            if (t == typeof(double)) return source.ReadDouble();
            if (t == typeof(float)) return source.ReadSingle();
            if (t == typeof(decimal)) return source.ReadDecimal();
            if (t == typeof(char)) return source.ReadChar();
            if (t == typeof(DateTime)) return DateTime.FromBinary(source.ReadInt64());
            if (t == typeof(TimeSpan)) return new TimeSpan(source.ReadInt64());
            if (t == typeof(Guid)) return new Guid(source.ReadBytes(16));
            if (t == typeof(byte[])) return source.ReadBytes(source.ReadInt32());
            if (t.IsEnum) return Enum.ToObject(t, source.ReadInt64());
            return new BinaryFormatter().Deserialize(source.BaseStream);
        }
    }
}
