/*
 * Ticks the world layers over a small in-process block world and checks what each tick derives.
 * This covers constructed share and ground pollution from blocks, plant growth, maturing and
 * seeding from growth layers, interaction and sum outputs, species habitability, and the WinForms
 * layer editor. Start builds the world, the layer definitions and a fresh EcoSim and
 * WorldLayerManager, so each test begins from new state. Layer cells cover 2 x 2 block columns,
 * which is why a single block shows as a quarter share.
 */
using System.Reflection;
using System.Windows.Forms;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Simulation;
using Eco.Simulation.Settings;
using Eco.Simulation.Types;
using Eco.Simulation.WorldLayers;
using Eco.Simulation.WorldLayers.Editor;
using Eco.Simulation.WorldLayers.LayerInteractions;
using Eco.Simulation.WorldLayers.Layers;
using Eco.Simulation.WorldLayers.Pushers;
using Eco.World;
using Eco.World.Blocks;
using Eco.WorldGenerator;
using Xunit;
using BlockWorld = Eco.World.World;
using Range = Eco.Shared.Math.Range;

namespace Eco.Core.Tests
{
    /// <summary>
    /// Test block kinds: plain solid ground, a solid block marked as constructed, and a solid block
    /// that pollutes ground with amount 2.
    /// </summary>
    [Serialized, Solid] public class TestGroundBlock : Block { }
    [Serialized, Solid, Constructed] public class TestWallBlock : Block { }
    [Serialized, Solid, PolluteGround(2)] public class TestTailingsBlock : Block { }

    /// <summary>The world layers over a small block world, ticked in process.</summary>
    public class WorldLayerTests
    {
        /// <summary>
        /// Registers block types once, before any test touches the world.
        /// </summary>
        static WorldLayerTests() => BlockTypes.Ensure();

        /// <summary>
        /// Grass draws its growth, yield, population and seeds from the named layers. Each plant
        /// takes up to 10 nitrogen and occupies half a column of fertile ground.
        /// </summary>
        readonly PlantSpecies grass = new PlantSpecies
        {
            Name = "Grass", GrowthLayer = "GrassGrowth", YieldLayer = "GrassYield", PopulationLayer = "Grass", SeedsLayer = "GrassSeeds", SeedRange = 1, VoxelsPerEntry = 2,
            ResourceConstraints = { new PlantSpecies.ResourceConstraint { LayerName = LayerNames.Nitrogen, MaxResourceContent = 10 } },
            CapacityConstraints = { new PlantSpecies.CapacityConstraint { ConsumedCapacityLayerName = LayerNames.OccupiedFertileGround, ConsumedCapacityPerPop = 0.5f } },
        };

        /// <summary>An 8 x 8 world of ground 2 blocks deep; the default layers plus the grass layers, a sum layer and a sum interaction.</summary>
        WorldLayerManager Start()
        {
            // Ground fills y = 0 and 1, so the top ground is at y = 1 and blocks placed at y = 2
            // sit on it.
            BlockWorld.Initialize(new Vector3i(8, 8, 8));
            for (var x = 0; x < 8; x++)
                for (var z = 0; z < 8; z++)
                    for (var y = 0; y < 2; y++) BlockWorld.SetBlock(typeof(TestGroundBlock), new Vector3i(x, y, z));
            var def = new EcoDef { Species = { this.grass } };
            // Every plain layer allows values from -10 to 10; the editor test paints the top of
            // this range.
            foreach (var name in new[] { "GrassGrowth", "GrassYield", "GrassSeeds", LayerNames.Nitrogen, LayerNames.OccupiedFertileGround, "A", "B", "Sum" })
                def.WorldLayers.Add(new WorldLayerSettings { Name = name, Range = new Range(-10, 10) });
            def.WorldLayers.Add(new PlantLayerSettings { Name = "Grass", VoxelsPerEntry = 2 });
            def.WorldLayers.Add(new SumLayerSettings { Name = "SumLayer", Layers = new[] { "A", "B" } });
            def.Interactions.Add(new SumInteraction { LayersToSum = new[] { "A", "B" }, SumLayer = "Sum" });
            new EcoSim();
            var manager = new WorldLayerManager();
            manager.Initialize(BlockWorld.VoxelSize, null);
            return manager;
        }

