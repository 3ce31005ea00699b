using Eco.Shared;
using Eco.Shared.IoC;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Pathing;
using Eco.Shared.Serialization;
using Eco.Shared.Services;
using Eco.Core.Services;
using Eco.Shared.States;
using Eco.Shared.Time;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.World;
using Eco.Core.World;
using Eco.World.Blocks;
using Eco.Simulation.RouteProbing;
using Eco.Simulation.Time;
using Eco.Simulation.WorldLayers;
using Eco.Simulation.WorldLayers.Layers;
using Eco.Stats;

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Numerics;
using Eco.Shared.Networking;
using Eco.Simulation.ExternalInputs;

namespace Eco.Simulation.Agents.AI
{
    /// <summary>
    /// Provides AI for an Animals. Also stores runtime memory where AI behavior can store the data they need to implement behaviors using a BehaviorTree.
    /// </summary>
    public class Brain
    {
        /// <summary>
        /// Per brain instance; OnBecameInvisible clears it only when ClearMemoryWhenNotVisible is
        /// true.
        /// </summary>
        public ConcurrentDictionary<string, object> Memory = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Hunger is clamped to 0..255 in UpdateHunger, so this threshold can be reached.
        /// </summary>
        public const float StarvingThreshold = 250; // Probably not the best place for it, but it's the same for every animal.
        /// <summary>
        /// The start value sits 20 above the stop value, so the two limits never coincide.
        /// </summary>
        public const float HungerToStartEating = 100;
        public const float HungerToStopEating = 80;

        /// <summary>
        /// Shared by every brain that keeps the default root: idles for 5 seconds with movement
        /// stopped.
        /// </summary>
        public static readonly Behavior<Animal> DefaultBehavior = new BehaviorBasic<Animal>("Idle", (beh, animal) => PlayAnim(animal, AnimalState.Idle, 5, true));

        /// <summary>
        /// Returns the behavior tree root for this Animal.
        /// Make sure that this slow to execute, brain rules are only allowed to changed when brain ticks.
        /// </summary>
        public virtual Behavior<Animal> RootBehavior(Animal animal)
        {
            return DefaultBehavior;
        }

        /// <summary>
        /// Determines whether the memory should be cleared when this Animal disappears out of our observers' surroundings.
        /// </summary>
        public virtual bool ClearMemoryWhenNotVisible => true;

        public BTStatus TickBehaviors(Animal animal)
        {
            BehaviorDebug.PrepareTick(animal);
            // RootBehavior is called twice per tick; overrides must return the same tree both
            // times or the debug output describes a different tree than the one that ran.
            var status = RootBehavior(animal).Do(animal);
            BehaviorDebug.TickDone(RootBehavior(animal), animal);

            return status;
        }
        /// <summary>
        /// Returns false only after killing the animal, so callers must stop processing it.
        /// </summary>
        private bool TryUpdatePosition(Animal animal)
        {
            // First, update the animal position:
            if (!WrappedWorldPosition3i.TryCreate(animal.Position.XYZi(), out var animalWorldPos))
            {
                // this shouldn't really happen, but if we can't produce a valid position, just kill the animal:
                animal.Kill();
                return false; // didn't update
            }

            // Never climb down, See PathingUtil.IsAcceptableHeightDelta()
            if (!World.World.GetBlock(animalWorldPos).Is<UnderWater>() && !animal.Species.Flying && animalWorldPos.Y != World.World.MaxYCache[animalWorldPos.X, animalWorldPos.Z])
            {
                // Searches at most 20 blocks upward for a walkable position.
                var ceilingPos = RouteManager.NearestWalkablePathPosAbove(animalWorldPos, 20);
                // Moves only when a valid position was found and it differs from the current one.
                if(ceilingPos.IsValid && (WorldPosition3i)animalWorldPos != ceilingPos)
                {
                    animal.Position = ceilingPos;
                }
            }

            return true; // did update
        }

