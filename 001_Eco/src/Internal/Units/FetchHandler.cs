/*
 * First use forces the Units.System initializer and then calls InitializeFetchHandler. The private
 * holder declares a fetched-block handler field and is reachable only inside this class.
 */
using Borland.Delphi;
namespace Eco.Internal.Units {
    public sealed class FetchHandler {
        private sealed class FetchHandlerHolder {
            internal TBoldFetchedBlockHandler TBoldFetchedBlockHandler;
        }
        static FetchHandler() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FetchHandler).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            InitializeFetchHandler();
        }
        public static void InitializeFetchHandler() {
        }
    }
}
