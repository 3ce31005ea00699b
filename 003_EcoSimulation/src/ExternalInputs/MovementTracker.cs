/*
 * Keeps a shared registry of moving animals and dynamic obstacles, and Tick runs four throttled
 * passes over it. The passes steer animals away from nearby obstacles, wake animals whose ground
 * chunk has changed, push position changes to the network object manager, and let animals react to
 * the ground they stand on. Animals and obstacles enter and leave through the static add and
 * remove methods, which all write into the singleton instance. Several passes read only visible
 * animals.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using ConcurrentCollections;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.States;
using Eco.Shared.Utils;
using Eco.Shared.Voxel;
using Eco.Simulation.Agents;
using Eco.Simulation.Time;
using Eco.World;

namespace Eco.Simulation.ExternalInputs;

public class MovementTracker : AutoSingleton<MovementTracker>
{
    /// <summary>
    /// Animals found in any other state are dropped from tracking during the position pass.
    /// </summary>
    public static readonly AnimalState[] MovementStates = [AnimalState.Walk, AnimalState.Run, AnimalState.Swim];

    /// <summary>
    /// Each throttle gates one pass in Tick on its own interval, so a single Tick may run any
    /// number of the four passes.
    /// </summary>
    private PeriodicUpdate throttleDynamicObstacleUpdates = new(6);
    private PeriodicUpdate throttleLocationUpdates = new(0.5f);
    private PeriodicUpdate throttleGroundChangesUpdates = new(7);
    private PeriodicUpdate throttleDangerousPlacesUpdates = new(15);

    /// <summary>
    /// Maps each tracked animal to the position last sent to the network object manager, not its
    /// current position.
    /// </summary>
    private ConcurrentDictionary<Animal, Vector3> MovingAnimals { get; } = [];
    
    
    private ConcurrentHashSet<IDynamicObstacle> DynamicObstacles { get; } = [];
    
    /// <summary>
    /// Leaves out only species that swim and cannot swim near the coast; a non-swimming species or
    /// a null Species is kept.
    /// </summary>
    private IEnumerable<Animal> LandAwareAnimals => MovingAnimals.Keys.Where(x => x.Species is not { Swimming: true, CanSwimNearCoast: false });
    
    public static void AddDynamicObstacle(IDynamicObstacle dynamicObstacle)
    {
        Obj.DynamicObstacles.Add(dynamicObstacle);
    }
    
    public static void RemoveDynamicObstacle(IDynamicObstacle dynamicObstacle)
    {
        Obj.DynamicObstacles.TryRemove(dynamicObstacle);
    }

    public static void AddAnimal(Animal animal)
    {
        // TryAdd keeps the first stored position if the animal is already tracked.
        Obj.MovingAnimals.TryAdd(animal, animal.Position);
    }

    public static void RemoveAnimal(Animal animal)
    {
        Obj.MovingAnimals.TryRemove(animal, out _);
    }

    public void Tick()
    {
        if (throttleDynamicObstacleUpdates.DoUpdate)
        {
            ReactOnDynamicObstacles();
        }

        if (throttleGroundChangesUpdates.DoUpdate)
        {
            ReactOnWorldChanges();
        }

        if (throttleLocationUpdates.DoUpdate)
        {
            UpdateQuadTreeWithPosition();
        }
        if (throttleDangerousPlacesUpdates.DoUpdate)
        {
            CheckDangerousPlaces();
        }
    }

    private void ReactOnDynamicObstacles()
    {
        foreach (Animal animal in MovingAnimals.Keys.Where(x => x.Visible))
        {
            // Tests the point one facing step ahead of the animal, with wrapped world distance;
            // only the first obstacle within 5 units is avoided.
            IDynamicObstacle? dynamicObstacle = DynamicObstacles.FirstOrDefault(x => Eco.Shared.Voxel.World.WrappedDistance(x.Position, (animal.Position + animal.FacingDir)) <= 5);

            if (dynamicObstacle != null)
            {
                animal.ObstacleAvoidance(dynamicObstacle.Position, false);
            }
        }
    }

    private void ReactOnWorldChanges()
    {
        foreach (Animal animal in LandAwareAnimals.Where(x => x.Visible))
        {
            if (animal.Dead) continue;

            WorldChunk? worldChunk = World.World.GetChunkWorld(animal.GroundPosition.XYZi());

            // A missing chunk ends the whole pass, so animals later in the enumeration are not
            // checked this round.
            if (worldChunk == null) return;

            double time = WorldTime.FromRealTime(worldChunk.LastUpdated);

            // A chunk changed at or after the animal's StartTime brings its next tick forward to
            // the current world time, so it reacts at once.
            if (time >= animal.StartTime)
            {
                animal.NextTick = WorldTime.Seconds;
            }
        }
    }

    private void UpdateQuadTreeWithPosition()
    {
        foreach ((Animal animal, Vector3 pos) in MovingAnimals)
        {
            if (!MovementStates.Contains(animal.State))
            {
                // ConcurrentDictionary allows removal while it is being enumerated.
                RemoveAnimal(animal);
                
                continue;
            }
            
            // Skips moves of 2 units or less: a move of 1.5 gives 2.25 and is skipped, a move of 3
            // gives 9 and is sent.
            if (Vector3.DistanceSquared(animal.Position, pos) <= 4f)
            {
                continue;
            }
            
            // Compares against the enumerated snapshot, so the manager is told only if no other
            // thread changed the stored position meanwhile.
            if (MovingAnimals.TryUpdate(animal, animal.Position, pos))
            {
                NetObjectManager.Default.OnObjectMoved(animal);
            }
        }
    }

    private void CheckDangerousPlaces()
    {
        // Idle animals are skipped even though they can still be tracked until the position pass
        // removes them.
        foreach (Animal animal in MovingAnimals.Keys.Where(x => x.Visible && x.State != AnimalState.Idle))
        {
            animal.Brain.ReactOnBlock(animal, animal.GroundPosition, 15f);
        }
    }
}
