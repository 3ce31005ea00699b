namespace Eco.DataRepresentation
{
    using System;

    /// <summary>The id of the current version of an object.</summary>
    [Serializable]
    public class DefaultId : ObjectId
    {
        /// <summary>Sets key and class.</summary>
        public DefaultId(object key, int classId) : base(key, classId)
        {
        }
    }
}
