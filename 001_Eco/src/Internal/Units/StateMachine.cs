/*
 * First use forces Units.System, StateMachineRT (with RTModelConst) and BORepresentationConst,
 * then calls InitializeStateMachine. The private holder declares object, element, state-machine
 * access and object state machine fields.
 */
using Borland.Delphi;
using Eco.Services;
using Eco.ObjectRepresentation;
using Eco.Framework;
using Eco.UmlRt;
namespace Eco.Internal.Units {
    public sealed class StateMachine {
        private sealed class StateMachineHolder {
            internal object[] TObjectArray;
            internal Eco.ObjectRepresentation.IElement[] ElementArray;
            internal IStateMachineAccess IStateMachineAccess;
            internal ObjectStateMachine ObjectStateMachine;
        }
        /// <summary>
        /// Reached from FrontsidePolicy's initializer. Unlike the property adapters, this
        /// constructor does not itself request FrontsidePolicy.
        /// </summary>
        static StateMachine() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachine).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachineRT).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BORepresentationConst).TypeHandle);
            InitializeStateMachine();
        }
        public static void InitializeStateMachine() {
        }
    }
}
