/*
 * Four sealed unit classes whose static constructors force other types' initializers in a fixed
 * order, then call their own initialization hook. StateMachineReader depends on StateMachineRT,
 * which in turn depends on RTModelConst. Each class nests a private holder declaring fields of the
 * unit's types, reachable only from inside the enclosing class.
 */
using System;
using Borland.Delphi;
using Eco.UmlRt;
namespace Eco.Internal.Units {
    public sealed class StdTypeConverters {
        private sealed class StdConverterInstallerHolder {
            internal StdTypeConverterInstaller StdTypeConverterInstaller;
        }
        static StdTypeConverters() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StdTypeConverters).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            // RTModelConst is forced before InitializeStdConverters, so its static state is ready
            // when the hook runs. StateMachineRT has the same dependency.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RTModelConst).TypeHandle);
            InitializeStdConverters();
        }
        public static void InitializeStdConverters() {
        }
    }
    public sealed class DelphiTypeConverters {
        private sealed class DelphiConverterInstallerHolder {
            internal DelphiTypeConverterInstaller DelphiTypeConverterInstaller;
        }
        static DelphiTypeConverters() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            // This converter unit depends only on Units.System, unlike StdTypeConverters, which
            // also forces RTModelConst.
            InitializeDelphiConverters();
        }
        public static void InitializeDelphiConverters() {
        }
    }
    /// <summary>
    /// Forcing this unit also forces RTModelConst, so a dependent like StateMachineReader gets both
    /// from one request.
    /// </summary>
    public sealed class StateMachineRT {
        private sealed class StateMachineRtHolder {
            internal StateMachineImpl StateMachineImpl;
            internal RegionImpl RegionImpl;
            internal TransitionImpl TransitionImpl;
            internal VertexImpl VertexImpl;
            internal StateRepresentationPartImpl StateRepresentationPartImpl;
            internal StateImpl StateImpl;
            internal RegularStateImpl RegularStateImpl;
            internal FinalStateImpl FinalStateImpl;
            internal InitialStateImpl InitialStateImpl;
        }
        static StateMachineRT() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachineRT).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RTModelConst).TypeHandle);
            InitializeStateMachineRt();
        }
        public static void InitializeStateMachineRt() {
        }
    }
    public sealed class StateMachineReader {
        private sealed class StateMachineReaderHolder {
            internal TStateMachineReader TStateMachineReader;
        }
        /// <summary>
        /// Worked order on first use: Units.System, then StateMachineRT (itself running
        /// Units.System, RTModelConst and InitializeStateMachineRt), then BoldHandlesConst, and
        /// last InitializeStateMachineReader. Initializers that already ran are not run again.
        /// </summary>
        static StateMachineReader() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachineReader).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachineRT).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldHandlesConst).TypeHandle);
            InitializeStateMachineReader();
        }
        public static void InitializeStateMachineReader() {
        }
    }
}
