/*
 * Runs every couple of throttled ticks, letting each registered predator find nearby prey and
 * notifying both sides when they are close enough.
 */
using System;
using System.Threading.Tasks;
using ConcurrentCollections;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using Eco.Shared.Voxel;
using Eco.Simulation.Agents;

namespace Eco.Simulation.ExternalInputs;

public class PredatorTracker : AutoSingleton<PredatorTracker>
{
    private PeriodicUpdate throttle = new PeriodicUpdate(2);

    private ConcurrentHashSet<IPredator> Predators { get; } = [];

    public static void AddPredator(IPredator predator)
    {
        Obj.Predators.Add(predator);
    }
    
    public static void RemovePredator(IPredator predator)
    {
        Obj.Predators.TryRemove(predator);
    }

    public void Tick()
    {
        if (!throttle.DoUpdate) return;
        // Predators run in parallel, so prey callbacks may fire on several threads at once.
        Parallel.ForEach(Predators, predator =>
        {
            var detectionRangeSqr = predator.DetectionRange * predator.DetectionRange;

            // The query works on the XZ plane; the distance test below uses the full position.
            foreach (IPrey prey in NetObjectManager.Default.GetObjectsWithin<IPrey>(predator.Position.XZ(), predator.DetectionRange))
            {
                // Both the prey and the predator must agree before a detection counts.
                if (ReferenceEquals(prey, predator) || !prey.ShouldPredatorAttack(predator) || !predator.ShouldFleeUs(prey)) continue;

                var distanceSqr = Eco.Shared.Voxel.World.WrappedDistanceSq(prey.Position, predator.Position);

                // FearFactor scales the squared range: range 10 with factor 0.5 gives 50, so
                // detection happens below about 7.07 units.
                if (distanceSqr >= (detectionRangeSqr * ((prey as Animal)?.Species.FearFactor ?? 1))) continue;

                (predator as Animal)?.OnPreyDetected(prey);

                prey.OnPredatorDetected(predator, MathF.Sqrt(distanceSqr));
            }
        });
    }
}
