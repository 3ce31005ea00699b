namespace Eco.DataRepresentation
{
    using System;

    /// <summary>The id of an object as it was at a given version.</summary>
    [Serializable]
    public class TimestampedDefaultId : DefaultId
    {
        private readonly int timestamp;

        /// <summary>Sets key, class and version.</summary>
        public TimestampedDefaultId(object key, int classId, int timestamp) : base(key, classId)
        {
            this.timestamp = timestamp;
        }

        /// <summary>The version.</summary>
        public override int Timestamp => timestamp;
    }
}
