// Stand-in for the extension registry of the forked PropertyChanged weaver
// (ObvaTo.PropertyChanged.Fody): other weavers get the extension of a module through Default[module].
using System.Runtime.CompilerServices;
using Mono.Cecil;

namespace PropertyChanged.Fody.Extensions
{
    /// <summary>
    /// Holds one extension per module being woven, for the weavers that run in the same build.
    /// </summary>
    public class ExtensionsManager
    {
        /// <summary>
        /// The registry shared by all weavers loaded in the process.
        /// </summary>
        public static readonly ExtensionsManager Default = new ExtensionsManager();

        private readonly ConditionalWeakTable<ModuleDefinition, ModuleExtension> extensions = new ConditionalWeakTable<ModuleDefinition, ModuleExtension>();

        /// <summary>
        /// The extension of the module, made on first use.
        /// </summary>
        public ModuleExtension this[ModuleDefinition module] => this.extensions.GetValue(module, m => new ModuleExtension());
    }
}
