/*
 * Declares three sealed classes of string constants and empty initializer methods. Each constant
 * in RTModelConst and UndoConst carries TResourceKeyString. Its value is a unit-qualified prefix,
 * a colon and the field's own name. BoldUndoHandler holds only an initializer, and its name
 * matches the unit name that UndoCacheWrapper declares with TUnitName. Because these are const
 * fields, their values are copied into the code that uses them at compile time, so changing one
 * means rebuilding its users.
 */
using Borland.Delphi;
namespace Eco.Internal.Units {
    /// <summary>
    /// Keys under the prefix Eco.Internal.RTModelConst, named for conditions of a model:
    /// associations and their ends, types, member and element names, packages, initial values and
    /// state machines. The class has no instance state.
    /// </summary>
    public sealed class RTModelConst {
        /// <summary>
        /// The attribute marks the constant below it as a resource key; every field in this class
        /// and in UndoConst repeats this attribute-then-constant pair.
        /// </summary>
        [TResourceKeyString]
        public const string sInvalidAssociation = "Eco.Internal.RTModelConst:sInvalidAssociation";
        /// <summary>
        /// The next three keys are named for automatic multiplicity and mandatory constraints, and
        /// the two after them for at-most and at-least bounds.
        /// </summary>
        [TResourceKeyString]
        public const string sAutoMultiplicityConstraintModelName = "Eco.Internal.RTModelConst:sAutoMultiplicityConstraintModelName";
        [TResourceKeyString]
        public const string sAutoMultiplicityConstraintDesc = "Eco.Internal.RTModelConst:sAutoMultiplicityConstraintDesc";
        [TResourceKeyString]
        public const string sAutoMandatoryConstraintDesc = "Eco.Internal.RTModelConst:sAutoMandatoryConstraintDesc";
        [TResourceKeyString]
        public const string sAtMost = "Eco.Internal.RTModelConst:sAtMost";
        [TResourceKeyString]
        public const string sAtLeast = "Eco.Internal.RTModelConst:sAtLeast";
        [TResourceKeyString]
        public const string sInvalidLoopbackIndex = "Eco.Internal.RTModelConst:sInvalidLoopbackIndex";
        [TResourceKeyString]
        public const string sConflictingLoopBackIndexes = "Eco.Internal.RTModelConst:sConflictingLoopBackIndexes";
        /// <summary>
        /// The keys from sTypeNotFound through sAssociationEndTypeMismatch are named for types,
        /// association ends and member names.
        /// </summary>
        [TResourceKeyString]
        public const string sTypeNotFound = "Eco.Internal.RTModelConst:sTypeNotFound";
        [TResourceKeyString]
        public const string sAssociationEndNotAssociation = "Eco.Internal.RTModelConst:sAssociationEndNotAssociation";
        [TResourceKeyString]
        public const string sNot2Ends = "Eco.Internal.RTModelConst:sNot2Ends";
        [TResourceKeyString]
        public const string sLinkInherits = "Eco.Internal.RTModelConst:sLinkInherits";
        [TResourceKeyString]
        public const string sMemberNameCollision = "Eco.Internal.RTModelConst:sMemberNameCollision";
        [TResourceKeyString]
        public const string sAssociationEndAlreadySet = "Eco.Internal.RTModelConst:sAssociationEndAlreadySet";
        [TResourceKeyString]
        public const string sAssociationEndTypeMismatch = "Eco.Internal.RTModelConst:sAssociationEndTypeMismatch";
        [TResourceKeyString]
        public const string sModelNotEcoified = "Eco.Internal.RTModelConst:sModelNotEcoified";
        [TResourceKeyString]
        public const string sArgumentNotICollection = "Eco.Internal.RTModelConst:sArgumentNotICollection";
        [TResourceKeyString]
        public const string sListContainsName = "Eco.Internal.RTModelConst:sListContainsName";
        /// <summary>
        /// Three keys named for a class, a package or an association that already belongs to a
        /// package.
        /// </summary>
        [TResourceKeyString]
        public const string sClassAlreadyBelongsToPackage = "Eco.Internal.RTModelConst:sClassAlreadyBelongsToPackage";
        [TResourceKeyString]
        public const string sPackageAlreadyBelongsToPackage = "Eco.Internal.RTModelConst:sPackageAlreadyBelongsToPackage";
        [TResourceKeyString]
        public const string sAssociationAlreadyBelongsToPackage = "Eco.Internal.RTModelConst:sAssociationAlreadyBelongsToPackage";
        [TResourceKeyString]
        public const string sInvalidInitialValue = "Eco.Internal.RTModelConst:sInvalidInitialValue";
        [TResourceKeyString]
        public const string sInheritedStateMachinesCanNotBeModifiedYet = "Eco.Internal.RTModelConst:sInheritedStateMachinesCanNotBeModifiedYet";
        [TResourceKeyString]
        public const string sNotValidOclDerivationOverride = "Eco.Internal.RTModelConst:sNotValidOclDerivationOverride";
        /// <summary>
        /// The keys from here through sMultipleClassFeaturesSameName share the form
        /// sMultiple...SameName. Each string copies its field name exactly, spelling included, so
        /// field and string only stay matched if renamed together.
        /// </summary>
        [TResourceKeyString]
        public const string sMultipleAssociationsSameName = "Eco.Internal.RTModelConst:sMultipleAssociationsSameName";
        [TResourceKeyString]
        public const string sMultipleClassesSameName = "Eco.Internal.RTModelConst:sMultipleClassesSameName";
        [TResourceKeyString]
        public const string sDerivedAssociationWithLinkClass = "Eco.Internal.RTModelConst:sDerivedAssociationWithLinkClass";
        [TResourceKeyString]
        public const string sMultiplePacakgesSameName = "Eco.Internal.RTModelConst:sMultiplePacakgesSameName";
        [TResourceKeyString]
        public const string sMultipleParametersSameName = "Eco.Internal.RTModelConst:sMultipleParametersSameName";
        [TResourceKeyString]
        public const string sMultiplePackageElementsSameName = "Eco.Internal.RTModelConst:sMultiplePackageElementsSameName";
        [TResourceKeyString]
        public const string sMultipleClassFeaturesSameName = "Eco.Internal.RTModelConst:sMultipleClassFeaturesSameName";
        [TResourceKeyString]
        public const string sCannotSetElementToValue = "Eco.Internal.RTModelConst:sCannotSetElementToValue";
        [TResourceKeyString]
        public const string sBothEndsEmbedded = "Eco.Internal.RTModelConst:sBothEndsEmbedded";
        [TResourceKeyString]
        public const string sTypeIsNotAValidSimpleType = "Eco.Internal.RTModelConst:sTypeIsNotAValidSimpleType";
        /// <summary>
        /// The keys from here through sMultipleVertextesSameName are named for state machines:
        /// state attributes, triggers, regions, transitions and vertices.
        /// </summary>
        [TResourceKeyString]
        public const string sIsStateAttributeNotSet = "Eco.Internal.RTModelConst:sIsStateAttributeNotSet";
        [TResourceKeyString]
        public const string sStateAttributeNotAnAttributeOnClass = "Eco.Internal.RTModelConst:sStateAttributeNotAnAttributeOnClass";
        [TResourceKeyString]
        public const string sTriggerIsNotAMethodOnClass = "Eco.Internal.RTModelConst:sTriggerIsNotAMethodOnClass";
        [TResourceKeyString]
        public const string sIsTriggerNotSet = "Eco.Internal.RTModelConst:sIsTriggerNotSet";
        [TResourceKeyString]
        public const string sErrorInitializingStateMachine = "Eco.Internal.RTModelConst:sErrorInitializingStateMachine";
        [TResourceKeyString]
        public const string sRegionHasMultipleInitialStates = "Eco.Internal.RTModelConst:sRegionHasMultipleInitialStates";
        [TResourceKeyString]
        public const string sRegionHasNoInitialState = "Eco.Internal.RTModelConst:sRegionHasNoInitialState";
        [TResourceKeyString]
        public const string sNoUnguardedExitStateFromRegionToFinal = "Eco.Internal.RTModelConst:sNoUnguardedExitStateFromRegionToFinal";
        [TResourceKeyString]
        public const string sTransitionCrossesRegionBoundary = "Eco.Internal.RTModelConst:sTransitionCrossesRegionBoundary";
        [TResourceKeyString]
        public const string sMultipleUnguardedTransitionsForTrigger = "Eco.Internal.RTModelConst:sMultipleUnguardedTransitionsForTrigger";
        [TResourceKeyString]
        public const string sTransitionsWithAndWithoutTriggers = "Eco.Internal.RTModelConst:sTransitionsWithAndWithoutTriggers";
        [TResourceKeyString]
        public const string sInvalidValueForStateVariable = "Eco.Internal.RTModelConst:sInvalidValueForStateVariable";
        [TResourceKeyString]
        public const string sNoStateAttributeForRegionContainingState = "Eco.Internal.RTModelConst:sNoStateAttributeForRegionContainingState";
        [TResourceKeyString]
        public const string sTriggersNotAllowedFromInitialState = "Eco.Internal.RTModelConst:sTriggersNotAllowedFromInitialState";
        [TResourceKeyString]
        public const string sStatemachineMultipleRegionsSameName = "Eco.Internal.RTModelConst:sStatemachineMultipleRegionsSameName";
        [TResourceKeyString]
        public const string sStateMultipleRegionsSameName = "Eco.Internal.RTModelConst:sStateMultipleRegionsSameName";
        [TResourceKeyString]
        public const string sMultipleVertextesSameName = "Eco.Internal.RTModelConst:sMultipleVertextesSameName";
        [TResourceKeyString]
        public const string sNoMethodInfoFound = "Eco.Internal.RTModelConst:sNoMethodInfoFound";
        [TResourceKeyString]
        public const string sStringTooLong = "Eco.Internal.RTModelConst:sStringTooLong";
        [TResourceKeyString]
        public const string sTriggerlessTransitionsFormLoopFromState = "Eco.Internal.RTModelConst:sTriggerlessTransitionsFormLoopFromState";
        /// <summary>
        /// The body is empty, so a call has no effect of its own; the constants need no runtime
        /// setup because const values are fixed at compile time.
        /// </summary>
        public static void InitializeRTModelConst() {
        }
    }
    /// <summary>
    /// Keys under the prefix Eco.Internal.UndoConst. They are named for undo blocks (names, moving,
    /// renaming, merging, lookup by name or index), callable operations, and commit or rollback of
    /// transactions.
    /// </summary>
    public sealed class UndoConst {
        [TResourceKeyString]
        public const string sNameInUse = "Eco.Internal.UndoConst:sNameInUse";
        [TResourceKeyString]
        public const string sInvalidBlockName = "Eco.Internal.UndoConst:sInvalidBlockName";
        [TResourceKeyString]
        public const string sCannotMoveToTop = "Eco.Internal.UndoConst:sCannotMoveToTop";
        [TResourceKeyString]
        public const string sCannotMoveBlock = "Eco.Internal.UndoConst:sCannotMoveBlock";
        [TResourceKeyString]
        public const string sCannotRenameBlock = "Eco.Internal.UndoConst:sCannotRenameBlock";
        [TResourceKeyString]
        public const string sCannotMergeBlock = "Eco.Internal.UndoConst:sCannotMergeBlock";
        [TResourceKeyString]
        public const string sUnnamedBlockName = "Eco.Internal.UndoConst:sUnnamedBlockName";
        [TResourceKeyString]
        public const string sNoSuchBlock = "Eco.Internal.UndoConst:sNoSuchBlock";
        [TResourceKeyString]
        public const string sNoBlockWithIndex = "Eco.Internal.UndoConst:sNoBlockWithIndex";
        [TResourceKeyString]
        public const string sNotACallableOperation = "Eco.Internal.UndoConst:sNotACallableOperation";
        /// <summary>
        /// The last three keys are named for commit and rollback of transactions.
        /// </summary>
        [TResourceKeyString]
        public const string sUnmatchedCallToCommitTransaction = "Eco.Internal.UndoConst:sUnmatchedCallToCommitTransaction";
        [TResourceKeyString]
        public const string sCannotCommit_SubtransactionRolledBack = "Eco.Internal.UndoConst:sCannotCommit_SubtransactionRolledBack";
        [TResourceKeyString]
        public const string sUnmatchedCallToRollbackTransaction = "Eco.Internal.UndoConst:sUnmatchedCallToRollbackTransaction";
        /// <summary>
        /// Empty like InitializeRTModelConst; a call does nothing beyond what any static method
        /// call does.
        /// </summary>
        public static void InitializeUndoConst() {
        }
    }
    /// <summary>
    /// Holds no constants, only an empty initializer; its name is the unit name given to
    /// UndoCacheWrapper through TUnitName.
    /// </summary>
    public sealed class BoldUndoHandler {
        public static void InitializeUndoHandler() {
        }
    }
}