        public BTStatus Tick(Animal animal)
        {
            if (!TryUpdatePosition(animal))
            {
                return BTStatus.Failure;
            }
            // At most 20 seconds are counted: 3 seconds since the last update counts as 3, adding
            // 0.06 hunger in the default state.
            var deltaTimeSeconds = MathF.Min((float)(TimeUtil.Seconds - animal.LastUpdated), 20);

            UpdateHunger(animal, deltaTimeSeconds);
              
            // Hunger changes for every animal, anger only for predators.
            if (animal.Species.IsPredator) 
            {
                UpdateAnger(animal, deltaTimeSeconds);
            }

            var updateAlertnessStatus = false;
            // Alertness decays only while positive; only then can the result below be upgraded.
            if (animal.Alertness > 0)
            {
                DecayAlertness(animal, deltaTimeSeconds);
                updateAlertnessStatus = true;
            }

            var status = TickBehaviors(animal);

            // if we're updating alertness and our behavior tree didn't return something that marks a larger change in animal state, 
            // then flag the return value s.t. we report that our animal state updated
            if (updateAlertnessStatus && status == BTStatus.RunningUnchanged)
            {
                return BTStatus.RunningChanged;
            }

            return status;
        }

        /// <summary>
        /// Runs when an animal becomes visible for an observer.
        /// </summary>
        public virtual void OnBecameVisible(IWorldObserver observer, Animal animal)
        {
            // Basic survival brain: wake up hungry
            if (animal.ShouldSleep.Item1)
            {
                animal.Hunger = 50;
            }
        }

        /// <summary>
        /// Runs when the animal becomes invisible for its observers.
        /// </summary>
        public virtual void OnBecameInvisible()
        {
            if (ClearMemoryWhenNotVisible)
            {
                Memory?.Clear();
            }
        }


        private static BTResult PlayAnim(Animal animal, AnimalState state, float duration, bool stopMovement)
        {
            return animal.ChangeState(state, duration, stopMovement);
        }

        /// <summary>
        /// Behavior that plays the animal for the selected duration.
        /// </summary>
        public static Behavior<Animal> Anim(AnimalState state, bool stopMovement, Func<Animal, float> durationFunc)
        {
            return new BehaviorBasic<Animal>(
                $"Play '{state.GetName()}'",
                (beh, animal) => PlayAnim(animal, state, durationFunc(animal), stopMovement));
        }

        /// <summary>
        /// Behavior that plays the animal for the selected duration.
        /// </summary>
        public static Behavior<Animal> Anim(AnimalState state, bool stopMovement, float duration)
        {
            return new BehaviorBasic<Animal>(
                $"Play '{state.GetName()}'",
                (beh, animal) => PlayAnim(animal, state, duration, stopMovement));
        }

        /// <summary>
        /// Updates Anger, call it once per tick to get a gradual change of anger
        /// </summary>
        public virtual void UpdateAnger(Animal animal, float deltaTime)
        {
            // Anger falls by 0.02 per second by default and faster in the listed states; e.g. 20
            // seconds of Attack lower it by 2, and the result stays within 0..10.
            float deltaT = -0.02f;

            switch (animal.State)
            {
                case AnimalState.Eat:
                    deltaT = -0.03f;
                    break;

                case AnimalState.Attack:
                    deltaT = -0.1f;
                    break;

                case AnimalState.Play:
                    deltaT = -0.05f;
                    break;

                case AnimalState.ContinuedPlay:
                    deltaT = -0.04f;
                    break;
            }

            var delta = deltaTime * deltaT;
            animal.Anger = Mathf.Clamp(animal.Anger + delta, 0, 10);
        }

        /// <summary>
        /// Updates hunger value to have a gradual change in the hunger-level in a species  
        /// </summary>
        public virtual void UpdateHunger(Animal animal, float deltaTime)
        {
            // Hunger grows 0.02 per second by default, twice that when running, half when playing;
            // at the default rate, going from 0 to StarvingThreshold takes 12500 seconds.
            var deltaT = 0.02f;

            switch (animal.State)
            {
                case AnimalState.Run:
                    deltaT = 0.04f;
                    break;

                case AnimalState.Play:
                    deltaT = 0.01f;
                    break;

                case AnimalState.ContinuedPlay:
                    deltaT = 0.01f;
                    break;
            }

            var delta = deltaTime * deltaT;
            animal.Hunger = Mathf.Clamp(animal.Hunger + delta, 0, 255);
        }

        /// <summary>
        /// Decays alertness over time. Called from Tick.
        /// </summary>
        public virtual void DecayAlertness(Animal agent, float deltaTime)
        {
            // Decays 0.2 per second by day and 1 per second at night.
            var decayPerSecond = 0.2f;
            if (WorldTime.IsNight())
            {
                decayPerSecond = 1f;
            }
            // Capped at the current alertness so it never drops below zero; e.g. alertness 3 at
            // night over 20 seconds decays by 3, not 20.
            var delta = Mathf.Min(deltaTime * decayPerSecond, agent.Alertness);
            agent.Alertness -= delta;
        }

