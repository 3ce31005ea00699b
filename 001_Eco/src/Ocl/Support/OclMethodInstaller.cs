namespace Eco.Ocl.Support
{
    using Eco.Services;
    using Eco.UmlRt;

    /// <summary>Installs the query methods of the model's classes as OCL operations.</summary>
    public static class OclMethodInstaller
    {
        /// <summary>
        /// Each query method with a .NET implementation becomes an operation on its class, taking
        /// the object and the method's parameters; a method whose types the model lacks is left out.
        /// </summary>
        public static void InstallQueryMethods(ITypeService typeService, IEcoTypeSystem typeSystem)
        {
            IClassifierCollection classifiers = (typeSystem as Eco.UmlRt.Impl.EcoTypeSystem)?.Classifiers;
            if (classifiers == null)
            {
                return;
            }
            foreach (IClassifier classifier in classifiers)
            {
                if (!(classifier is IClass umlClass) || umlClass.Features == null)
                {
                    continue;
                }
                foreach (IFeature feature in umlClass.Features)
                {
                    if (!(feature is IMethod method) || !method.IsQuery || method.MethodInfo == null || method.ReturnType == null)
                    {
                        continue;
                    }
                    IOclType[] parameters = new IOclType[method.Parameters.Count + 1];
                    parameters[0] = new Eco.Internal.TOclType(umlClass);
                    for (int i = 0; i < method.Parameters.Count; i++)
                    {
                        parameters[i + 1] = method.Parameters[i].Type == null ? null : new Eco.Internal.TOclType(method.Parameters[i].Type);
                    }
                    if (System.Array.IndexOf(parameters, null) < 0)
                    {
                        typeService.InstallOperation(new MethodOperation(method.Name, method.MethodInfo, parameters, new Eco.Internal.TOclType(method.ReturnType)));
                    }
                }
            }
        }
    }
}
