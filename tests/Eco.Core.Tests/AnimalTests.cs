/*
 * Tests of the animal simulation on a flat 40 by 40 stone world that each test builds again in its
 * own temporary folder. The constructor makes that folder the process's current directory before
 * it creates the storage, simulation, clock, world layers, blocks and route manager, and Dispose
 * undoes this after every test. Tests move the simulation forward by advancing the world clock
 * with WorldTime.ForceAdvanceTime and then calling EcoSim.AnimalSim.Tick, through Run or inline
 * where they need shorter steps. They place animals with SpawnAnimal and then check positions,
 * states, hunger, behaviour-tree results and the events raised along the way.
 */
using System.Numerics;
using Eco.Core.Plugins;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.States;
using Eco.Shared.Time;
using Eco.Simulation;
using Eco.Simulation.Agents;
using Eco.Simulation.Agents.AI;
using Eco.Simulation.ExternalInputs;
using Eco.Simulation.RouteProbing;
using Eco.Simulation.Settings;
using Eco.Simulation.Time;
using Eco.Simulation.Types;
using Eco.Simulation.WorldLayers;
using Eco.World;
using Eco.World.Blocks;
using Xunit;
using BlockWorld = Eco.World.World;

namespace Eco.Core.Tests
{
    public class AnimalTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can restore the process-wide current directory, which the constructor
        /// changes.
        /// </summary>
        readonly string previousFolder = Environment.CurrentDirectory;
        /// <summary>
        /// A new GUID per instance; xUnit creates one instance per test, so no two tests share a
        /// folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "eco-animals-" + Guid.NewGuid().ToString("N"));
        readonly AnimalSpecies hare = new AnimalSpecies { Name = "Hare", FearFactor = 1.5f, RunningSpeed = 6, InitialPopulation = 5 };
        /// <summary>
        /// With DetectionRange 12, the flee test's far hare at sqrt(2² + 16²) ≈ 16.1 blocks is out
        /// of range, while the near one at 2 blocks is within it.
        /// </summary>
        readonly AnimalSpecies fox = new AnimalSpecies { Name = "Fox", IsPredator = true, DetectionRange = 12, InitialPopulation = 1 };

