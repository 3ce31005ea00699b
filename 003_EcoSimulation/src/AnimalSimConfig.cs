/*
 * Editable debug-run settings that the plugin loads and saves under "Wildlife": a species name,
 * matched case-insensitively, two columns, and the run-or-walk flag.
 */
namespace Eco.Simulation
{
    using System.ComponentModel;

    /// <summary>Settings of the animal simulation's debug run (Configs/Wildlife.eco): which animal runs between which two columns.</summary>
    public class AnimalSimConfig
    {
        /// <summary>
        /// A name that matches no species makes the run log a warning and spawn nothing.
        /// </summary>
        [Category("Debug run"), Description("The species of the animal that the menu's \"Run an animal there and back\" spawns.")]
        public string RunSpecies { get; set; } = "Hare";

        /// <summary>
        /// If either column has no walkable ground, the run is refused with that same warning.
        /// </summary>
        [Category("Debug run"), Description("The column (x, z) the animal starts from and comes back to; it stands on the walkable ground there.")]
        public int FromX { get; set; } = 14;
        [Category("Debug run")]
        public int FromZ { get; set; } = 24;

        [Category("Debug run"), Description("The column (x, z) the animal runs to.")]
        public int ToX { get; set; } = 16;
        [Category("Debug run")]
        public int ToZ { get; set; } = 13;

        [Category("Debug run"), Description("Whether the animal runs (true) or walks (false).")]
        public bool Flee { get; set; } = true;
    }
}