        /// <summary>
        /// Runs when our animal gets damaged and its health is updated.
        /// </summary>
        public virtual void SetDamaged(Animal agent, INetObject damager, out bool isRunAway)
        {
            // The default brain always reports that the animal runs away.
            isRunAway = true;
        }

        /// <summary>
        /// Perform logic if this animal has something to avoid something near w.r.t. player placements.
        /// </summary>
        public virtual bool PlayerAvoidance(Animal agent)
        {
            // The default brain never reacts to players.
            return false;
        }

        /// <summary>
        /// Run logic if this animal has something to avoid something near w.r.t. block placements.
        /// </summary>
        public virtual bool ReactOnBlock(Animal agent, Vector3 areaCenter, float areaRadius)
        {
            // The default brain never reacts to blocks.
            return false;
        }
    }

    /// <summary>
    /// Brain with script/static memory for all of its Animals.
    /// </summary>
    public class Brain<T> : Brain where T : Animal
    {
        /// <summary>
        /// Globally shared logic for this Brain/AnimalClass
        /// </summary>
        public static Behavior<Animal> SharedBehavior;

        /// <inheritdoc/>
        public override Behavior<Animal> RootBehavior(Animal animal)
        {
            // SharedBehavior is static per closed generic type, so every animal using Brain<T>
            // with the same T shares one tree; it is null until assigned.
            return SharedBehavior;
        }
    }

    /// <summary>
    /// A brain with a visualizer for its behaviors, for debugging.
    /// </summary>
    public class DebugBrain : Brain
    {
        private static readonly Behavior<Animal> Root = new BehaviorBasic<Animal>("Debug", LogRoot);

        private static BTResult LogRoot(Behavior<Animal> _, Animal animal)
        {
            // Pushes NextTick one second ahead only once it has passed, leaving a later NextTick
            // untouched.
            if (animal.NextTick <= WorldTime.Seconds)
            {
                animal.NextTick = WorldTime.Seconds + 1;
            }
            return BTResult.Success("This always succeeds and has no effect, but you can force other behaviors with commands.");
        }

        /// <inheritdoc/>
        public override Behavior<Animal> RootBehavior(Animal animal)
        {
            return Root;
        }
    }

    /// <summary>
    /// A brain which calculates a path around an obstacle that goes from A to B and back.
    /// </summary>
    public class RunningBrain : Brain
    {
        /// <summary>
        /// Memory keys; FromName and ToName swap values at each arrival.
        /// </summary>
        private const string FromName = "From";
        private const string ToName = "To";
        private const string FleeName = "Flee";

        private static readonly Behavior<Animal> Root = new BehaviorBasic<Animal>("Debug", LogRoot);

        private static BTResult LogRoot(Behavior<Animal> _, Animal animal)
        {
            // Requires all three memories and the animal within 1 unit of To on the XZ plane;
            // height is ignored.
            if (animal.TryGetMemory(FromName, out Vector3i from) && animal.TryGetMemory(ToName, out Vector3i to) && animal.TryGetMemory(FleeName, out bool flee)
                && Eco.Shared.Math.Vector2.Distance(animal.Position.XZ(), (Eco.Shared.Math.Vector2)to.XZ) < 1)
            {
                // From and To swap, and the path goes to the old From, which is now the target.
                animal.SetMemory(ToName, from);
                animal.SetMemory(FromName, to);
                return SetPath(animal, from, flee);
            }

            // Until arrival, the animal checks again every second.
            animal.NextTick = WorldTime.Seconds + 1;
            return BTResult.Success("Target wasn't reached yet, still running.");
        }

        /// <inheritdoc/>
        public override Behavior<Animal> RootBehavior(Animal animal)
        {
            return Root;
        }

        /// <inheritdoc/>
        public override bool ClearMemoryWhenNotVisible => false;

        /// <summary>
        /// Sets up an animal to run from Vector3i from to Vector3i to
        /// </summary>
        public static bool SetupAnimal(Animal animal, Vector3i from, Vector3i to, bool flee)
        {
            animal.Brain = new RunningBrain();
            animal.SetMemory(FromName, from);
            animal.SetMemory(ToName, to);
            animal.SetMemory(FleeName, flee);

            // True only when the first route toward To was found.
            return SetPath(animal, to, flee).Status == BTStatus.Success;
        }

