namespace Eco.Gameplay.Utils
{
    using System;
    using System.Linq;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Property;
    using Eco.Shared.Math;
    using Quaternion = Eco.Shared.Math.Quaternion;

    /// <summary>Places world objects for tests and admins, with what they need around them.</summary>
    public static class WorldObjectDebugUtil
    {
        /// <summary>Places an object of the type at the position for <paramref name="user"/>.</summary>
        public static WorldObject Spawn(Type type, User user, Vector3i position) => WorldObjectManager.ForceAdd(type, user, position, Quaternion.Identity);

        /// <summary>Places the object named <paramref name="objectName"/> (a world-object class name) for <paramref name="user"/>, who also claims the plot it stands on when it is free.</summary>
        public static WorldObject SpawnAndClaim(string objectName, User user, Vector3i position)
        {
            var type = WorldObjectManager.GetTypeByName(objectName) ?? throw new ArgumentException($"There is no world object called {objectName}.");
            var obj = Spawn(type, user, position);
            PropertyCommands.TryClaim(user, position.XZ.ToPlotPos());
            return obj;
        }

        /// <summary>As <see cref="SpawnAndClaim(string, User, Vector3i)"/>, giving the object's component of the type.</summary>
        public static T SpawnAndClaim<T>(string objectName, User user, Vector3i position) where T : WorldObjectComponent => SpawnAndClaim(objectName, user, position).GetComponent<T>();

        /// <summary>Places a chest beside the object, owned by the object's owner, and gives its storage.</summary>
        public static StorageComponent AddStorageForObject(this WorldObject obj) =>
            Spawn(WorldObjectManager.GetTypeByName("StorageChestObject"), obj.Owners, obj.Position3i + Vector3i.Right * 2).GetComponent<StorageComponent>();

        /// <summary>Places a work order of <paramref name="quantity"/> for one of the items the object's crafting table makes, for its owner, into <paramref name="storage"/>.</summary>
        public static WorkOrder AddWorkOrderForObject(this WorldObject obj, StorageComponent storage, int quantity)
        {
            var crafting = obj.GetComponent<CraftingComponent>() ?? throw new ArgumentException($"{obj} is no crafting table.");
            var recipe = crafting.Recipes[Eco.Shared.Utils.RandomUtil.Range(0, crafting.Recipes.Count - 1)];
            return crafting.AddWorkOrder(obj.Owners, recipe, quantity, storage);
        }
    }
}
