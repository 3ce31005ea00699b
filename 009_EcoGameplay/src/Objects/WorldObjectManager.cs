/*
 * Keeps the world objects standing in the world in a static dictionary keyed by id and guarded by
 * a lock. The constructor loads the saved records and registers this instance as the
 * IWorldObjectManager service. Initialize then rebuilds each saved object through Add with its
 * stored id, so ids survive a restart. ForceAdd passes id 0, which makes Add hand out the next
 * free id. SaveAll rebuilds the records from the live objects, and WorldObject.Destroy calls
 * Remove to take an object out of the dictionary.
 */
namespace Eco.Gameplay.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Core.Utils;
    using Eco.Gameplay.Players;
    using Eco.Shared.IoC;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Quaternion = Eco.Shared.Math.Quaternion;

    /// <summary>The world objects that stand in the world, by id; saved with the world under Storage/WorldObjects.json and placed again at start.</summary>
    public class WorldObjectManager : IWorldObjectManager, IServerPlugin, IInitializablePlugin, ISaveablePlugin
    {
        public const string StorageKey = "WorldObjects";

        /// <summary>What is saved of one world object: its kind, where it stands and who owns it.</summary>
        public class SavedWorldObject
        {
            public string Type { get; set; }
            public int ID { get; set; }
            public Vector3 Position { get; set; }
            public Quaternion Rotation { get; set; }
            public int? OwnerId { get; set; }
            public int? CreatorId { get; set; }
        }

        static readonly Dictionary<int, WorldObject> objects = new Dictionary<int, WorldObject>();
        static int lastId;
        readonly List<SavedWorldObject> saved;

        public WorldObjectManager()
        {
            this.saved = StorageManager.LoadOrCreate<List<SavedWorldObject>>(StorageKey);
            ServiceHolder<IWorldObjectManager>.Obj = this;
            Simulation.PlantSim.Create = (species, position) => new Plants.DamageablePlant(species, position);
        }

        /// <summary>
        /// Built on first use from assemblies whose name starts with "Eco"; when an assembly fails
        /// to load in part, its loadable types are kept. Types are grouped by short name and only
        /// the first of each name is kept, looked up ignoring case.
        /// </summary>
        static readonly Lazy<Dictionary<string, Type>> Types = new Lazy<Dictionary<string, Type>>(() => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetName().Name.StartsWith("Eco", StringComparison.Ordinal))
            .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
            .Where(t => typeof(WorldObject).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase));

        public IReadOnlyDictionary<string, Type> AllWorldObjectTypes => Types.Value;

        /// <summary>The world-object class with the name, in any case; null when there is none.</summary>
        public static Type GetTypeByName(string name) => Types.Value.TryGetValue(name, out var type) ? type : null;

        /// <summary>
        /// Counts a snapshot of the live objects, not the saved records.
        /// </summary>
        public string GetStatus()   => Localizer.Do($"{All.Count()} world objects.");
        public string GetCategory() => Localizer.DoStr("Gameplay");

        /// <summary>Places the saved objects again.</summary>
        public void Initialize(TimedTask timer)
        {
            foreach (var record in this.saved)
            {
                var type = this.AllWorldObjectTypes.TryGetValue(record.Type, out var found) ? found : null;
                // A record whose type is unknown or abstract is skipped, and it is left out when
                // the next SaveAll rebuilds the list.
                if (type == null || type.IsAbstract) { Log.WriteWarningLine(Localizer.Do($"Saved world object {record.ID} is of the unknown type {record.Type}.")); continue; }
                // Yields null for a null id or an id no user has.
                User Find(int? id) => id == null ? null : UserManager.Users.FirstOrDefault(u => u.Id == id);
                Add((WorldObject)Activator.CreateInstance(type), Find(record.CreatorId), Find(record.OwnerId), record.Position, record.Rotation, record.ID);
            }
        }

        public void SaveAll()
        {
            lock (this.saved)
            {
                this.saved.Clear();
                // Types are saved by short name, which matches how Types is keyed for reloading.
                this.saved.AddRange(All.Select(obj => new SavedWorldObject { Type = obj.GetType().Name, ID = obj.ID, Position = obj.Position, Rotation = obj.Rotation, OwnerId = obj.Owners?.Id, CreatorId = obj.Creator?.Id }));
                StorageManager.Obj.MarkDirty(this.saved);
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate while objects are added or
        /// removed.
        /// </summary>
        public static IEnumerable<WorldObject> All { get { lock (objects) return objects.Values.ToArray(); } }

        public static WorldObject TryGetObject(int id) { lock (objects) return objects.TryGetValue(id, out var obj) ? obj : null; }

        /// <summary>The objects whose position lies in the block at <paramref name="position"/>.</summary>
        public static IEnumerable<WorldObject> ObjectsAt(Vector3i position) => All.Where(obj => obj.Position3i.Equals(position));

        /// <summary>Places a new object of the type at the position without checking the ground, owned by <paramref name="owner"/>.</summary>
        public static WorldObject ForceAdd(Type type, User owner, Vector3i position, Quaternion rotation)
        {
            // Rejects a type that is not a world object, or is abstract, before creating any
            // instance.
            if (!typeof(WorldObject).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException(Localizer.Do($"{type.Name} is no world object."));
            // The owner is also recorded as creator, and the block position becomes the block's
            // corner in world coordinates.
            var obj = Add((WorldObject)Activator.CreateInstance(type), owner, owner, new Vector3(position.x, position.y, position.z), rotation, 0);
            Log.Debug($"{owner?.Name} placed {obj} at {position}");
            return obj;
        }

        static WorldObject Add(WorldObject obj, User creator, User owner, Vector3 position, Quaternion rotation, int id)
        {
            obj.Position = position;
            obj.Rotation = rotation;
            obj.Claim(owner);
            lock (objects)
            {
                // For example, with lastId 7 a new object gets 8; a loaded object with id 12 keeps
                // 12 and raises lastId, so the next new one gets 13. A repeated id replaces the
                // earlier entry.
                obj.ID = id > 0 ? id : ++lastId;
                lastId = Math.Max(lastId, obj.ID);
                objects[obj.ID] = obj;
            }
            // Runs outside the lock, once the object is already findable by id, so component
            // initialization can look it up.
            obj.Place(creator);
            return obj;
        }

        /// <summary>
        /// lastId is not lowered, so new objects never reuse a removed id.
        /// </summary>
        internal static void Remove(WorldObject obj) { lock (objects) objects.Remove(obj.ID); }
    }
}