        /// <summary>
        /// Sets the path from animal's position to the input Vector3i to
        /// </summary>
        private static BTResult SetPath(Animal animal, Vector3i to, bool flee)
        {
            // The target may differ in height by up to the species' climb height.
            var properties = new RouteProperties { MaxTargetLocationHeightDelta = animal.Species.ClimbHeight };
            // Traversal data is requested with the inverse of flee.
            var routeNear = AIUtil.GetRouteFacingTarget(animal.FacingDir, animal.Position, (Vector3)to, animal.Species.GetTraversalData(!flee), animal.Species.HeadDistance * 2, AIUtil.Search(animal.FacingDir, animal.Position, (Vector3)to, 1000, 40, null, animal.Species.Swimming), properties, false);

            if (!routeNear.IsValid)
            {
                // When no route is found, the next attempt comes 10 seconds later.
                animal.NextTick = WorldTime.Seconds + 10;
                return BTResult.Failure($"Can't find route from {animal.Position} to {to}.");
            }

            animal.SetRoute(routeNear, flee ? AnimalState.Run : AnimalState.Walk);
            // The next tick comes when the route's travel time has elapsed.
            animal.NextTick = WorldTime.Seconds + routeNear.TravelTime();

            return BTResult.Success("Running to target.");
        }
    }

    /// <summary>
    /// A brain which calculates a path around an obstacle that goes from A to B and back to A and then interrupts the run.
    /// </summary>
    public class RunningInterruptingBrain : Brain
    {
        private const string FromName = "From";
        private const string ToName = "To";
        private const string InterruptName = "Interrupt";
        private const string FleeName = "Flee";
        private const string FlagName = "Flag";

        private static readonly Behavior<Animal> Root = new BehaviorBasic<Animal>("Debug", LogRoot);

        private static BTResult LogRoot(Behavior<Animal> _, Animal animal)
        {
            // Flag alternates each tick: when false the animal heads to To; when true, From and
            // Interrupt swap and the animal heads to the old Interrupt.
            if (animal.TryGetMemory(FromName, out Vector3i from) && animal.TryGetMemory(ToName, out Vector3i to) && animal.TryGetMemory(FleeName, out bool flee) && animal.TryGetMemory(InterruptName, out Vector3i interrupt) && animal.TryGetMemory(FlagName, out bool flag))
            {
                animal.SetMemory(FlagName, !flag);
                
                if (flag)
                {
                    animal.SetMemory(FromName, interrupt);
                    animal.SetMemory(InterruptName, from);
                    // Full travel time here, so this leg runs to the end.
                    return SetPath(animal, interrupt, flee, false);
                }
                else
                {
                    // Half travel time here, so the next tick comes midway along the route.
                    return SetPath(animal, to, flee, true);
                }
            }
            else
            {
                animal.NextTick = WorldTime.Seconds + 10;
                return BTResult.Failure("Missing memories, can't set path.");
            }
        }

        /// <inheritdoc/>
        public override Behavior<Animal> RootBehavior(Animal animal)
        {
            return Root;
        }

        /// <inheritdoc/>
        public override bool ClearMemoryWhenNotVisible => false;

        /// <summary>
        /// Sets up an animal to run from Vector3i from to Vector3i to, shortly interrupt in Vector3i interrupt and then go back
        /// </summary>
        public static bool SetupAnimal(Animal animal, Vector3i from, Vector3i to, Vector3i interrupt, bool flee)
        {
            animal.Brain = new RunningInterruptingBrain();
            animal.SetMemory(FromName, from);
            animal.SetMemory(ToName, to);
            animal.SetMemory(FleeName, flee);
            animal.SetMemory(InterruptName, interrupt);
            // Flag starts false, so the first root tick again heads to To before the Interrupt
            // leg.
            animal.SetMemory(FlagName, false);

            return SetPath(animal, to, flee, true).Status == BTStatus.Success;
        }

        /// <summary>
        /// Sets the path from animal's position to the input Vector3i to
        /// </summary>
        private static BTResult SetPath(Animal animal, Vector3i to, bool flee, bool interrupt)
        {
            var properties = new RouteProperties { MaxTargetLocationHeightDelta = animal.Species.ClimbHeight };
            var routeNear = AIUtil.GetRouteFacingTarget(animal.FacingDir, animal.Position, (Vector3)to, animal.Species.GetTraversalData(!flee), animal.Species.HeadDistance * 2, AIUtil.Search(animal.FacingDir, animal.Position, (Vector3)to, 1000, 40, null, animal.Species.Swimming), properties, false);

            if (!routeNear.IsValid)
            {
                animal.NextTick = WorldTime.Seconds + 10;
                return BTResult.Failure($"Can't find route from {animal.Position} to {to}.");
            }

            animal.SetRoute(routeNear, flee ? AnimalState.Run : AnimalState.Walk);
            
            if (interrupt)
            {
                // E.g. an 8 second route brings the next tick after 4 seconds.
                animal.NextTick = WorldTime.Seconds + routeNear.TravelTime() * 0.5f;
            }
            else
            {
                animal.NextTick = WorldTime.Seconds + routeNear.TravelTime();
            }

            return BTResult.Success("Running to target.");
        }
    }