        [Fact]
        public void AConstructedBlockRaisesItsCellsConstructedShareOnTheNextTick()
        {
            var manager = this.Start();
            var constructed = manager.GetLayer(LayerNames.ConstructedSpace);
            BlockWorld.SetBlock(typeof(TestWallBlock), new Vector3i(3, 2, 5));
            // Placing the block alone changes nothing; the layer updates only on Tick.
            Assert.Equal(0, constructed.EntryWorldPos(new Vector2i(3, 5)));
            manager.Tick();
            // One of the four columns of the 2 x 2 cell is built on.
            Assert.Equal(0.25f, constructed.EntryWorldPos(new Vector2i(3, 5)));
            // (5, 5) lies in another cell and stays 0.
            Assert.Equal(0, constructed.EntryWorldPos(new Vector2i(5, 5)));
            BlockWorld.SetBlock(typeof(EmptyBlock), new Vector3i(3, 2, 5));
            manager.Tick();
            // Removing the wall clears the share on the next tick.
            Assert.Equal(0, constructed.EntryWorldPos(new Vector2i(3, 5)));
        }

        [Fact]
        public void TailingsPolluteTheGroundOfTheirCellLessTheDeeperTheyLie()
        {
            var manager = this.Start();
            var pollution = manager.GetLayer(LayerNames.GroundPollutionSpread);
            // (2, 2, 2) rests on the top ground, while (6, 0, 6) replaces ground one block under
            // the top.
            BlockWorld.SetBlock(typeof(TestTailingsBlock), new Vector3i(2, 2, 2));
            BlockWorld.SetBlock(typeof(TestTailingsBlock), new Vector3i(6, 0, 6));
            manager.Tick();
            // Amount 2 x 0.1 per tailing at the top ground, spread over the cell's 4 columns.
            Assert.Equal(0.05f, pollution.EntryWorldPos(new Vector2i(2, 2)), 4);
            // One block under the top ground, with a halving distance of 10.
            Assert.Equal(0.05f * (float)Math.Pow(0.5, 0.1), pollution.EntryWorldPos(new Vector2i(6, 6)), 4);
            // A cell with no tailings gets no pollution.
            Assert.Equal(0, pollution.EntryWorldPos(new Vector2i(4, 4)));
        }

        [Fact]
        public void PlantsGrowFromTheirGrowthLayerMatureAndThenSeed()
        {
            var manager = this.Start();
            // Planted on top of the ground in cell (1, 1), whose growth and yield layers are set
            // just below.
            var plant = EcoSim.PlantSim.SpawnPlant(this.grass, new Vector3i(1, 2, 1));
            var matured = new List<Vector3i>();
            // PlantBecomeMature is static, so the handler is removed in finally to keep it from
            // reaching other tests.
            PlantGrower.PlantBecomeMature.Add(matured.Add);
            manager.GetLayer("GrassGrowth")[new Vector2i(1, 1)] = 0.2f;
            manager.GetLayer("GrassYield")[new Vector2i(1, 1)] = 0.5f;
            try
            {
                manager.Tick();
                // After one tick, growth equals the growth layer's 0.2.
                Assert.Equal(0.2f, plant.GrowthPercent, 4);
                Assert.Equal(0.1f, plant.YieldPercent, 4);
                Assert.Equal(4 * 600 / 3600.0, plant.TimeTillMatureHours, 3);
                manager.Tick();
                manager.Tick();
                // The plant matures by the third tick and is reported once, at its position. Three
                // more ticks leave growth held at 1 rather than 1.2.
                Assert.Equal(new[] { new Vector3i(1, 2, 1) }, matured);
                for (var i = 0; i < 3; i++) manager.Tick();
                Assert.Equal(1f, plant.GrowthPercent, 4);

                // A simulation tick lets the mature plant seed: exactly one seed in total, landing
                // within SeedRange 1 of its cell.
                EcoSim.Obj.DoTick(new EcoSim.TickSample());
                var seeds = manager.GetLayer("GrassSeeds");
                Assert.Equal(1f, seeds.Map.ToArray().Sum());
                Assert.Contains(seeds.Size.XYIter(), pos => seeds[pos] == 1 && Math.Abs(pos.x - 1) <= 1 && Math.Abs(pos.y - 1) <= 1);
            }
            finally { PlantGrower.PlantBecomeMature.Remove(matured.Add); }
        }

        [Fact]
        public void InteractionsRebuildTheirOutputLayersEachTick()
        {
            var manager = this.Start();
            manager.GetLayer("Grass")[new Vector2i(0, 0)] = 1.4f;
            manager.GetLayer("GrassGrowth")[new Vector2i(0, 0)] = 0.5f;
            manager.GetLayer("GrassYield")[new Vector2i(0, 0)] = 0.2f;
            manager.GetLayer("A")[new Vector2i(3, 3)] = 0.2f;
            manager.GetLayer("B")[new Vector2i(3, 3)] = 0.5f;
            manager.Tick();
            manager.Tick();
            // Growth 0.5 x yield 0.2 x 10 nitrogen per plant is taken.
            Assert.Equal(-1f, manager.GetLayer(LayerNames.Nitrogen)[new Vector2i(0, 0)], 4);
            // 1.4 plants a column over 4 columns, half a column each: 2.8 floored to 2 whole columns, so 0.5 of each.
            Assert.Equal(0.5f, manager.GetLayer(LayerNames.OccupiedFertileGround)[new Vector2i(0, 0)], 4);
            // A and B at (3, 3) sum to 0.7 in both the interaction's output and the sum layer. At
            // (0, 0), where neither was set, the sum is 0.
            Assert.Equal(0.7f, manager.GetLayer("Sum")[new Vector2i(3, 3)], 4);
            Assert.Equal(0.7f, manager.GetLayer("SumLayer")[new Vector2i(3, 3)], 4);
            Assert.Equal(0f, manager.GetLayer("Sum")[new Vector2i(0, 0)]);
        }

