namespace Eco.Simulation.Agents.AI
{
    using System.Numerics;
    using Eco.Shared.Math;
    using Eco.Shared.States;
    using Eco.Shared.Utils;
    using Eco.Simulation.RouteProbing;
    using Eco.Simulation.Time;
    using Vector2 = Eco.Shared.Math.Vector2;
    using VoxelWorld = Eco.Shared.Voxel.World;

    /// <summary>
    /// The brain of the animals the simulation spawns: flees from a predator it saw lately, else wanders to a walkable
    /// spot nearby or rests.
    /// </summary>
    public class AnimalBrain : Brain<Animal>
    {
        /// <summary>How far, in blocks, one wander or flee route goes.</summary>
        public const float MinRouteDistance = 5, MaxRouteDistance = 12;

        static AnimalBrain() => SharedBehavior = BehaviorFactory<Animal>.Selector("Animal",
            BehaviorFactory<Animal>.If("Flee", animal => (animal.ShouldFlee, "a predator is near"), new BehaviorBasic<Animal>("Run away", (_, animal) => Flee(animal))),
            BehaviorFactory<Animal>.Random("Wander or rest", (new BehaviorBasic<Animal>("Wander", (_, animal) => Wander(animal)), 3f), (Anim(AnimalState.Idle, true, 5), 1f)));

        static BTResult Wander(Animal animal) =>
            RouteTo(animal, Vector2.right.Rotate(RandomUtil.Range(0f, 360f)), 180, true, AnimalState.Walk);

        /// <summary>Runs from the predator, turning up to 90 degrees either way when the way straight ahead is blocked.</summary>
        static BTResult Flee(Animal animal)
        {
            // Away from the predator the short way round the world's edge, as the tracker measures it.
            var away = (animal.Position - VoxelWorld.ClosestWrappedLocation(animal.Position, animal.FleePosition)).XZ().Normalized;
            if (away == Vector2.zero) away = Vector2.right.Rotate(RandomUtil.Range(0f, 360f));
            return RouteTo(animal, away, 90, false, AnimalState.Run);
        }

        /// <summary>Routes the animal to a walkable spot in <paramref name="direction"/>, turning it by up to <paramref name="maxTurn"/> degrees on later tries.</summary>
        static BTResult RouteTo(Animal animal, Vector2 direction, float maxTurn, bool wander, AnimalState state)
        {
            // Routes start from the walkable spot under the animal, as the search needs one.
            var startPathPos = RouteManager.NearestWalkablePathPosAbove(animal.Position.XYZi(), 2);
            var start = startPathPos.IsValid ? (Vector3)startPathPos : animal.Position;
            for (var tries = 0; tries < 5; tries++)
            {
                var dir = direction.Rotate(RandomUtil.Range(-1f, 1f) * maxTurn * tries / 4);
                var target = start + (dir * RandomUtil.Range(MinRouteDistance, MaxRouteDistance)).X_Z();
                var targetPathPos = RouteManager.NearestWalkablePathPosAbove(target.XYZi(), 10);
                if (!targetPathPos.IsValid) continue;
                var route = AIUtil.GetRoute(animal.FacingDir, start, targetPathPos, animal.Species.GetTraversalData(wander), allowBasic: false);
                if (!route.IsValid) continue;
                animal.SetRoute(route, state);
                animal.NextTick = WorldTime.Seconds + route.TravelTime();
                return BTResult.RunningChanged($"{state} to {targetPathPos}");
            }
            animal.NextTick = WorldTime.Seconds + 2;
            return BTResult.Failure("No walkable spot found nearby.");
        }
    }
}
