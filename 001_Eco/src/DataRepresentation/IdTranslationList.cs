namespace Eco.DataRepresentation
{
    using System;
    using System.Collections.Generic;

    /// <summary>Pairs of old (temporary) and new (stored) ids, plus the version an update produced.</summary>
    [Serializable]
    public class IdTranslationList
    {
        private readonly Dictionary<ObjectId, ObjectId> translations = new Dictionary<ObjectId, ObjectId>();

        /// <summary>The version written by the update; -1 when none.</summary>
        public long Timestamp { get; set; } = -1;

        /// <summary>Records a translation.</summary>
        public void Add(ObjectId oldId, ObjectId newId)
        {
            translations[oldId] = newId;
        }

        /// <summary>The new id for an old one, or the old one when not translated.</summary>
        public ObjectId Translate(ObjectId oldId)
        {
            return oldId != null && translations.TryGetValue(oldId, out ObjectId newId) ? newId : oldId;
        }

        /// <summary>The timestamp the update gave the object with this old id, or -1 when it saved no such object.</summary>
        public long TranslateTimestamp(ObjectId oldId)
        {
            return oldId != null && translations.ContainsKey(oldId) ? Timestamp : -1;
        }

        public IEnumerable<KeyValuePair<ObjectId, ObjectId>> Translations => translations;
    }
}
