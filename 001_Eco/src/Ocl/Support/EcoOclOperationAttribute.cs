namespace Eco.Ocl.Support
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>
    /// Marks a class derived from OclOperationBase as a custom OCL operation of the model: it is
    /// installed in the OCL and action language services of every space of the model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class EcoOclOperationAttribute : Attribute
    {
        /// <summary>
        /// Installs an instance of each marked operation class of the space type's assembly (and,
        /// with includeReferencedAssemblies, of the assemblies it references) into both services.
        /// </summary>
        public static void InstallCustomOperations(Type ecoSpaceType, IOclService oclService, IActionLanguageService actionService, IEcoTypeSystem typeSystem, bool includeReferencedAssemblies)
        {
            List<Assembly> assemblies = new List<Assembly> { ecoSpaceType.Assembly };
            if (includeReferencedAssemblies)
            {
                foreach (AssemblyName name in ecoSpaceType.Assembly.GetReferencedAssemblies())
                {
                    assemblies.Add(Assembly.Load(name));
                }
            }
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsAbstract || !typeof(OclOperationBase).IsAssignableFrom(type) || type.GetCustomAttributes(typeof(EcoOclOperationAttribute), false).Length == 0)
                    {
                        continue;
                    }
                    (oclService as ITypeService)?.InstallOperation((IOclOperation)Activator.CreateInstance(type));
                    (actionService as ITypeService)?.InstallOperation((IOclOperation)Activator.CreateInstance(type));
                }
            }
        }
    }
}
