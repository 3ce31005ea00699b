namespace Eco
{
    using Eco.ObjectRepresentation;
    using Eco.Services;

    /// <summary>Finds services through an object.</summary>
    public static class EcoServiceHelper
    {
        /// <summary>The OCL service of the object's space.</summary>
        public static IOclService GetOclService(IObjectInstance obj)
        {
            return (IOclService)obj.ServiceProvider.GetEcoService(typeof(IOclService));
        }
    }
}