    /// <summary>
    /// A brain which calculates a path around an obstacle that goes from A to B and to B again and presumably the fox will get blocked and then it will walk to A. After that we'll start from B again.
    /// </summary>
    public class RunningContinuingBrain : Brain
    {
        private const string FromName = "From";
        private const string ToName = "To";
        private const string MiddleName = "Middle";
        private const string FleeName = "Flee";
        private const string FlagName = "Flag";

        private static readonly Behavior<Animal> Root = new BehaviorBasic<Animal>("Debug", LogRoot);

        private static BTResult LogRoot(Behavior<Animal> _, Animal animal)
        {
            // When Flag is false, From and To swap and the route starts at Middle toward the old
            // To; when true, the animal heads from its own position to Middle.
            if (animal.TryGetMemory(FromName, out Vector3i from) && animal.TryGetMemory(ToName, out Vector3i to) && animal.TryGetMemory(FleeName, out bool flee) && animal.TryGetMemory(MiddleName, out Vector3i middle) && animal.TryGetMemory(FlagName, out bool flag))
            {
                animal.SetMemory(FlagName, !flag);

                if (!flag)
                {
                    animal.SetMemory(FromName, to);
                    animal.SetMemory(ToName, from);
                    return SetPath(animal, to, flee, false, middle);
                }
                else
                {
                    return SetPath(animal, middle, flee, true, middle);
                }
            }
            else
            {
                animal.NextTick = WorldTime.Seconds + 10;
                return BTResult.Failure("Missing memories, can't set path.");
            }
        }

        /// <inheritdoc/>
        public override Behavior<Animal> RootBehavior(Animal animal)
        {
            return Root;
        }

        /// <inheritdoc/>
        public override bool ClearMemoryWhenNotVisible => false;

        /// <summary>
        /// Sets up an animal to run from Vector3i from to Vector3i to and when the fox reaches its target, then it goes back to Vector3i middle.
        /// </summary>
        public static bool SetupAnimal(Animal animal, Vector3i from, Vector3i to, Vector3i middle, bool flee)
        {
            animal.Brain = new RunningContinuingBrain();
            animal.SetMemory(FromName, from);
            animal.SetMemory(ToName, to);
            animal.SetMemory(FleeName, flee);
            animal.SetMemory(MiddleName, middle);
            // Flag starts true and no route is set here, so the first root tick sends the animal
            // to Middle; this always returns true.
            animal.SetMemory(FlagName, true);

            return true;
        }

        /// <summary>
        /// Sets the path from animal's position to the input Vector3i to
        /// </summary>
        private static BTResult SetPath(Animal animal, Vector3i to, bool flee, bool runToMiddle, Vector3i middle)
        {
            var properties = new RouteProperties { MaxTargetLocationHeightDelta = animal.Species.ClimbHeight };
            // The route starts at the current position only when heading to Middle; the search
            // always starts at the current position.
            var routeNear = AIUtil.GetRouteFacingTarget(animal.FacingDir, runToMiddle ? animal.Position : (Vector3)middle, (Vector3)to, animal.Species.GetTraversalData(!flee), animal.Species.HeadDistance * 2, AIUtil.Search(animal.FacingDir, animal.Position, (Vector3)to, 1000, 40, null, animal.Species.Swimming), properties, false);

            if (!routeNear.IsValid)
            {
                animal.NextTick = WorldTime.Seconds + 10;
                return BTResult.Failure($"Can't find route from {animal.Position} to {to}.");
            }

            animal.SetRoute(routeNear, flee ? AnimalState.Run : AnimalState.Walk);
            // One second early when heading to Middle, two late otherwise; e.g. a 10 second route
            // gives 9 or 12 seconds.
            animal.NextTick = WorldTime.Seconds + routeNear.TravelTime() + (runToMiddle ? -1 : 2);
            return BTResult.Success("Running to target.");
        }
    }

    public class DefaultBehaviors
    {
    }
}
