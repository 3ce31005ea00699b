/*
 * Spawns one Hare near the caller. It looks up the Hare species, searches for the nearest walkable
 * path position above the user's integer position using 20, and spawns only if that position is
 * valid and the species accepts it. Otherwise nothing happens and nothing is reported.
 */
using System.Linq;
using Eco.Core.Tests;
using Eco.Core.Utils;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Messaging.Chat.Commands;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Simulation;
using Eco.Simulation.RouteProbing;
using Eco.Simulation.Types;

namespace Eco.IntegrationTests.Tests.Tools
{
    [ChatCommandHandler]

    public static class TestBow
    {
        [ChatSubCommand("QA", "Test bow and arrows.", ChatAuthorizationLevel.DevOrAdmin)]
        public static void TestBows(User user)
        {
            // First() throws if no species is named Hare.
            AnimalSpecies animal = EcoSim.AllSpecies.OfType<AnimalSpecies>().Where(s => s.Name.EqualsCaseInsensitive("Hare")).First();
            var location = user.Position.XYZi();
            var walkablePos = RouteManager.NearestWalkablePathPosAbove(location, 20);
            if (walkablePos.IsValid && animal.IsValidSpawnPathPos(walkablePos))
                EcoSim.AnimalSim.SpawnAnimal(animal, walkablePos, null);
        }
    }
}
