/*
 * Resource key strings, each marked with the resource-key attribute, plus a static constructor
 * that forces the Units.System initializer before calling this unit's initialization hook. Each
 * key's value is the namespace-qualified unit name, a colon, then the constant's own name.
 */
using System;
using Borland.Delphi;
namespace Eco.Internal.Units {
    /// <summary>
    /// The keys are const, so the compiler copies each value into every caller. A changed string
    /// reaches other assemblies only when they are rebuilt, and reading a key never runs the static
    /// constructor.
    /// </summary>
    public sealed class BoldHandlesConst {
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sInitializationError = "Eco.Internal.BoldHandlesConst:sInitializationError";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sIOclOperationNotImplemented = "Eco.Internal.BoldHandlesConst:sIOclOperationNotImplemented";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sAssociationNotMarkedWithAttribute = "Eco.Internal.BoldHandlesConst:sAssociationNotMarkedWithAttribute";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sDuplicateAssociationName = "Eco.Internal.BoldHandlesConst:sDuplicateAssociationName";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sTypenotAnEcoAssociation = "Eco.Internal.BoldHandlesConst:sTypenotAnEcoAssociation";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sInvalidOwnedElementAttribute = "Eco.Internal.BoldHandlesConst:sInvalidOwnedElementAttribute";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sTypeNotAnEcoClass = "Eco.Internal.BoldHandlesConst:sTypeNotAnEcoClass";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sDuplicateClassName = "Eco.Internal.BoldHandlesConst:sDuplicateClassName";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sDuplicateUmlElementAttribute = "Eco.Internal.BoldHandlesConst:sDuplicateUmlElementAttribute";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sAssociationEndRefersToUnknownAssociation = "Eco.Internal.BoldHandlesConst:sAssociationEndRefersToUnknownAssociation";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sClassRefersToUnknownAssociation = "Eco.Internal.BoldHandlesConst:sClassRefersToUnknownAssociation";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sAssociationHasNoEnds = "Eco.Internal.BoldHandlesConst:sAssociationHasNoEnds";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sClassNotInIncludedPackage = "Eco.Internal.BoldHandlesConst:sClassNotInIncludedPackage";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sAssociationNotInIncludedPackage = "Eco.Internal.BoldHandlesConst:sAssociationNotInIncludedPackage";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sAssociationOnlyHasOneNonnavigableEnd = "Eco.Internal.BoldHandlesConst:sAssociationOnlyHasOneNonnavigableEnd";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sInvalidAttributeType = "Eco.Internal.BoldHandlesConst:sInvalidAttributeType";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sSourceIsNotAVertex = "Eco.Internal.BoldHandlesConst:sSourceIsNotAVertex";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sTargetIsNotAVertex = "Eco.Internal.BoldHandlesConst:sTargetIsNotAVertex";
        [Borland.Delphi.TResourceKeyStringAttribute]
        public const String sErrorBuildingStateMachineFromTransportFormat = "Eco.Internal.BoldHandlesConst:sErrorBuildingStateMachineFromTransportFormat";
        /// <summary>
        /// Runs once per application domain, on first call to InitializeHandles or when another
        /// unit such as StateMachineReader or AbstractEcoSpace forces it. Units.System is forced
        /// first, so its static state is ready before InitializeHandles runs.
        /// </summary>
        static BoldHandlesConst() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldHandlesConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            InitializeHandles();
        }
        /// <summary>
        /// Public, so it can be called directly apart from the static constructor. The constructor
        /// calls it once, after its dependency has been forced.
        /// </summary>
        public static void InitializeHandles() {
        }
    }
}
