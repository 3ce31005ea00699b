namespace Eco.MemoryPersistenceMapper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.DataRepresentation;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.Persistence;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;

    /// <summary>
    /// A store kept in memory: the members of each object by its key, the timestamp of the save that
    /// last wrote it, and a log of the changes of every save.
    /// </summary>
    public class MemoryMapper : IPersistenceMapper
    {
        private readonly Dictionary<object, ObjectContents> rows = new Dictionary<object, ObjectContents>();
        private readonly List<KeyValuePair<int, DBChange>> changeLog = new List<KeyValuePair<int, DBChange>>();
        private readonly List<DateTime> saveTimes = new List<DateTime> { DateTime.Now };
        private readonly EcoTypeSystem model;
        private int nextKey = 1;

        /// <summary>A store for objects of the model; the model tells which stored single ends make up a multi end.</summary>
        public MemoryMapper(EcoTypeSystem model)
        {
            this.model = model;
        }

        /// <summary>The timestamp of the latest save.</summary>
        public int Timestamp => saveTimes.Count - 1;

        /// <summary>Changes of others are seen by fetching again; the change log is read through GetChangesSince.</summary>
        public bool SupportsSync => false;

        /// <summary>The timestamp of the latest save, as a version.</summary>
        public SyncVersion CurrentSyncVersion => new SyncVersion(Timestamp);

        /// <summary>The stored objects.</summary>
        public IEnumerable<ObjectContents> Objects => rows.Values;

        /// <summary>Reads the stored members of the objects; an object not stored comes back deleted.</summary>
        public void Fetch(ObjectIdList ids, out Datablock datablock, int[] memberIds, FetchStrategy fetchStrategy)
        {
            datablock = new Datablock();
            foreach (ObjectId id in ids)
            {
                ObjectContents contents = datablock.GetEnsuredObjectContents(id);
                if (!rows.TryGetValue(id.Key, out ObjectContents row))
                {
                    contents.ExistenceState = ExistenceState.esDeleted;
                    continue;
                }
                contents.ExistenceState = ExistenceState.esExists;
                contents.Timestamp = row.Timestamp;
                foreach (int i in row.MemberIndexes)
                {
                    if (memberIds == null || memberIds.Length == 0 || Array.IndexOf(memberIds, i) >= 0)
                    {
                        contents.SetMember(i, row.GetMember(i));
                    }
                }
                IStructuralFeatureCollection features = ClassOf(id).AllStructuralFeatures;
                foreach (int i in memberIds ?? new int[0])
                {
                    if (!row.HasMember(i) && features[i] is IAssociationEnd end && !end.Multiplicity.IsSingle)
                    {
                        contents.SetMember(i, new MultiAssociationEnd(LinkedTo(id, end.OppositeEnd)));
                    }
                }
            }
        }

        /// <summary>
        /// Writes new, changed and deleted objects under a new timestamp. When a member the precondition
        /// expects holds another value in the store, or an expected object is gone, nothing is written
        /// and the result lists the stored contents that conflict.
        /// </summary>
        public void Update(Datablock datablock, OptimisticLockingPrecondition precondition, out IdTranslationList translationList, out int timestamp, out SyncVersion syncVersion, out UpdateResult result)
        {
            var conflicts = new List<ObjectContents>();
            foreach (ObjectContents expected in precondition?.Datablock.AllContents ?? new ObjectContents[0])
            {
                if (!rows.TryGetValue(expected.ObjectId.Key, out ObjectContents row))
                {
                    conflicts.Add(new ObjectContents(expected.ObjectId) { ExistenceState = ExistenceState.esDeleted });
                    continue;
                }
                foreach (int i in expected.MemberIndexes)
                {
                    if (row.HasMember(i) && !Same(expected.GetMember(i), row.GetMember(i)))
                    {
                        conflicts.Add(row);
                        break;
                    }
                }
            }
            translationList = new IdTranslationList();
            syncVersion = SyncVersion.None;
            timestamp = Timestamp;
            if (conflicts.Count > 0)
            {
                result = new OptimisticLockingResult(conflicts);
                return;
            }
            timestamp = saveTimes.Count;
            saveTimes.Add(DateTime.Now);
            translationList.Timestamp = timestamp;
            foreach (ObjectContents contents in datablock.AllContents)
            {
                if (!contents.ObjectId.IsStorable)
                {
                    translationList.Add(contents.ObjectId, new DefaultId(nextKey++, contents.ObjectId.ClassId));
                }
            }
            foreach (ObjectContents contents in datablock.AllContents)
            {
                ObjectId id = translationList.Translate(contents.ObjectId);
                if (contents.ExistenceState == ExistenceState.esDeleted)
                {
                    rows.Remove(id.Key);
                    Log(timestamp, id, DBChange.ChangeKind.tck_DeletedObject, null);
                    continue;
                }
                DBChange.ChangeKind kind = DBChange.ChangeKind.tck_ChangedObject;
                if (!rows.TryGetValue(id.Key, out ObjectContents row))
                {
                    row = new ObjectContents(id) { ExistenceState = ExistenceState.esExists };
                    rows.Add(id.Key, row);
                    kind = DBChange.ChangeKind.tck_CreatedObject;
                }
                row.Timestamp = timestamp;
                var changed = new List<int>();
                foreach (int i in contents.MemberIndexes)
                {
                    object value = contents.GetMember(i);
                    if (value is MultiAssociationEnd)
                    {
                        // A multi end is kept as the single ends at its other side.
                        continue;
                    }
                    row.SetMember(i, value is SingleAssociationEnd end ? new SingleAssociationEnd(end.Id == null ? null : translationList.Translate(end.Id), end.OrderNo) : value);
                    changed.Add(i);
                }
                Log(timestamp, id, kind, changed.ToArray());
            }
            syncVersion = new SyncVersion(timestamp);
            result = new UpdateResult();
        }

        /// <summary>
        /// The ids of the stored objects the condition's expression gives, evaluated on the stored
        /// members, from offset, at most maxResults (-1: all).
        /// </summary>
        public void FetchIDListWithCondition(AbstractCondition condition, out ObjectIdList ids, int maxResults, int offset)
        {
            var ocl = condition as TBoldOclCondition;
            if (ocl == null)
            {
                throw new NotSupportedException(condition?.GetType().Name);
            }
            ids = new ObjectIdList();
            object result = new StoredConditionEvaluator(this).Evaluate(ocl.RootNode);
            int skipped = 0;
            foreach (object item in result as IEnumerable<object> ?? new[] { result })
            {
                if (!(item is ObjectContents row) || skipped++ < offset)
                {
                    continue;
                }
                if (maxResults >= 0 && ids.Count >= maxResults)
                {
                    break;
                }
                ids.Add(row.ObjectId);
            }
        }

        /// <summary>The changes logged after the version, leaving out the saves whose versions are ignored.</summary>
        public void GetChangesSince(SyncVersion version, ICollection ignoredVersions, out DBChangeCollection changes, out SyncVersion currentVersion)
        {
            var ignored = new HashSet<long>();
            foreach (SyncVersion v in ignoredVersions ?? new SyncVersion[0])
            {
                ignored.Add(v.Version);
            }
            changes = new DBChangeCollection();
            foreach (KeyValuePair<int, DBChange> entry in changeLog)
            {
                if (entry.Key > (version?.Version ?? -1) && !ignored.Contains(entry.Key))
                {
                    changes.Add(entry.Value);
                }
            }
            currentVersion = CurrentSyncVersion;
        }

        /// <summary>When the save with the timestamp was made.</summary>
        public void TimeForVersion(int version, out DateTime time)
        {
            time = saveTimes[Math.Max(0, Math.Min(version, Timestamp))];
        }

        /// <summary>The timestamp of the latest save made at or before the time.</summary>
        public void VersionForTime(DateTime time, out int version)
        {
            version = 0;
            while (version < Timestamp && saveTimes[version + 1] <= time)
            {
                version++;
            }
        }

        /// <summary>The stored row of an object, or null when it is not stored.</summary>
        internal ObjectContents Row(ObjectId id)
        {
            return id != null && rows.TryGetValue(id.Key, out ObjectContents row) ? row : null;
        }

        /// <summary>The stored objects of a class and its subclasses.</summary>
        internal List<object> AllOf(IClass umlClass)
        {
            return rows.Values.Where(r => ClassOf(r.ObjectId).ConformsTo(umlClass)).OrderBy(r => r.ObjectId.Key).Cast<object>().ToList();
        }

        /// <summary>The value of a stored member: objects as their rows, a multi end as the rows linked to the object.</summary>
        internal object MemberValue(ObjectContents row, int index)
        {
            IStructuralFeature feature = ClassOf(row.ObjectId).AllStructuralFeatures[index];
            if (feature is IAssociationEnd end && !end.Multiplicity.IsSingle && !row.HasMember(index))
            {
                return LinkedTo(row.ObjectId, end.OppositeEnd).Cast<ObjectId>().Select(Row).Cast<object>().ToList();
            }
            object value = row.GetMember(index);
            return value is SingleAssociationEnd single ? Row(single.Id) : value;
        }

        /// <summary>The class with the model's index.</summary>
        internal IClass ClassAt(int topSortedIndex)
        {
            return (IClass)model.TopSortedClasses[topSortedIndex];
        }

        private IClass ClassOf(ObjectId id)
        {
            return (IClass)model.TopSortedClasses[id.ClassId];
        }

        /// <summary>The stored objects whose single end (the opposite of a multi end) points at the object, in their order.</summary>
        private ObjectIdList LinkedTo(ObjectId id, IAssociationEnd opposite)
        {
            var linked = new List<KeyValuePair<int, ObjectId>>();
            foreach (ObjectContents row in rows.Values)
            {
                if (ClassOf(row.ObjectId).ConformsTo(opposite.Owner) && row.GetMember(opposite.IndexInAllStructuralFeatures) is SingleAssociationEnd end && Equals(end.Id?.Key, id.Key))
                {
                    linked.Add(new KeyValuePair<int, ObjectId>(end.OrderNo, row.ObjectId));
                }
            }
            var ids = new ObjectIdList();
            foreach (KeyValuePair<int, ObjectId> entry in linked.OrderBy(e => e.Key))
            {
                ids.Add(entry.Value);
            }
            return ids;
        }

        private static bool Same(object expected, object stored)
        {
            if (expected is SingleAssociationEnd a)
            {
                return Equals(a.Id?.Key, (stored as SingleAssociationEnd)?.Id?.Key);
            }
            return Equals(expected, stored);
        }

        private void Log(int timestamp, ObjectId id, DBChange.ChangeKind kind, int[] members)
        {
            changeLog.Add(new KeyValuePair<int, DBChange>(timestamp, new DBChange(id, kind, members)));
        }
    }
}
