namespace Eco.Simulation
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Shared.Utils;
    using Eco.Simulation.Types;

    /// <summary>The living world: every species, and the plants that grow.</summary>
    public static class EcoSim
    {
        static readonly List<Species> species = typeof(Species).DerivedTypes().Where(t => t.GetConstructor(System.Type.EmptyTypes) != null)
            .Select(t => (Species)System.Activator.CreateInstance(t)).ToList();

        /// <summary>One instance of every species class.</summary>
        public static IEnumerable<Species> AllSpecies => species;

        public static PlantSim PlantSim { get; } = new PlantSim();
    }
}
