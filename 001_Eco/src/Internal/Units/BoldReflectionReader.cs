/*
 * Forces static initialization of this type's dependencies, from the Delphi runtime unit to the
 * converters and state-machine reader, before the reader's own initialization step runs, so their
 * static state exists first.
 */
using System;
using Borland.Delphi;
using Eco.UmlRt;
namespace Eco.Internal.Units {
    public sealed class BoldReflectionReader {
        /// <summary>
        /// Holds one reference per reflection-related type in a single private object.
        /// </summary>
        private sealed class ReflectionReaderHolder {
            internal AssociationLink AssociationLink;
            internal AssociationClassLink AssociationClassLink;
            internal NonNavigableAssociationEndData NonNavigableAssociationEndData;
            internal ClassData ClassData;
            internal System.Attribute[] AttributeArray;
            internal CustomAttributeCracker CustomAttributeCracker;
            internal ReflectionReader ReflectionReader;
        }
        /// <summary>
        /// RunClassConstructor runs each type's static constructor at most once, so this order
        /// fixes which static state is ready before InitializeReflectionReader is called.
        /// </summary>
        static BoldReflectionReader() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldReflectionReader).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldHandlesConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StdTypeConverters).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DelphiTypeConverters).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachineReader).TypeHandle);
            // Called last, so that any setup it does can rely on every type initialized above.
            InitializeReflectionReader();
        }
        public static void InitializeReflectionReader() {
        }
    }
}
