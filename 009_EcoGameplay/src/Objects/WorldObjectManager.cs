namespace Eco.Gameplay.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Quaternion = Eco.Shared.Math.Quaternion;

    /// <summary>The world objects that stand in the world, by id.</summary>
    public static class WorldObjectManager
    {
        static readonly Dictionary<int, WorldObject> objects = new Dictionary<int, WorldObject>();
        static int lastId;

        public static IEnumerable<WorldObject> All { get { lock (objects) return objects.Values.ToArray(); } }

        public static WorldObject TryGetObject(int id) { lock (objects) return objects.TryGetValue(id, out var obj) ? obj : null; }

        /// <summary>The objects whose position lies in the block at <paramref name="position"/>.</summary>
        public static IEnumerable<WorldObject> ObjectsAt(Vector3i position) => All.Where(obj => obj.Position3i.Equals(position));

        /// <summary>Places a new object of the type at the position without checking the ground, owned by <paramref name="owner"/>.</summary>
        public static WorldObject ForceAdd(Type type, User owner, Vector3i position, Quaternion rotation)
        {
            if (!typeof(WorldObject).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException(Localizer.Do($"{type.Name} is no world object."));
            var obj = (WorldObject)Activator.CreateInstance(type);
            obj.Position = new Vector3(position.x, position.y, position.z);
            obj.Rotation = rotation;
            obj.Claim(owner);
            lock (objects)
            {
                obj.ID = ++lastId;
                objects[obj.ID] = obj;
            }
            obj.Place(owner);
            Log.Debug($"{owner?.Name} placed {obj} at {position}");
            return obj;
        }

        internal static void Remove(WorldObject obj) { lock (objects) objects.Remove(obj.ID); }
    }
}
