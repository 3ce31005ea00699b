namespace Eco.Framework.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Framework;
    using Eco.Internal;
    using Eco.Persistence;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;
    using Xunit;

    /// <summary>Objects saved from one cache are fetched, with their links, into another.</summary>
    public class PersistenceTests
    {
        /// <summary>Storage kept in memory: rows of member values by stored id.</summary>
        private sealed class MemoryMapper : IPersistenceMapper
        {
            private readonly Dictionary<ObjectId, ObjectContents> rows = new Dictionary<ObjectId, ObjectContents>();
            private int nextKey = 1;

            public bool SupportsSync => false;

            public SyncVersion CurrentSyncVersion => null;

            public void Fetch(ObjectIdList ids, out Datablock datablock, int[] memberIds, FetchStrategy fetchStrategy)
            {
                datablock = new Datablock();
                foreach (ObjectId id in ids)
                {
                    ObjectContents row = rows[id];
                    ObjectContents contents = datablock.GetEnsuredObjectContents(id);
                    contents.ExistenceState = row.ExistenceState;
                    for (int i = 0; i < 16; i++)
                    {
                        if (row.HasMember(i))
                        {
                            contents.SetMember(i, row.GetMember(i));
                        }
                    }
                }
            }

            public void Update(Datablock datablock, OptimisticLockingPrecondition precondition, out IdTranslationList translationList, out int timestamp, out SyncVersion syncVersion, out UpdateResult result)
            {
                translationList = new IdTranslationList { Timestamp = 1 };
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
                    if (!rows.TryGetValue(id, out ObjectContents row))
                    {
                        row = new ObjectContents(id) { ExistenceState = Eco.DataRepresentation.ExistenceState.esExists };
                        rows.Add(id, row);
                    }
                    for (int i = 0; i < 16; i++)
                    {
                        if (contents.HasMember(i))
                        {
                            object value = contents.GetMember(i);
                            row.SetMember(i, value is SingleAssociationEnd end ? new SingleAssociationEnd(translationList.Translate(end.Id), end.OrderNo) : value);
                        }
                    }
                }
                timestamp = 1;
                syncVersion = null;
                result = new UpdateResult();
            }

            public void FetchIDListWithCondition(AbstractCondition condition, out ObjectIdList ids, int maxResults, int offset) => throw new NotSupportedException();

            public void GetChangesSince(SyncVersion version, ICollection ignoredVersions, out DBChangeCollection changes, out SyncVersion currentVersion) => throw new NotSupportedException();

            public void TimeForVersion(int version, out DateTime time) => throw new NotSupportedException();

            public void VersionForTime(DateTime time, out int version) => throw new NotSupportedException();
        }

        [Fact]
        public void SavedObjectsAreFetchedIntoAnotherCache()
        {
            EcoTypeSystem model = new ReflectionReader().Convert(typeof(ReflectionReaderTests.LibrarySpace));
            var mapper = new MemoryMapper();
            var bookClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Book));
            var shelfClass = (IClass)model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf));
            IStructuralFeature state = bookClass.AllStructuralFeatures.GetItemByName("State");
            IStructuralFeature shelfOfBook = bookClass.AllStructuralFeatures.GetItemByName("Shelf");
            (CacheImpl first, TBoldSystemPersistenceHandler firstHandler) = Space(model, mapper);
            Locator shelf = first.CreateNewObject(shelfClass);
            Locator book = first.CreateNewObject(bookClass);
            first.SetCurrentValue(book, state, "Out");
            first.SetCurrentValue(book, shelfOfBook, shelf);

            firstHandler.UpdateDatabaseWithList(shelf, book);

            ObjectId bookId = first.GetIdByLocator(book);
            Assert.True(bookId.IsStorable);
            Assert.Equal(PersistenceState.Current, first.GetMemberPersistenceState(book, state));
            (CacheImpl second, TBoldSystemPersistenceHandler secondHandler) = Space(model, mapper);
            Locator fetched = second.GetEnsuredLocatorById(bookId);
            secondHandler.Fetch(new[] { fetched }, new int[0], FetchStrategy.fsEager);
            Assert.Equal("Out", second.GetCurrentValue(fetched, state));
            Assert.Equal(first.GetIdByLocator(shelf), second.GetIdByLocator((Locator)second.GetCurrentValue(fetched, shelfOfBook)));
        }

        private static (CacheImpl, TBoldSystemPersistenceHandler) Space(EcoTypeSystem model, IPersistenceMapper mapper)
        {
            var factory = new DefaultLocatorFactoryImpl();
            var cache = new CacheImpl(model, model.TopSortedClasses, factory.CreateLocator) { Persistent = true };
            factory.Owner = new DefaultFrontsidePolicy(cache, model, new EcoServiceProvider());
            var handler = new TBoldSystemPersistenceHandler(model)
            {
                Cache = cache,
                PersistenceMapper = mapper,
                FetchHandler = new TBoldFetchedBlockHandler { Cache = cache },
            };
            return (cache, handler);
        }
    }
}
