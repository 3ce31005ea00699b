/*
 * First use forces Units.System and FrontsidePolicy, then calls InitializeDefaultLocator. The
 * private holder declares fields typed as the locator factory, the locator and an object array.
 */
using Borland.Delphi;
using Eco.Cache;
using Eco.Framework;
using Eco.ObjectRepresentation;
namespace Eco.Internal.Units {
    public sealed class DefaultCacheAndFrontsideLocator {
        private sealed class DefaultLocatorHolder {
            internal object[] TObjectArray;
            internal DefaultLocatorFactoryImpl DefaultLocatorFactoryImpl;
            internal TLocatorImpl TLocatorImpl;
        }
        static DefaultCacheAndFrontsideLocator() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DefaultCacheAndFrontsideLocator).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            // Forcing FrontsidePolicy pulls in its whole chain before this unit's hook runs,
            // including StateMachine and the four property adapters.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FrontsidePolicy).TypeHandle);
            InitializeDefaultLocator();
        }
        public static void InitializeDefaultLocator() {
        }
    }
}
