/*
 * Defines the resource keys for the error, log and parse messages of the business-object
 * representation layer, each one a public string constant marked with TResourceKeyString. Every
 * value is the prefix "Eco.Internal.BORepresentationConst:" followed by the constant's own name.
 * Because field names are distinct, the keys are distinct too. Callers pass these constants rather
 * than literal text, and no message wording is defined here. A static constructor calls
 * InitializeResources, whose body is empty.
 */
namespace Eco.Internal.Units
{
    using Borland.Delphi;

    /// <summary>
    /// Sealed, but it still gets the implicit public constructor, although every member is static
    /// or const. The fields are const, so the compiler copies their values into each assembly that
    /// references them. Changing a key therefore reaches those assemblies only after they are
    /// rebuilt.
    /// </summary>
    public sealed class BORepresentationConst
    {
        /// <summary>
        /// Every key here carries this attribute, and new keys follow the same pattern. The prefix
        /// reads Eco.Internal.BORepresentationConst, not the class's real namespace
        /// Eco.Internal.Units, so a key cannot be built from
        /// typeof(BORepresentationConst).FullName. Copy the literal prefix instead.
        /// </summary>
        [TResourceKeyString]
        public const string sRoleNotQualified = "Eco.Internal.BORepresentationConst:sRoleNotQualified";
        [TResourceKeyString]
        public const string sNoCommonSuperClass = "Eco.Internal.BORepresentationConst:sNoCommonSuperClass";
        [TResourceKeyString]
        public const string sNoSuchRoleInClass = "Eco.Internal.BORepresentationConst:sNoSuchRoleInClass";
        [TResourceKeyString]
        public const string sNoPersistenceControllerAvailable = "Eco.Internal.BORepresentationConst:sNoPersistenceControllerAvailable";
        [TResourceKeyString]
        public const string sForeignObjectsInUpdateDatabase = "Eco.Internal.BORepresentationConst:sForeignObjectsInUpdateDatabase";
        [TResourceKeyString]
        public const string sSupportsSyncIsNotEnabled = "Eco.Internal.BORepresentationConst:sSupportsSyncIsNotEnabled";
        [TResourceKeyString]
        public const string sOptimisticLockingConflict = "Eco.Internal.BORepresentationConst:sOptimisticLockingConflict";
        [TResourceKeyString]
        public const string sListContainsNullLocator = "Eco.Internal.BORepresentationConst:sListContainsNullLocator";
        [TResourceKeyString]
        public const string sCantUpdateTransientObject = "Eco.Internal.BORepresentationConst:sCantUpdateTransientObject";
        [TResourceKeyString]
        public const string sCantAccessVersionInfoWithoutAPersistenceMapper = "Eco.Internal.BORepresentationConst:sCantAccessVersionInfoWithoutAPersistenceMapper";
        /// <summary>
        /// The sRegion keys cover region errors and region logging. The three sRegionLog entries
        /// are named for added regions, expanding parents and expanding subregions, but their text
        /// and any placeholders are not defined in this class.
        /// </summary>
        [TResourceKeyString]
        public const string sRegionHasWrongRootClass = "Eco.Internal.BORepresentationConst:sRegionHasWrongRootClass";
        [TResourceKeyString]
        public const string sRegionLogAddedRegions = "Eco.Internal.BORepresentationConst:sRegionLogAddedRegions";
        [TResourceKeyString]
        public const string sRegionLogExpandingParents = "Eco.Internal.BORepresentationConst:sRegionLogExpandingParents";
        [TResourceKeyString]
        public const string sRegionLogExpandingSubregions = "Eco.Internal.BORepresentationConst:sRegionLogExpandingSubregions";
        /// <summary>
        /// The keys from sParseErrorMessage through sParseUndefinedReference form the parser group,
        /// ten in all. They cover a wrong token, an expected class, member or region name, a
        /// non-role member, multiple definitions, an unknown class and an undefined reference. A
        /// search for the sParse prefix finds every one of them.
        /// </summary>
        [TResourceKeyString]
        public const string sParseErrorMessage = "Eco.Internal.BORepresentationConst:sParseErrorMessage";
        [TResourceKeyString]
        public const string sParseWrongToken = "Eco.Internal.BORepresentationConst:sParseWrongToken";
        [TResourceKeyString]
        public const string sParseClassNameExpected = "Eco.Internal.BORepresentationConst:sParseClassNameExpected";
        [TResourceKeyString]
        public const string sParseMemberNameExpected = "Eco.Internal.BORepresentationConst:sParseMemberNameExpected";
        [TResourceKeyString]
        public const string sParseRegionNameExpected = "Eco.Internal.BORepresentationConst:sParseRegionNameExpected";
        [TResourceKeyString]
        public const string sParseXNotaMemberOfY = "Eco.Internal.BORepresentationConst:sParseXNotaMemberOfY";
        [TResourceKeyString]
        public const string sParseMemberNotARole = "Eco.Internal.BORepresentationConst:sParseMemberNotARole";
        [TResourceKeyString]
        public const string sParseMultipleDefinitions = "Eco.Internal.BORepresentationConst:sParseMultipleDefinitions";
        [TResourceKeyString]
        public const string sParseUnknownClassName = "Eco.Internal.BORepresentationConst:sParseUnknownClassName";
        [TResourceKeyString]
        public const string sParseUndefinedReference = "Eco.Internal.BORepresentationConst:sParseUndefinedReference";
        /// <summary>
        /// Up to sCacheContentMismatch these keys concern link and cache updates. Callers pass the
        /// string value, not the field name, so the text after the colon has to keep matching the
        /// field name character for character.
        /// </summary>
        [TResourceKeyString]
        public const string sMultiLinksNotModifiableInICache = "Eco.Internal.BORepresentationConst:sMultiLinksNotModifiableInICache";
        [TResourceKeyString]
        public const string sCannotSetLinkObjectReference = "Eco.Internal.BORepresentationConst:sCannotSetLinkObjectReference";
        [TResourceKeyString]
        public const string sCannotLinkLinkedSingleLink = "Eco.Internal.BORepresentationConst:sCannotLinkLinkedSingleLink";
        [TResourceKeyString]
        public const string sCannotLinkAssignedSingleLink = "Eco.Internal.BORepresentationConst:sCannotLinkAssignedSingleLink";
        [TResourceKeyString]
        public const string sCannotSetOrderNumOnUnassignedLink = "Eco.Internal.BORepresentationConst:sCannotSetOrderNumOnUnassignedLink";
        [TResourceKeyString]
        public const string sCannotSetValueOfNonembeddedLinkInCache = "Eco.Internal.BORepresentationConst:sCannotSetValueOfNonembeddedLinkInCache";
        [TResourceKeyString]
        public const string sCacheContentMismatch = "Eco.Internal.BORepresentationConst:sCacheContentMismatch";
        [TResourceKeyString]
        public const string sIllegalArrayDimension = "Eco.Internal.BORepresentationConst:sIllegalArrayDimension";
        /// <summary>
        /// The keys from here to sCannotDeleteObject concern creating, destroying, deleting and
        /// persisting objects, plus access to object IDs and list elements.
        /// </summary>
        [TResourceKeyString]
        public const string sAllowObjectDestructionMatchingCallMissing = "Eco.Internal.BORepresentationConst:sAllowObjectDestructionMatchingCallMissing";
        [TResourceKeyString]
        public const string sObjectNotDestroyable = "Eco.Internal.BORepresentationConst:sObjectNotDestroyable";
        [TResourceKeyString]
        public const string sCantInstansiateAbstract = "Eco.Internal.BORepresentationConst:sCantInstansiateAbstract";
        [TResourceKeyString]
        public const string sCannotDestroyDirectly = "Eco.Internal.BORepresentationConst:sCannotDestroyDirectly";
        [TResourceKeyString]
        public const string sNoMemberWithName = "Eco.Internal.BORepresentationConst:sNoMemberWithName";
        [TResourceKeyString]
        public const string sCannotMakePersistent = "Eco.Internal.BORepresentationConst:sCannotMakePersistent";
        [TResourceKeyString]
        public const string sCannotMakeLinkPersistent = "Eco.Internal.BORepresentationConst:sCannotMakeLinkPersistent";
        [TResourceKeyString]
        public const string sObjectIDIsInternal = "Eco.Internal.BORepresentationConst:sObjectIDIsInternal";
        [TResourceKeyString]
        public const string sObjectNotAssigned = "Eco.Internal.BORepresentationConst:sObjectNotAssigned";
        [TResourceKeyString]
        public const string sElementNotObject = "Eco.Internal.BORepresentationConst:sElementNotObject";
        [TResourceKeyString]
        public const string sNoSuitableConstructorFound = "Eco.Internal.BORepresentationConst:sNoSuitableConstructorFound";
        [TResourceKeyString]
        public const string sElementIsReadOnly = "Eco.Internal.BORepresentationConst:sElementIsReadOnly";
        [TResourceKeyString]
        public const string sListIsReadOnly = "Eco.Internal.BORepresentationConst:sListIsReadOnly";
        [TResourceKeyString]
        public const string sPreDeleteFailed = "Eco.Internal.BORepresentationConst:sPreDeleteFailed";
        [TResourceKeyString]
        public const string sParameterNotReferingAnEcoObject = "Eco.Internal.BORepresentationConst:sParameterNotReferingAnEcoObject";
        [TResourceKeyString]
        public const string sCannotDeleteDeletedObject = "Eco.Internal.BORepresentationConst:sCannotDeleteDeletedObject";
        [TResourceKeyString]
        public const string sCannotDeleteObject = "Eco.Internal.BORepresentationConst:sCannotDeleteObject";
        /// <summary>
        /// The keys from here to sStringTooLong concern assignments, read-only lists and ends,
        /// derived members, enumerator position and class membership in the model.
        /// </summary>
        [TResourceKeyString]
        public const string sCannotSetAssociationEndDirectly = "Eco.Internal.BORepresentationConst:sCannotSetAssociationEndDirectly";
        [TResourceKeyString]
        public const string sCannotSetOrderNo_NotAReference = "Eco.Internal.BORepresentationConst:sCannotSetOrderNo_NotAReference";
        [TResourceKeyString]
        public const string sIncompatibleAssignment = "Eco.Internal.BORepresentationConst:sIncompatibleAssignment";
        [TResourceKeyString]
        public const string sNoObjectsInParameter = "Eco.Internal.BORepresentationConst:sNoObjectsInParameter";
        [TResourceKeyString]
        public const string sClassNotVersioned = "Eco.Internal.BORepresentationConst:sClassNotVersioned";
        [TResourceKeyString]
        public const string sListOfLinkObjectsIsReadOnly = "Eco.Internal.BORepresentationConst:sListOfLinkObjectsIsReadOnly";
        [TResourceKeyString]
        public const string sEndOfLinkObjectIsReadOnly = "Eco.Internal.BORepresentationConst:sEndOfLinkObjectIsReadOnly";
        [TResourceKeyString]
        public const string sMemberIsDerived = "Eco.Internal.BORepresentationConst:sMemberIsDerived";
        [TResourceKeyString]
        public const string sDerivedAssociationIsReadOnly = "Eco.Internal.BORepresentationConst:sDerivedAssociationIsReadOnly";
        [TResourceKeyString]
        public const string sEnumeratorIsPositionedBeforeFirstElement = "Eco.Internal.BORepresentationConst:sEnumeratorIsPositionedBeforeFirstElement";
        [TResourceKeyString]
        public const string sEnumeratorIsPositionedAfterLastElement = "Eco.Internal.BORepresentationConst:sEnumeratorIsPositionedAfterLastElement";
        [TResourceKeyString]
        public const string sClassIsNotInModel = "Eco.Internal.BORepresentationConst:sClassIsNotInModel";
        [TResourceKeyString]
        public const string sStringTooLong = "Eco.Internal.BORepresentationConst:sStringTooLong";
        [TResourceKeyString]
        public const string sMemberFailureMessage = "Eco.Internal.BORepresentationConst:sMemberFailureMessage";
        [TResourceKeyString]
        public const string sClassFailureMessage = "Eco.Internal.BORepresentationConst:sClassFailureMessage";
        [TResourceKeyString]
        public const string sObjectsBelongToDifferentEcoSpace = "Eco.Internal.BORepresentationConst:sObjectsBelongToDifferentEcoSpace";
        [TResourceKeyString]
        public const string sEcoTypeLacksNetClass = "Eco.Internal.BORepresentationConst:sEcoTypeLacksNetClass";
        [TResourceKeyString]
        public const string sInvalidCallToInternalConstructor = "Eco.Internal.BORepresentationConst:sInvalidCallToInternalConstructor";
        [TResourceKeyString]
        public const string sUnknownMethodOnClass = "Eco.Internal.BORepresentationConst:sUnknownMethodOnClass";
        [TResourceKeyString]
        public const string sCannotSetStateAttributeDirectly = "Eco.Internal.BORepresentationConst:sCannotSetStateAttributeDirectly";
        [TResourceKeyString]
        public const string sAttributeDoesNotAllowNull = "Eco.Internal.BORepresentationConst:sAttributeDoesNotAllowNull";
        /// <summary>
        /// CacheNotActive lacks the leading s used by its neighbours, yet its value follows the
        /// same rule: the prefix plus the exact field name, ending in ":CacheNotActive".
        /// </summary>
        [TResourceKeyString]
        public const string CacheNotActive = "Eco.Internal.BORepresentationConst:CacheNotActive";
        [TResourceKeyString]
        public const string sIncompatibleTypesInSetAsObject = "Eco.Internal.BORepresentationConst:sIncompatibleTypesInSetAsObject";
        [TResourceKeyString]
        public const string sWrongParamCount = "Eco.Internal.BORepresentationConst:sWrongParamCount";
        [TResourceKeyString]
        public const string sInvalidParamType = "Eco.Internal.BORepresentationConst:sInvalidParamType";
        /// <summary>
        /// The last six keys concern state, region and trigger names and transitions, including
        /// ambiguous transitions for one trigger and the lack of a valid initial transition.
        /// </summary>
        [TResourceKeyString]
        public const string sUnknownStateName = "Eco.Internal.BORepresentationConst:sUnknownStateName";
        [TResourceKeyString]
        public const string sUnknownRegionName = "Eco.Internal.BORepresentationConst:sUnknownRegionName";
        [TResourceKeyString]
        public const string sUnknownTriggerName = "Eco.Internal.BORepresentationConst:sUnknownTriggerName";
        [TResourceKeyString]
        public const string sAmbiguousTransitionsForTrigger = "Eco.Internal.BORepresentationConst:sAmbiguousTransitionsForTrigger";
        [TResourceKeyString]
        public const string sNoValidInitialTransition = "Eco.Internal.BORepresentationConst:sNoValidInitialTransition";
        [TResourceKeyString]
        public const string sNoTransition = "Eco.Internal.BORepresentationConst:sNoTransition";

        /// <summary>
        /// Runs once, before the first access to a non-const static member such as
        /// InitializeResources. Reading one of the constants above is resolved at compile time and
        /// does not trigger it.
        /// </summary>
        static BORepresentationConst()
        {
            BORepresentationConst.InitializeResources();
        }

        /// <summary>
        /// Public and empty, so calling it only makes sure the static constructor has run. Repeated
        /// calls do nothing more.
        /// </summary>
        public static void InitializeResources()
        {
        }
    }
}
