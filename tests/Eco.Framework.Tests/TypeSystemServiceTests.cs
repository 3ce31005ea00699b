/*
 * Checks that building the type system service from the library space type gives an error-free
 * model that knows the Shelf class. It also checks that the service's static provider returns the
 * service itself, plus OCL type and variable factory services.
 */
namespace Eco.Framework.Tests
{
    using System.Runtime.CompilerServices;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.UmlRt.Impl;
    using Eco.Units;
    using Xunit;

    /// <summary>The space's start-up runs, and the type system service reads the model and offers the type-level services.</summary>
    public class TypeSystemServiceTests
    {
        [Fact]
        public void BuildsModelAndRegistersServices()
        {
            // Runs AbstractEcoSpace's static constructor up front, so it has run before the
            // service is built.
            RuntimeHelpers.RunClassConstructor(typeof(AbstractEcoSpace).TypeHandle);

            var service = new TypeSystemServiceImpl(typeof(ReflectionReaderTests.LibrarySpace));

            var model = (EcoTypeSystem)service.get_TypeSystem();
            Assert.Empty(model.Errors);
            Assert.NotNull(model.GetClassifierByType(typeof(ReflectionReaderTests.Shelf)));
            IEcoServiceProvider services = service.get_StaticEcoServices();
            Assert.Same(service, services.GetEcoService(typeof(ITypeSystemService)));
            Assert.NotNull(services.GetEcoService(typeof(IOclTypeService)));
            Assert.NotNull(services.GetEcoService(typeof(IVariableFactoryService)));
        }
    }
}
