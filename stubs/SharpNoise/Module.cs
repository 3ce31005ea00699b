// Stand-in for SharpNoise.Modules.Module of the SharpNoise library (not served by any registry):
// a noise function of x, y and z that may read other modules as its sources.
namespace SharpNoise.Modules
{
    /// <summary>A noise function; modules are chained through <see cref="SourceModules"/>.</summary>
    public abstract class Module
    {
        /// <summary>The modules this one reads; unconnected slots are null.</summary>
        protected readonly Module[] SourceModules;

        protected Module(int sourceModuleCount)
        {
            this.SourceModules = new Module[sourceModuleCount];
        }

        /// <summary>The module's value at a point.</summary>
        public abstract double GetValue(double x, double y, double z);
    }
}
