namespace Eco.Core.Plugins
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Serialization;
    using Eco.Core.Serialization.DataStore;
    using Eco.Core.Serialization.Migrations;
    using Eco.Shared.Utils;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// The world save: each stored object is a JSON file Storage/{key}.json in the run folder.
    /// Objects are loaded by key, marked dirty when they change, and written when the server saves.
    /// Saving stays locked until the server has started, so a failed start never overwrites the save.
    /// </summary>
    public class StorageManager : Singleton<StorageManager>
    {
        public const string StorageFolder = "Storage";

        /// <summary>The record naming the version the save was written with.</summary>
        public const string VersionKey = "SaveVersion";

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto, ObjectCreationHandling = ObjectCreationHandling.Replace,
            ContractResolver = new MemberwiseContractResolver(), SerializationBinder = new MigrationBinder(),
        };

        readonly Dictionary<object, string> keys = new Dictionary<object, string>();
        readonly HashSet<object> dirty = new HashSet<object>();
        readonly object saving = new object();
        bool locked = true;

        public static StorageConfig Config => Obj.config.Config;
        readonly PluginConfig<StorageConfig> config = new PluginConfig<StorageConfig>("Storage");

        /// <summary>Reads the version of the save: a save without one predates versions, no save at all is of this build.</summary>
        public StorageManager()
        {
            if (Exists(VersionKey)) EcoSerializer.SaveVersion = (double)Read(VersionKey, typeof(double));
            else if (Directory.Exists(StorageFolder) && Directory.GetFiles(StorageFolder, "*.json").Any()) EcoSerializer.SaveVersion = 0;
        }

        /// <summary>
        /// Loads the object stored under <paramref name="key"/>. When the save has none, the migrations that apply to the
        /// save may supply it from older records, handed back under this key or as the default record of <typeparamref name="T"/>;
        /// otherwise it is created, by <paramref name="create"/> when given.
        /// </summary>
        public static T LoadOrCreate<T>(string key, Func<T> create = null) where T : class, new()
        {
            var obj = (T)Read(key, typeof(T));
            if (obj == null)
            {
                var access = new ExclusiveAccess();
                foreach (var migration in EcoSerializer.Migrations<IDataStoreMigration>())
                    migration.Migrate(access, typeof(T), (migrated, migratedKey) => { if ((migratedKey == key || migratedKey == ExclusiveAccess.DefaultRecord) && migrated is T found) obj = found; });
            }
            obj ??= create?.Invoke() ?? new T();
            lock (Obj.keys) Obj.keys[obj] = key;
            return obj;
        }

        /// <summary>The record under <paramref name="key"/> read as <paramref name="type"/>, or null when the save has none.</summary>
        public static object Read(string key, Type type) => File.Exists(PathOf(key)) ? JsonConvert.DeserializeObject(File.ReadAllText(PathOf(key)), type, Settings) : null;

        /// <summary>Whether something is stored under <paramref name="key"/>.</summary>
        public static bool Exists(string key) => File.Exists(PathOf(key));

        /// <summary>Marks an object to be written at the next save; one never loaded is stored under its type's name.</summary>
        public void MarkDirty(object obj)
        {
            lock (this.keys)
            {
                if (!this.keys.ContainsKey(obj)) this.keys[obj] = obj.GetType().Name;
                this.dirty.Add(obj);
            }
        }

        /// <summary>Allows saving from now on, then saves.</summary>
        public static Task UnlockSaveAndFlushAsync()
        {
            Obj.locked = false;
            return SaveAndFlushAsync();
        }

        /// <summary>Lets every plugin hand over its data, then writes what is dirty.</summary>
        public static Task SaveAndFlushAsync() => Task.Run(() =>
        {
            var storage = Obj;
            if (storage == null || storage.locked) return;
            // One save at a time: the periodic save may still run when the stop's save begins.
            lock (storage.saving)
            {
                PluginManager.Obj?.ForEach(plugin => (plugin as ISaveablePlugin)?.SaveAll());
                // The first save over an older save rewrites every loaded record, so none keeps a form only a migration reads.
                var upgrade = EcoSerializer.IsOlderVersion(EcoSerializer.CurrentVersion);
                KeyValuePair<object, string>[] toWrite;
                lock (storage.keys)
                {
                    toWrite = (upgrade ? storage.keys.Keys : (IEnumerable<object>)storage.dirty).Select(obj => new KeyValuePair<object, string>(obj, storage.keys[obj])).ToArray();
                    storage.dirty.Clear();
                }
                Directory.CreateDirectory(StorageFolder);
                toWrite = toWrite.Append(new KeyValuePair<object, string>(EcoSerializer.CurrentVersion, VersionKey)).ToArray();
                foreach (var entry in toWrite)
                {
                    var temp = PathOf(entry.Value) + ".tmp";
                    // Under the lock that Singleton.Modify takes, so a record is not written while its owner changes it.
                    string json;
                    lock (entry.Key) json = JsonConvert.SerializeObject(entry.Key, Formatting.Indented, Settings);
                    File.WriteAllText(temp, json);
                    if (File.Exists(PathOf(entry.Value))) File.Delete(PathOf(entry.Value));
                    File.Move(temp, PathOf(entry.Value));
                }
                EcoSerializer.SaveVersion = EcoSerializer.CurrentVersion;
            }
        });

        static string PathOf(string key) => Path.Combine(StorageFolder, key + ".json");

        /// <summary>
        /// Writes a class that the settings grid expands (its TypeConverter is an ExpandableObjectConverter) member by member;
        /// Json.NET would otherwise write only its ToString text, which cannot be read back.
        /// </summary>
        class MemberwiseContractResolver : SaveContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                var contract = base.CreateContract(objectType);
                return contract is JsonStringContract && System.ComponentModel.TypeDescriptor.GetConverter(objectType) is System.ComponentModel.ExpandableObjectConverter ? this.CreateObjectContract(objectType) : contract;
            }
        }
    }
}
