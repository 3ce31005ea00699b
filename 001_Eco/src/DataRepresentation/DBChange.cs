namespace Eco.DataRepresentation
{
    using System;

    /// <summary>One change made to the database by another client.</summary>
    [Serializable]
    public class DBChange
    {
        /// <summary>Kinds of change.</summary>
        public enum ChangeKind
        {
            /// <summary>The object was created.</summary>
            tck_CreatedObject,
            /// <summary>The object was deleted.</summary>
            tck_DeletedObject,
            /// <summary>Some members of the object changed.</summary>
            tck_ChangedObject,
            /// <summary>The whole object changed.</summary>
            tck_UpdatedObject,
        }

        /// <summary>Sets the change.</summary>
        public DBChange(ObjectId objectId, ChangeKind kind, int[] memberIds)
        {
            ObjectId = objectId;
            Kind = kind;
            MemberIds = memberIds;
        }

        /// <summary>The object changed.</summary>
        public ObjectId ObjectId { get; }

        /// <summary>The kind of change.</summary>
        public ChangeKind Kind { get; }

        /// <summary>The members changed, or null for all.</summary>
        public int[] MemberIds { get; }
    }
}
