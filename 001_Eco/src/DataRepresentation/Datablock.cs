namespace Eco.DataRepresentation
{
    using System;
    using System.Collections.Generic;

    /// <summary>Object contents exchanged with persistence, by id.</summary>
    [Serializable]
    public class Datablock
    {
        private readonly Dictionary<ObjectId, ObjectContents> contents = new Dictionary<ObjectId, ObjectContents>();

        /// <summary>The contents for the id, added when absent.</summary>
        public ObjectContents GetEnsuredObjectContents(ObjectId id)
        {
            if (!contents.TryGetValue(id, out ObjectContents result))
            {
                result = new ObjectContents(id);
                contents.Add(id, result);
            }
            return result;
        }

        /// <summary>All contents.</summary>
        public ICollection<ObjectContents> AllContents => contents.Values;
    }
}
