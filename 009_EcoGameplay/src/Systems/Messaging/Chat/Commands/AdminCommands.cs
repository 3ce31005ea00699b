namespace Eco.Gameplay.Systems.Messaging.Chat.Commands
{
    using System.Linq;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Utils;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Types;
    using Eco.World;

    /// <summary>Commands for server admins.</summary>
    [ChatCommandHandler]
    public static class AdminCommands
    {
        [ChatCommand("Gives you items: /give item, count.", ChatAuthorizationLevel.Admin)]
        public static void Give(User user, string itemName, int count = 1)
        {
            var item = Item.Get(itemName);
            if (item == null) { user.ErrorLoc($"There is no item called '{itemName}'."); return; }
            if (user.Inventory.TryAddItems(item.Type, count)) user.MsgLoc($"Gave you {count} {item}.");
            else user.ErrorLoc($"{count} {item} do not fit in your inventory.");
        }

        /// <summary>Puts a seedling of the plant species named <paramref name="speciesName"/> at the position.</summary>
        public static Plant SpawnPlant(string speciesName, Vector3i position)
        {
            var species = Simulation.EcoSim.AllSpecies.OfType<PlantSpecies>().FirstOrDefault(s => s.Name.EqualsCaseInsensitive(speciesName))
                ?? throw new System.ArgumentException($"There is no plant species called {speciesName}.");
            return Simulation.EcoSim.PlantSim.SpawnPlant(species, position);
        }

        [ChatCommand("Fells every tree within the range around you: /killtrees range.", ChatAuthorizationLevel.Admin)]
        public static void KillTrees(User user, int range)
        {
            var center = (Vector3i)user.Position;
            var trees = Simulation.EcoSim.PlantSim.All.Where(plant => !plant.Dead && Plants.Trees.IsTree(plant.Species)
                && System.Math.Abs(plant.Position.X - center.x) <= range && System.Math.Abs(plant.Position.Z - center.z) <= range).ToList();
            trees.ForEach(Plants.Trees.Kill);
            user.MsgLoc($"Felled {trees.Count} trees.");
        }

        [ChatCommand("Levels the ground around you: /level width, depth, block. The top layer under your feet becomes the block; what stands above is removed.", ChatAuthorizationLevel.Admin)]
        public static void Level(User user, int width, int depth, string blockName)
        {
            var blockType = BlockManager.FromTypeName(blockName) ?? BlockManager.FromTypeName(blockName + "Block");
            if (blockType == null || blockType.IsAbstract) { user.ErrorLoc($"There is no block called '{blockName}'."); return; }
            var feet = (Vector3i)user.Position;
            var groundY = feet.y - 1;
            WorldObjectDebugUtil.LevelTerrain(new Vector2i(width, depth), new Vector3i(feet.x - width / 2, feet.y, feet.z - depth / 2), blockType);
            user.MsgLoc($"Levelled {width} x {depth} of {blockType.Name} at height {groundY}.");
        }
    }
}
