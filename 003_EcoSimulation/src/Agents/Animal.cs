namespace Eco.Simulation.Agents
{
    using System;
    using System.Collections.Generic;
    using System.Numerics;
    using C5;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Eco.Shared.Pathing;
    using Eco.Shared.States;
    using Eco.Shared.Time;
    using Eco.Simulation.Agents.AI;
    using Eco.Simulation.ExternalInputs;
    using Eco.Simulation.Time;
    using Eco.Simulation.Types;
    using VoxelWorld = Eco.Shared.Voxel.World;

    /// <summary>
    /// One animal in the world, run by its <see cref="Brain"/> whenever its <see cref="NextTick"/> comes. It moves along the
    /// route its brain sets: its position is worked out from the route and the world time since the route began.
    /// </summary>
    public class Animal : IBehaviorControlled, ITickable, IPrey, IPredator
    {
        /// <summary>Memory key of the world time until which the animal flees.</summary>
        public const string ShouldFleeTillName = "ShouldFleeTill";

        /// <summary>Seconds an animal keeps fleeing after it last saw a predator.</summary>
        public const float FleeSeconds = 10;

        readonly object sync = new object();
        Vector3 position;
        Route route;
        double routeStart;

        public Animal(AnimalSpecies species, Vector3 position, Brain brain = null)
        {
            this.Species = species;
            this.position = position;
            this.Brain = brain ?? new AnimalBrain();
            this.Health = species.Health;
            this.NextTick = WorldTime.Seconds;
            this.StartTime = WorldTime.Seconds;
            this.LastUpdated = TimeUtil.Seconds;
        }

        /// <summary>Raised for each message the animal sends to the clients that see it.</summary>
        public static event Action<Animal, string, object[]> RPCSent;

        public AnimalSpecies Species { get; }
        public Brain Brain { get; set; }

        /// <summary>The brain's memory.</summary>
        public IDictionary<string, object> Memory => this.Brain.Memory;

        public BehaviorDebugData DebugData { get; set; }

        public AnimalState State { get; private set; } = AnimalState.Idle;

        /// <summary>Where the animal's feet are now; setting it stops the animal there.</summary>
        public Vector3 Position
        {
            get
            {
                lock (this.sync) return this.route.IsValid ? this.PositionOnRoute(WorldTime.Seconds) : this.position;
            }
            set
            {
                lock (this.sync)
                {
                    this.route = default;
                    this.position = value;
                }
            }
        }

        /// <summary>The block under the animal's feet.</summary>
        public Vector3 GroundPosition => this.Position - Vector3.UnitY;

        public Vector3 FacingDir { get; private set; } = Vector3.UnitZ;

        /// <summary>Where the danger the animal flees from was when it saw it; default when it saw none.</summary>
        public Vector3 FleePosition { get; set; }

        public float Health { get; set; }
        public float Hunger { get; set; }
        public float Anger { get; set; }
        public float Alertness { get; set; }
        public bool Dead => this.State == AnimalState.Dead;

        /// <summary>Whether observers may see the animal; with no observer tracking, every animal counts as seen.</summary>
        public bool Visible { get; set; } = true;

        /// <summary>The real time (<see cref="TimeUtil.Seconds"/>) of the last tick.</summary>
        public double LastUpdated { get; set; }

        /// <summary>The world time of the next tick.</summary>
        public double NextTick { get; set; }

        /// <summary>The world time the current action began.</summary>
        public double StartTime { get; set; }

        public IPriorityQueueHandle<ITickable> QueueHandle { get; set; }

        /// <summary>Whether the animal should sleep now, and why.</summary>
        public (bool, string) ShouldSleep => WorldTime.IsNight() ? (true, "it is night") : (false, "it is day");

        /// <summary>Whether the animal is moving along a route.</summary>
        public bool IsMoving
        {
            get { lock (this.sync) return this.route.IsValid && WorldTime.Seconds < this.routeStart + this.route.TravelTime(); }
        }

        /// <summary>Whether the animal saw a predator lately and still flees.</summary>
        public bool ShouldFlee => this.FleePosition != default && this.TryGetMemory(ShouldFleeTillName, out double till) && till > WorldTime.Seconds;

        // IPredator
        public Vector3 BaseVelocity
        {
            get
            {
                lock (this.sync) return this.IsMoving ? this.FacingDir * this.route.Traversal.Speed : Vector3.Zero;
            }
        }

        public float DesiredSpeed => this.Species.Speed;
        public float DetectionRange => this.Species.DetectionRange;

        /// <summary>Other living animals that are not predators flee from this one.</summary>
        public bool ShouldFleeUs(IPrey animal) => this.Species.IsPredator && animal is Animal prey && prey.Species != this.Species && !prey.Species.IsPredator;

        /// <summary>Remembers the last prey seen.</summary>
        public void OnPreyDetected(IPrey prey) => this.SetMemory("Prey", prey);

        // IPrey
        public bool ShouldPredatorAttack(IPredator predator) => !this.Dead && predator is Animal hunter && hunter != this && hunter.Species.IsPredator;

        /// <summary>Flees from the predator: remembers where it was, becomes alert and thinks again at once.</summary>
        public void OnPredatorDetected(IPredator predator, float distance)
        {
            this.FleePosition = predator.Position;
            this.SetMemory(ShouldFleeTillName, WorldTime.Seconds + FleeSeconds);
            this.Alertness = 100;
            this.ForceTick();
        }

        /// <summary>Moves away from an obstacle in its way as it would from a predator.</summary>
        public void ObstacleAvoidance(Vector3 obstaclePosition, bool _)
        {
            this.FleePosition = obstaclePosition;
            this.SetMemory(ShouldFleeTillName, WorldTime.Seconds + 1);
            this.ForceTick();
        }

        /// <summary>Plays a state for <paramref name="duration"/> seconds, stopping first when <paramref name="stopMovement"/>.</summary>
        public BTResult ChangeState(AnimalState state, float duration, bool stopMovement)
        {
            if (stopMovement) this.Position = this.Position;
            this.State = state;
            this.StartTime = WorldTime.Seconds;
            this.NextTick = WorldTime.Seconds + duration;
            return BTResult.RunningChanged($"{state} for {duration:0.#} s");
        }

        /// <summary>Starts along <paramref name="newRoute"/> now, in <paramref name="state"/>.</summary>
        public void SetRoute(Route newRoute, AnimalState state)
        {
            lock (this.sync)
            {
                this.position = this.Position;
                this.route = newRoute;
                this.routeStart = WorldTime.Seconds;
            }
            this.State = state;
            this.StartTime = WorldTime.Seconds;
            if (MovementTracker.MovementStates.Contains(state)) MovementTracker.AddAnimal(this);
        }

        public void SetMemory(string name, object value) => this.Memory[name] = value;

        /// <summary>Sends a message to the clients that see the animal.</summary>
        public void RPC(string name, params object[] args) => RPCSent?.Invoke(this, name, args);

        /// <summary>Makes the animal think at the next simulation tick.</summary>
        public void ForceTick() => this.NextTick = WorldTime.Seconds;

        public void Kill()
        {
            this.Position = this.Position;
            this.Health = 0;
            this.State = AnimalState.Dead;
        }

        /// <summary>Ends a route whose time is up: the animal stands at its end, idle.</summary>
        public void UpdateMovement()
        {
            lock (this.sync)
            {
                if (!this.route.IsValid || WorldTime.Seconds < this.routeStart + this.route.TravelTime()) return;
                this.position = this.PositionOnRoute(WorldTime.Seconds);
                this.route = default;
            }
            if (MovementTracker.MovementStates.Contains(this.State)) this.State = AnimalState.Idle;
        }

        /// <summary>Runs the brain once.</summary>
        public void Tick()
        {
            if (this.Dead) return;
            var tickTime = WorldTime.Seconds;
            this.Brain.Tick(this);
            this.LastUpdated = TimeUtil.Seconds;
            // A brain that set no later tick thinks again in a second.
            if (this.NextTick <= tickTime) this.NextTick = tickTime + 1;
        }

        /// <summary>Takes the animal out of the world.</summary>
        public void Destroy()
        {
            MovementTracker.RemoveAnimal(this);
            PredatorTracker.RemovePredator(this);
            NetObjectManager.Default.Remove(this);
            EcoSim.AnimalSim.Remove(this);
            if (BehaviorDebug.CurrentDebugging == this) BehaviorDebug.Clear();
        }

        public bool IsReady() => this.NextTick <= WorldTime.Seconds;

        public int CompareTo(object obj) => obj is ITickable other ? this.NextTick.CompareTo(other.NextTick) : 1;

        public override string ToString() => $"{this.Species.DisplayName} at {this.Position.XYZi()}";

        /// <summary>The point on the route at world time <paramref name="time"/>: between the two steps around it, in step with their times.</summary>
        Vector3 PositionOnRoute(double time)
        {
            var segments = this.route.Segments;
            var elapsed = (float)(time - this.routeStart);
            for (var i = 1; i < segments.Length; i++)
            {
                if (elapsed >= segments[i].Time && i < segments.Length - 1) continue;
                var from = segments[i - 1];
                var to = segments[i];
                var span = to.Time - from.Time;
                var t = span <= 0 ? 1 : Math.Max(0, Math.Min(1, (elapsed - from.Time) / span));
                // The step's end the short way round the world's edge.
                var end = VoxelWorld.ClosestWrappedLocation(from.EndPos, to.EndPos);
                var dir = end - from.EndPos;
                if (dir.X != 0 || dir.Z != 0) this.FacingDir = Vector3.Normalize(new Vector3(dir.X, 0, dir.Z));
                var pos = Vector3.Lerp(from.EndPos, end, t);
                // Over a step the feet keep the height of the column they are over, never inside the ground or in the air.
                pos.Y = pos.XYZi().XZ == from.EndPos.XYZi().XZ ? from.EndPos.Y : to.EndPos.Y;
                return VoxelWorld.GetWrappedWorldPosition(pos);
            }
            return segments[segments.Length - 1].EndPos;
        }
    }
}
