namespace Eco.DataRepresentation
{
    using System;
    using System.Collections.Generic;

    /// <summary>The stored values of one object: its id, version, existence and members by index.</summary>
    [Serializable]
    public class ObjectContents
    {
        private readonly Dictionary<int, object> members = new Dictionary<int, object>();

        /// <summary>Creates empty contents for an object.</summary>
        public ObjectContents(ObjectId objectId)
        {
            ObjectId = objectId;
        }

        /// <summary>The object's id.</summary>
        public ObjectId ObjectId { get; }

        /// <summary>The object's version.</summary>
        public int Timestamp { get; set; }

        /// <summary>Whether the object exists.</summary>
        public ExistenceState ExistenceState { get; set; }

        /// <summary>Sets the value of a member.</summary>
        public void SetMember(int index, object value)
        {
            members[index] = value;
        }

        /// <summary>Whether a value was given for the member.</summary>
        public bool HasMember(int index)
        {
            return members.ContainsKey(index);
        }

        /// <summary>The indexes of the members that were given values.</summary>
        public IEnumerable<int> MemberIndexes => members.Keys;

        /// <summary>The value of a member, or null.</summary>
        public object GetMember(int index)
        {
            members.TryGetValue(index, out object value);
            return value;
        }
    }
}
