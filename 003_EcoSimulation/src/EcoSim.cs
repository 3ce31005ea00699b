namespace Eco.Simulation
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using Eco.Shared.Utils;
    using Eco.Simulation.Settings;
    using Eco.Simulation.Types;
    using Eco.Simulation.WorldLayers;
    using Eco.Simulation.WorldLayers.Pullers;

    /// <summary>The ecosystem: its species and plants, advanced one world-layer tick at a time.</summary>
    public class EcoSim : Singleton<EcoSim>
    {
        readonly PlantSim plantSim = new PlantSim();
        readonly AnimalSim animalSim = new AnimalSim();

        public static PlantSim PlantSim => Obj.plantSim;

        public static AnimalSim AnimalSim => Obj?.animalSim;

        /// <summary>The species of <see cref="EcoDef"/>.</summary>
        public static IEnumerable<Species> AllSpecies => EcoDef.Obj.Species;

        /// <summary>Ticks the world layers, then lets mature plants spread their seeds.</summary>
        public void DoTick(TickSample sample)
        {
            var watch = Stopwatch.StartNew();
            WorldLayerManager.Obj.Tick();
            PlantSpreader.SpreadPlants();
            sample.Seconds = watch.Elapsed.TotalSeconds;
        }

        /// <summary>The time one tick took.</summary>
        public class TickSample
        {
            public double Seconds { get; set; }
        }
    }
}
