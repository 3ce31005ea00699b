namespace Eco.DataRepresentation
{
    using System;
    using System.IO;

    /// <summary>Identity of a stored object: its class and its key.</summary>
    [Serializable]
    public abstract class ObjectId
    {
        /// <summary>Sets class and key.</summary>
        protected ObjectId(object key, int classId)
        {
            Key = key;
            ClassId = classId;
        }

        /// <summary>The key (database id, or a temporary key for new objects).</summary>
        public object Key { get; }

        /// <summary>Index of the object's class in the model.</summary>
        public int ClassId { get; }

        /// <summary>Whether the id names a stored object (false for temporary ids of new objects).</summary>
        public virtual bool IsStorable => !(Key is Guid);

        /// <summary>Version of the object this id names; int.MaxValue for the current version.</summary>
        public virtual int Timestamp => int.MaxValue;

        /// <summary>Writes an id (or null) to a stream.</summary>
        public static void SerializeId(Stream stream, ObjectId id)
        {
            var target = new BinaryWriter(stream);
            target.Write(id != null);
            if (id == null)
            {
                return;
            }
            target.Write(id.ClassId);
            target.Write(id.Timestamp);
            if (id.Key is Guid guid)
            {
                target.Write((byte)1);
                target.Write(guid.ToByteArray());
            }
            else if (id.Key is int i)
            {
                target.Write((byte)2);
                target.Write(i);
            }
            else if (id.Key is long l)
            {
                target.Write((byte)3);
                target.Write(l);
            }
            else
            {
                target.Write((byte)4);
                target.Write(Convert.ToString(id.Key, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty);
            }
        }

        /// <summary>Reads an id written by SerializeId.</summary>
        public static ObjectId DeserializeId(Stream stream)
        {
            var source = new BinaryReader(stream);
            if (!source.ReadBoolean())
            {
                return null;
            }
            int classId = source.ReadInt32();
            int timestamp = source.ReadInt32();
            object key;
            switch (source.ReadByte())
            {
                case 1:
                    key = new Guid(source.ReadBytes(16));
                    break;
                case 2:
                    key = source.ReadInt32();
                    break;
                case 3:
                    key = source.ReadInt64();
                    break;
                default:
                    key = source.ReadString();
                    break;
            }
            return timestamp == int.MaxValue ? new DefaultId(key, classId) : new TimestampedDefaultId(key, classId, timestamp);
        }

        /// <summary>Ids are equal when class and key are equal.</summary>
        public override bool Equals(object obj)
        {
            return obj is ObjectId other && other.ClassId == ClassId && other.Timestamp == Timestamp && Equals(other.Key, Key);
        }

        /// <summary>Hash of class and key.</summary>
        public override int GetHashCode()
        {
            return (Key?.GetHashCode() ?? 0) ^ ClassId;
        }
    }
}