        [Fact]
        public void AHabitabilityLayerFollowsTheAmountItsSpeciesRequires()
        {
            // Builds its own 4 x 4 x 4 world and definitions without Start. The habitability
            // requirement reads the SumWorldLayer "Nutrients", which sums A.
            var def = new EcoDef { Species = { this.grass } };
            def.WorldLayers.Add(new WorldLayerSettings { Name = "A" });
            def.WorldLayers.Add(new PlantLayerSettings { Name = "Grass" });
            def.WorldLayers.Add(new SumLayerSettings { Name = "Nutrients", Layers = new[] { "A" } });
            def.WorldLayers.Add(new SpeciesHabitabilityLayerSettings
            {
                Name = "GrassHabitability", Species = "Grass",
                HabitabilityComponents = { new Eco.Simulation.WorldLayers.Components.Habitability.LayerRequirementComponent { Layer = typeof(SumWorldLayer), RequiredPerOrganism = 0.25f } },
            });
            BlockWorld.Initialize(new Vector3i(4, 4, 4));
            new EcoSim();
            var manager = new WorldLayerManager();
            manager.Initialize(BlockWorld.VoxelSize, null);
            manager.GetLayer("A")[new Vector2i(2, 2)] = 0.1f;
            manager.GetLayer("A")[new Vector2i(1, 1)] = 0.5f;
            manager.Tick();
            manager.Tick();
            var habitability = manager.GetLayer("GrassHabitability");
            // 0.1 available over 0.25 needed by a full cell of 1 plant.
            Assert.Equal(0.4f, habitability[new Vector2i(2, 2)], 4);
            // 0.5 available more than covers the 0.25 needed, and the value stops at 1; a cell
            // with no A gets 0.
            Assert.Equal(1f, habitability[new Vector2i(1, 1)], 4);
            Assert.Equal(0f, habitability[new Vector2i(0, 0)], 4);
        }

        /// <summary>Under an X display: the editor draws each layer, the first click selects a layer and the next paints it, and "Tick N" ticks.</summary>
        [Fact]
        public void TheEditorPaintsALayerAndTicks()
        {
            // Returns early without an X display, so the test passes without checking anything
            // there.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            var manager = this.Start();
            using var form = new Form { Width = 1000, Height = 700 };
            var editor = new WorldLayerEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.OnEnter();
            Application.DoEvents();
            var panel = editor.Panel1.Controls.OfType<WorldLayerPanel>().Single(p => p.Layer.Name == "A");
            Assert.NotNull(panel.LayerPictureBox.Image);
            var box = panel.LayerPictureBox;
            // OnMouseDown is protected, so it is invoked by reflection, with a press in the middle
            // of the picture box.
            void Press(MouseButtons button) => typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { new MouseEventArgs(button, 1, box.Width / 2, box.Height / 2, 0) });
            Press(MouseButtons.Left);
            // The first press only selects the layer, so nothing is painted yet.
            Assert.Equal(0, manager.GetLayer("A").Map.ToArray().Sum());
            Press(MouseButtons.Left);
            // The middle of the picture is layer cell (4, 4) of 8 x 8 (the picture's y grows downward), set to the range's top.
            Assert.Equal(10, manager.GetLayer("A")[new Vector2i(4, 4)]);
            // Only that one cell changes.
            Assert.Equal(10, manager.GetLayer("A").Map.ToArray().Sum());

            var buttons = editor.Panel2.Controls[0].Controls.OfType<WorldLayerButtons>().Single();
            buttons.TicksToApply.Text = "3";
            // After the count is set to 3, Tick is clicked through the protected handler as well.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(buttons.TickButton, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            // The ticks complete while the message loop is pumped, so it is pumped for up to 20
            // seconds until the manager reports three ticks.
            var until = DateTime.Now.AddSeconds(20);
            while (manager.Ticks < 3 && DateTime.Now < until) Application.DoEvents();
            Assert.Equal(3, manager.Ticks);
            form.Close();
        }
    }
}
