namespace Eco.Core.Serialization.Migrations
{
    using System;
    using Eco.Core.Serialization.DataStore;

    /// <summary>Supplies a record that the save lacks from what an older save stored in its place.</summary>
    public interface IDataStoreMigration
    {
        /// <summary>
        /// Called when a record of <paramref name="type"/> is missing from the save; reads older records through
        /// <paramref name="dataStore"/> and hands each object it makes to <paramref name="onLoad"/> with the key it now belongs under.
        /// </summary>
        void Migrate(ExclusiveAccess dataStore, Type type, Action<object, string> onLoad);
    }
}
