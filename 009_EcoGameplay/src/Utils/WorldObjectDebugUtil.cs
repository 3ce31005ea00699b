namespace Eco.Gameplay.Utils
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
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

        /// <summary>Places an object of the type on the ground of the column for <paramref name="user"/>.</summary>
        public static WorldObject Spawn(Type type, User user, Vector2i column) => Spawn(type, user, World.World.GetTopGroundPos(column) + Vector3i.Up);

        /// <summary>
        /// Levels a <paramref name="size"/> area from <paramref name="corner"/> (x, z) so its top layer, at the height under
        /// <paramref name="corner"/>, is of <paramref name="blockType"/>, with nothing above and no holes below.
        /// </summary>
        public static void LevelTerrain(Vector2i size, Vector3i corner, Type blockType)
        {
            var groundY = corner.y - 1;
            for (var x = corner.x; x < corner.x + size.x; x++)
                for (var z = corner.z; z < corner.z + size.y; z++)
                {
                    var column = new Vector2i(x, z);
                    for (var y = World.World.GetTopBlockY(column); y > groundY; y--) World.World.DeleteBlock(new Vector3i(x, y, z));
                    for (var y = Math.Max(0, World.World.GetTopBlockY(column) + 1); y < groundY; y++) World.World.SetBlock(blockType, new Vector3i(x, y, z));
                    World.World.SetBlock(blockType, new Vector3i(x, groundY, z));
                }
        }

        /// <inheritdoc cref="LevelTerrain"/>
        public static Task LevelTerrainAsync(Vector2i size, Vector3i corner, Type blockType, Player player) => Task.Run(() =>
        {
            LevelTerrain(size, corner, blockType);
            player?.MsgLoc($"Levelled {size.x} x {size.y} of {blockType.Name}.");
        });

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
            var recipe = crafting.Recipes[Eco.Shared.Utils.RandomUtil.Range(0, crafting.Recipes.Count)];
            return crafting.AddWorkOrder(obj.Owners, recipe, quantity, storage);
        }
    }
}
