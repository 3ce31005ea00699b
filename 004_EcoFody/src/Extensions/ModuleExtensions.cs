/*
 * Finds the metadata scope for an assembly name, or null when nothing matches.
 */
using System.Linq;
using Mono.Cecil;

namespace Eco.Fody.Extensions
{
	public static class ModuleExtensions
	{
		public static IMetadataScope GetAssemblyReference(
			this ModuleDefinition moduleDefinition,
			string assemblyName)
		{

			// The module's own assembly is returned as the module itself. Otherwise the one
			// matching reference is used, and SingleOrDefault throws if two share the name.
			if(moduleDefinition.Assembly.Name.Name == assemblyName)
				return moduleDefinition;

			return moduleDefinition
				.AssemblyReferences
				.SingleOrDefault(x => x.Name == assemblyName);
		}
	}
}