        public AnimalTests()
        {
            Directory.CreateDirectory(this.folder);
            // Changed before any manager below is created, so whatever they write relative to the
            // current directory lands in the temporary folder.
            Environment.CurrentDirectory = this.folder;
            new StorageManager();
            new EcoSim();
            new WorldTime();
            new WorldLayerManager().ClimateSim.Initialize(0);
            // Goes through BlockTypes because this constructor runs once per test, but blocks may
            // be initialized only once per run.
            BlockTypes.Ensure();
            // Flat stone ground 40 x 40 with its top at y = 1, so animals stand at y = 2.
            BlockWorld.Initialize(new Vector3i(40, 8, 40));
            // Fills y = 0 and y = 1 of every column: 40 × 40 × 2 = 3200 stone blocks.
            for (var x = 0; x < 40; x++)
                for (var z = 0; z < 40; z++)
                    for (var y = 0; y <= 1; y++)
                        BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(x, y, z));
            new RouteManager();
            RouteManager.InitRouteCache();
            // Starts with no species; only the spawning test fills EcoDef.Obj.Species, and the
            // other tests spawn their animals themselves.
            new EcoDef { Species = new List<Species>() };
        }

        public void Dispose()
        {
            BehaviorDebug.Clear();
            // Iterates a copy, so it does not matter whether Destroy removes animals from All
            // while the loop runs.
            foreach (var animal in EcoSim.AnimalSim.All.ToList()) animal.Destroy();
            // The directory is restored before the folder is deleted; an IOException from the
            // delete is swallowed and does not fail the test.
            Environment.CurrentDirectory = this.previousFolder;
            try { Directory.Delete(this.folder, true); } catch (IOException) { }
        }

        /// <summary>Ticks the simulation <paramref name="ticks"/> times, the world clock a second further each time.</summary>
        static void Run(int ticks)
        {
            for (var i = 0; i < ticks; i++)
            {
                WorldTime.ForceAdvanceTime(1);
                EcoSim.AnimalSim.Tick();
            }
        }

        /// <summary>
        /// Turns the position into a block position (XYZi, then WorldPosition3iOrInvalid) and asks
        /// RouteManager whether that position lies in a walkable region.
        /// </summary>
        static bool OnWalkableGround(Vector3 pos) => RouteManager.IsInWalkableRegionPathPos(pos.XYZi().WorldPosition3iOrInvalid());

        [Fact]
        public void TheSimulationSpawnsEachSpeciesAndItsAnimalsWanderOverWalkableGround()
        {
            // After this, the first Run spawns each species' InitialPopulation: 5 hares and 1 fox.
            EcoDef.Obj.Species = new List<Species> { this.hare, this.fox };
            Run(1);
            var animals = EcoSim.AnimalSim.All.ToList();
            Assert.Equal(5, animals.Count(a => a.Species == this.hare));
            Assert.Equal(1, animals.Count(a => a.Species == this.fox));
            var start = animals.ToDictionary(a => a, a => a.Position);
            Assert.All(start.Values, pos => Assert.True(OnWalkableGround(pos), pos.ToString()));

            // Positions from every tick are kept, so the height check covers the whole walk and
            // not only where the animals end up.
            var seen = new List<Vector3>();
            for (var i = 0; i < 30; i++)
            {
                Run(1);
                seen.AddRange(animals.Select(a => a.Position));
            }
            Assert.Contains(animals, a => Vector3.Distance(a.Position, start[a]) > 1);
            // The band from 1.99 to 2.01 allows for float error around the standing height of 2.
            Assert.All(seen, pos => Assert.InRange(pos.Y, 1.99f, 2.01f));
            Assert.All(animals, a => Assert.True(OnWalkableGround(a.Position), a.ToString()));
        }

        [Fact]
        public void APreyNextToAPredatorRunsAwayFromIt()
        {
            // The predator stands two blocks away across the world's edge.
            var prey = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(1, 2, 20), null);
            // In a world 40 blocks wide, |39 − 1| = 38 becomes 40 − 38 = 2 once wrapped.
            var predator = EcoSim.AnimalSim.SpawnAnimal(this.fox, new Vector3(39, 2, 20), new DebugBrain());
            var far = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(1, 2, 36), new DebugBrain());
            // The tracker looks for prey at most every two seconds.
            for (var i = 0; i < 30 && !prey.ShouldFlee; i++)
            {
                // The tracker is ticked directly, up to 30 times 100 ms apart (about 3 s of real
                // time), and the loop stops once the prey is flagged.
                PredatorTracker.Obj.Tick();
                Thread.Sleep(100);
            }

            Assert.True(prey.ShouldFlee);
            Assert.False(far.ShouldFlee);
            Assert.Equal(predator.Position, prey.FleePosition);
            Run(1);
            Assert.Equal(AnimalState.Run, prey.State);
            Run(1);
            // The fox counts as x = −1 across the edge, so fleeing means rising x; a lower bound
            // of 1.5 from the start at 1 shows the prey went away from the edge.
            Assert.InRange(prey.Position.X, 1.5f, 20f);
            Run(2);
            Assert.True(Eco.Shared.Voxel.World.WrappedDistance(prey.Position, predator.Position) > 4, prey.Position.ToString());
        }

        [Fact]
        public void ARunningBrainAnimalRunsToItsTargetAndBack()
        {
            var animal = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(5, 2, 5), null);
            Assert.True(RunningBrain.SetupAnimal(animal, new Vector3i(5, 2, 5), new Vector3i(15, 2, 12), true));
            Assert.Equal(AnimalState.Run, animal.State);

            // reachedTarget stays true through |=, and cameBack counts only after that, so
            // starting at the home point does not end the loop.
            bool reachedTarget = false, cameBack = false;
            for (var i = 0; i < 20 && !cameBack; i++)
            {
                Run(1);
                reachedTarget |= Vector3.Distance(animal.Position, new Vector3(15, 2, 12)) < 1;
                cameBack = reachedTarget && Vector3.Distance(animal.Position, new Vector3(5, 2, 5)) < 1;
            }
            Assert.True(reachedTarget, animal.Position.ToString());
            Assert.True(cameBack, animal.Position.ToString());
        }

        [Fact]
        public void ARunningBrainAnimalRunsOverAStepAndAcrossTheWorldsEdgeAndBack()
        {
            // Ground two blocks higher over x = 0..3: the short way from x = 36 to x = 2 climbs a step at the world's edge.
            for (var x = 0; x < 4; x++)
                for (var z = 0; z < 40; z++)
                    for (var y = 2; y <= 3; y++)
                        BlockWorld.SetBlock(typeof(StoneBlock), new Vector3i(x, y, z));
            RouteManager.InitRouteCache();
            // From x = 36 to x = 2 the short way crosses the edge: 4 blocks to x = 40 (that is, 0)
            // and 2 more, 6 in all, against 34 the other way.
            var animal = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(36, 2, 5), null);
            Assert.True(RunningBrain.SetupAnimal(animal, new Vector3i(36, 2, 5), new Vector3i(2, 4, 9), true));
            BehaviorDebug.Set(animal); // as the menu does; the brain then thinks every second of the run

            bool reachedTarget = false, cameBack = false;
            // 200 steps of 0.1 s give up to 20 s of world time, and the animal must be on walkable
            // ground after every step, the climb and the edge included.
            for (var i = 0; i < 200 && !cameBack; i++)
            {
                WorldTime.ForceAdvanceTime(0.1);
                EcoSim.AnimalSim.Tick();
                Assert.True(OnWalkableGround(animal.Position), animal.Position.ToString());
                reachedTarget |= Vector3.Distance(animal.Position, new Vector3(2, 4, 9)) < 1;
                cameBack = reachedTarget && Vector3.Distance(animal.Position, new Vector3(36, 2, 5)) < 1;
            }
            Assert.True(cameBack, animal.Position.ToString());
        }

        [Fact]
        public void BrainTickLiftsAnAnimalOutOfTheGroundAndMakesItHungrier()
        {
            var animal = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(10, 0, 10), new DebugBrain());
            // With LastUpdated at 0, a single brain tick must succeed, raise the animal from
            // inside the stone onto the surface at y = 2 and make it hungrier.
            animal.LastUpdated = 0;
            Assert.Equal(BTStatus.Success, animal.Brain.Tick(animal));
            Assert.Equal(new Vector3(10, 2, 10), animal.Position);
            Assert.True(animal.Hunger > 0);
            var hunger = animal.Hunger;
            // One second before now, so this tick covers about a second, which must add between
            // 0.001 and 0.05 hunger.
            animal.LastUpdated = TimeUtil.Seconds - 1;
            animal.Brain.Tick(animal);
            Assert.InRange(animal.Hunger - hunger, 0.001f, 0.05f);

            // y = 50 is above a world only 8 blocks high; the brain tick fails there and marks the
            // animal dead, and the next simulation tick removes it.
            var dead = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(10, 50, 10), new DebugBrain());
            Assert.Equal(BTStatus.Failure, dead.Brain.Tick(dead));
            Assert.True(dead.Dead);
            Run(1);
            Assert.DoesNotContain(dead, EcoSim.AnimalSim.All);
        }

        [Fact]
        public void TheSimulationTicksOnlyTheAnimalsWhoseTickIsDue()
        {
            var waiting = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(5, 2, 5), new DebugBrain());
            var due = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(9, 2, 9), new DebugBrain());
            // 100 s ahead, well past the one second that Run(1) advances; because both LastUpdated
            // values start at 0, only the due animal's value changes.
            waiting.NextTick = WorldTime.Seconds + 100;
            waiting.LastUpdated = due.LastUpdated = 0;
            Run(1);
            Assert.Equal(0, waiting.LastUpdated);
            Assert.NotEqual(0, due.LastUpdated);
            Assert.True(due.NextTick > WorldTime.Seconds);
        }

        [Fact]
        public void AIUtilFindsAGroundRouteToATargetAndNoneToWhereTheAnimalStands()
        {
            var route = AIUtil.GetRoute(Vector3.UnitX, new Vector3(3, 2, 3), new Vector3(12, 2, 8), this.hare.GetTraversalData(true), allowBasic: false);
            Assert.True(route.IsValid);
            Assert.Equal(new Vector3(12, 2, 8), route.Segments.Last().EndPos);
            Assert.True(route.TravelTime() > 0);

            // A route whose start and target are the same point is not valid.
            Assert.False(AIUtil.GetRoute(Vector3.UnitX, new Vector3(3, 2, 3), new Vector3(3, 2, 3), this.hare.GetTraversalData(true), allowBasic: false).IsValid);
        }

        [Fact]
        public void BehaviorTreesSelectTheFirstPassingBranchAndRunConditionalChildren()
        {
            var animal = new Animal(this.hare, new Vector3(5, 2, 5), new DebugBrain());
            var ran = new List<string>();
            // The Selector tries its children in order: Hungry needs Hunger above 50, Rest runs
            // Sit and then fails, and Idle always succeeds.
            var tree = BehaviorFactory<Animal>.Selector("Root",
                BehaviorFactory<Animal>.If("Hungry", a => (a.Hunger > 50, "hungry"), BehaviorFactory<Animal>.Success("Eat", a => ran.Add("eat"))),
                BehaviorFactory<Animal>.Sequence("Rest", BehaviorFactory<Animal>.Success("Sit", a => ran.Add("sit")), new BehaviorBasic<Animal>("Fail", (b, a) => BTResult.Failure("no"))),
                BehaviorFactory<Animal>.Success("Idle", a => ran.Add("idle")));

            // First pass: Hungry fails, Rest records "sit" and then fails, and Idle records
            // "idle". With Hunger at 60, only Eat runs.
            Assert.Equal(BTStatus.Success, tree.Do(animal));
            Assert.Equal(new[] { "sit", "idle" }, ran);
            animal.Hunger = 60;
            ran.Clear();
            Assert.Equal(BTStatus.Success, tree.Do(animal));
            Assert.Equal(new[] { "eat" }, ran);
        }

        [Fact]
        public void BehaviorDebugStreamsOneAnimalUntilCleared()
        {
            // RPCSent is static, so the handler is removed in finally, before other tests run.
            var sent = new List<(Animal, string)>();
            Action<Animal, string, object[]> record = (a, name, _) => sent.Add((a, name));
            Animal.RPCSent += record;
            try
            {
                var first = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(5, 2, 5), null);
                var second = EcoSim.AnimalSim.SpawnAnimal(this.fox, new Vector3(9, 2, 9), null);
                BehaviorDebug.Set(first);
                Assert.Same(first, BehaviorDebug.CurrentDebugging);
                Assert.Contains("Health: 1/1", BehaviorDebug.LastComposedResult);
                Assert.Contains("-- Flee", BehaviorDebug.LastComposedResult);
                Run(2);
                Assert.Contains((first, "AnimalPosition"), sent);
                Assert.NotEmpty(BehaviorDebug.TickSummary);

                // Switching disables the first animal before it enables the second; AnimalPosition
                // messages are left out of this comparison.
                BehaviorDebug.Set(second);
                Assert.Equal(new[] { (first, "AnimalDebugEnable"), (first, "AnimalDebugDisable"), (second, "AnimalDebugEnable") }, sent.Where(s => s.Item2 != "AnimalPosition"));
                BehaviorDebug.Clear();
                Assert.Null(BehaviorDebug.CurrentDebugging);
                Assert.Equal((second, "AnimalDebugDisable"), sent.Last());
            }
            finally { Animal.RPCSent -= record; }
        }

        [Fact]
        public void TheMovementTrackerReportsTheMovesOfARunningAnimal()
        {
            var moved = new List<INetObject>();
            Action<INetObject> record = moved.Add;
            NetObjectManager.Default.ObjectMoved += record;
            try
            {
                var animal = EcoSim.AnimalSim.SpawnAnimal(this.hare, new Vector3(5, 2, 5), new DebugBrain());
                Assert.True(RunningBrain.SetupAnimal(animal, new Vector3i(5, 2, 5), new Vector3i(25, 2, 5), true));
                // Steps continue while the animal moves, at most 30 of them; each one waits 600 ms
                // of real time and advances the world clock by a second before ticking.
                for (var i = 0; i < 30 && animal.IsMoving; i++)
                {
                    Thread.Sleep(600);
                    WorldTime.ForceAdvanceTime(1);
                    EcoSim.AnimalSim.Tick();
                }
                Assert.Contains(animal, moved);
                Assert.True(moved.Count >= 2, moved.Count.ToString());
            }
            finally { NetObjectManager.Default.ObjectMoved -= record; }
        }
    }
}
