/*
 * First use forces eight dependency initializers in a fixed order, from
 * BoldOptimisticLockingSupport and BoldUndoHandler through BoldSystem,
 * BoldSystemPersistenceHandler, BoldHandlesConst, BoldOcl and BoldReflectionReader, then calls
 * InitializeEcoSpace.
 */
using Borland.Delphi;
using Eco.Internal.Units;
using Eco.Cache;
using Eco.Framework;
using Eco.UmlRt;
using Eco.UmlRt.Impl;
using Eco.Services;
namespace Eco.Units {
    public sealed class AbstractEcoSpace {
        /// <summary>
        /// Private holder declaring a type system service field, reachable only inside
        /// AbstractEcoSpace.
        /// </summary>
        private sealed class EcoSpaceHolder {
            internal TypeSystemServiceImpl TypeSystemServiceImpl;
        }
        /// <summary>
        /// A dependency's own initializer may force further types. For example, by the time
        /// InitializeEcoSpace runs, BoldHandlesConst has forced Units.System and called
        /// InitializeHandles, whether here or earlier.
        /// </summary>
        static AbstractEcoSpace() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AbstractEcoSpace).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldOptimisticLockingSupport).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldUndoHandler).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldSystem).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldSystemPersistenceHandler).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldHandlesConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldOcl).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldReflectionReader).TypeHandle);
            InitializeEcoSpace();
        }
        public static void InitializeEcoSpace() {
        }
    }
}
