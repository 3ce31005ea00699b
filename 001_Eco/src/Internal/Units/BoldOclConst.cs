/*
 * Supplies string constants used as keys, each marked with TResourceKeyString. Names with an s
 * prefix open and close the class, and names with an OclHelp prefix fill the middle. Every value
 * is the text Eco.Internal.BoldOclConst, then a colon, then the constant's own name with its exact
 * casing. Because field names are unique, every key string is unique too. Field order has no
 * effect on any value.
 */
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Eco.Internal.Units
{
    /// <summary>
    /// Sealed and holding only const fields, so its members are reached through the class name and
    /// it carries no state. The implicit public constructor would still allow an instance, but that
    /// instance would hold nothing.
    /// </summary>
    public sealed class BoldOclConst
    {
        /// <summary>
        /// Because these are const, the compiler copies each string into every assembly that
        /// references it. Changing a value here without rebuilding those assemblies leaves them
        /// using the old key.
        /// </summary>
        [TResourceKeyString] public const string sAssignNotSupported = "Eco.Internal.BoldOclConst:sAssignNotSupported";
        /// <summary>
        /// Traced for this line, the value is the prefix Eco.Internal.BoldOclConst, a colon, then
        /// sSetAsObjectNotSupported, giving one string with no spaces. A new key should keep that
        /// shape so it matches its siblings.
        /// </summary>
        [TResourceKeyString] public const string sSetAsObjectNotSupported = "Eco.Internal.BoldOclConst:sSetAsObjectNotSupported";
        [TResourceKeyString] public const string sIComparableNotImplemented = "Eco.Internal.BoldOclConst:sIComparableNotImplemented";
        [TResourceKeyString] public const string sUnknownTypeOfMemberOf = "Eco.Internal.BoldOclConst:sUnknownTypeOfMemberOf";
        [TResourceKeyString] public const string sUnknownTypeOfMember = "Eco.Internal.BoldOclConst:sUnknownTypeOfMember";
        /// <summary>
        /// sTypesDoNotConform and sArgumentsDoNotConform further down are separate keys with
        /// different strings. Code that picks one instead of the other gets a different entry even
        /// though the names are close.
        /// </summary>
        [TResourceKeyString] public const string sTypesDoNotConform = "Eco.Internal.BoldOclConst:sTypesDoNotConform";
        /// <summary>
        /// The OclHelp keys start here and run through OclHelpModifiedSinceTimeStamp. They follow a
        /// loose alphabetical order that ignores case.
        /// </summary>
        [TResourceKeyString] public const string OclHelpAbs = "Eco.Internal.BoldOclConst:OclHelpAbs";
        [TResourceKeyString] public const string OclHelpAllInstances = "Eco.Internal.BoldOclConst:OclHelpAllInstances";
        [TResourceKeyString] public const string OclHelpAllInstancesAtTime = "Eco.Internal.BoldOclConst:OclHelpAllInstancesAtTime";
        [TResourceKeyString] public const string OclHelpAllLoadedObjects = "Eco.Internal.BoldOclConst:OclHelpAllLoadedObjects";
        [TResourceKeyString] public const string OclHelpAllSubClasses = "Eco.Internal.BoldOclConst:OclHelpAllSubClasses";
        [TResourceKeyString] public const string OclHelpAllSuperTypes = "Eco.Internal.BoldOclConst:OclHelpAllSuperTypes";
        [TResourceKeyString] public const string OclHelpAppend = "Eco.Internal.BoldOclConst:OclHelpAppend";
        [TResourceKeyString] public const string OclHelpAsBag = "Eco.Internal.BoldOclConst:OclHelpAsBag";
        [TResourceKeyString] public const string OclHelpAsOrderedSet = "Eco.Internal.BoldOclConst:OclHelpAsOrderedSet";
        [TResourceKeyString] public const string OclHelpAsSequence = "Eco.Internal.BoldOclConst:OclHelpAsSequence";
        [TResourceKeyString] public const string OclHelpAsSet = "Eco.Internal.BoldOclConst:OclHelpAsSet";
        [TResourceKeyString] public const string OclHelpAssociationEnds = "Eco.Internal.BoldOclConst:OclHelpAssociationEnds";
        /// <summary>
        /// The suffix repeats the field name exactly: lower-case a in asString here, against
        /// upper-case A in OclHelpAsSet just above. Re-casing the field without the string, or the
        /// reverse, makes the two disagree, and an ordinal comparison treats the re-cased key as a
        /// different string.
        /// </summary>
        [TResourceKeyString] public const string OclHelpasString = "Eco.Internal.BoldOclConst:OclHelpasString";
        [TResourceKeyString] public const string OclHelpat = "Eco.Internal.BoldOclConst:OclHelpat";
        [TResourceKeyString] public const string OclHelpAtTime = "Eco.Internal.BoldOclConst:OclHelpAtTime";
        [TResourceKeyString] public const string OclHelpAttributes = "Eco.Internal.BoldOclConst:OclHelpAttributes";
        [TResourceKeyString] public const string OclHelpAverage = "Eco.Internal.BoldOclConst:OclHelpAverage";
        [TResourceKeyString] public const string OclHelpcollect = "Eco.Internal.BoldOclConst:OclHelpcollect";
        [TResourceKeyString] public const string OclHelpconcat = "Eco.Internal.BoldOclConst:OclHelpconcat";
        [TResourceKeyString] public const string OclHelpCount = "Eco.Internal.BoldOclConst:OclHelpCount";
        [TResourceKeyString] public const string OclHelpCreate = "Eco.Internal.BoldOclConst:OclHelpCreate";
        [TResourceKeyString] public const string OclHelpDelete = "Eco.Internal.BoldOclConst:OclHelpDelete";
        [TResourceKeyString] public const string OclHelpdifference = "Eco.Internal.BoldOclConst:OclHelpdifference";
        [TResourceKeyString] public const string OclHelpEmptyList = "Eco.Internal.BoldOclConst:OclHelpEmptyList";
        [TResourceKeyString] public const string OclHelpexcluding = "Eco.Internal.BoldOclConst:OclHelpexcluding";
        [TResourceKeyString] public const string OclHelpExisting = "Eco.Internal.BoldOclConst:OclHelpExisting";
        [TResourceKeyString] public const string OclHelpExists = "Eco.Internal.BoldOclConst:OclHelpExists";
        [TResourceKeyString] public const string OclHelpExternalId = "Eco.Internal.BoldOclConst:OclHelpExternalId";
        [TResourceKeyString] public const string OclHelpFilterOnType = "Eco.Internal.BoldOclConst:OclHelpFilterOnType";
        [TResourceKeyString] public const string OclHelpfirst = "Eco.Internal.BoldOclConst:OclHelpfirst";
        [TResourceKeyString] public const string OclHelpFloor = "Eco.Internal.BoldOclConst:OclHelpFloor";
        [TResourceKeyString] public const string OclHelpForAll = "Eco.Internal.BoldOclConst:OclHelpForAll";
        /// <summary>
        /// OclHelpFormatDateTime sits before OclHelpFormat, breaking the alphabetical run. Entries
        /// can be placed anywhere in the class without changing any key.
        /// </summary>
        [TResourceKeyString] public const string OclHelpFormatDateTime = "Eco.Internal.BoldOclConst:OclHelpFormatDateTime";
        [TResourceKeyString] public const string OclHelpFormat = "Eco.Internal.BoldOclConst:OclHelpFormat";
        [TResourceKeyString] public const string OclHelpimplies = "Eco.Internal.BoldOclConst:OclHelpimplies";
        [TResourceKeyString] public const string OclHelpincludes = "Eco.Internal.BoldOclConst:OclHelpincludes";
        [TResourceKeyString] public const string OclHelpindexOf = "Eco.Internal.BoldOclConst:OclHelpindexOf";
        [TResourceKeyString] public const string OclHelpIncludesAll = "Eco.Internal.BoldOclConst:OclHelpIncludesAll";
        [TResourceKeyString] public const string OclHelpIncluding = "Eco.Internal.BoldOclConst:OclHelpIncluding";
        [TResourceKeyString] public const string OclHelpInDateRange = "Eco.Internal.BoldOclConst:OclHelpInDateRange";
        [TResourceKeyString] public const string OclHelpIntersection = "Eco.Internal.BoldOclConst:OclHelpIntersection";
        [TResourceKeyString] public const string OclHelpInTimeRange = "Eco.Internal.BoldOclConst:OclHelpInTimeRange";
        /// <summary>
        /// OclHelpisEmpty and OclHelpisNull use a lower-case i, while OclHelpNotEmpty further down
        /// uses an upper-case N. Each value keeps its own field's casing.
        /// </summary>
        [TResourceKeyString] public const string OclHelpisEmpty = "Eco.Internal.BoldOclConst:OclHelpisEmpty";
        [TResourceKeyString] public const string OclHelpisNull = "Eco.Internal.BoldOclConst:OclHelpisNull";
        [TResourceKeyString] public const string OclHelplast = "Eco.Internal.BoldOclConst:OclHelplast";
        [TResourceKeyString] public const string OclHelpLength = "Eco.Internal.BoldOclConst:OclHelpLength";
        [TResourceKeyString] public const string OclHelpLet = "Eco.Internal.BoldOclConst:OclHelpLet";
        /// <summary>
        /// OclHelpListAdd, OclHelpListClear, OclHelpListRemove and OclHelpListRemoveAt share the
        /// OclHelpList prefix. RemoveAt is its own key with its own string, not a variant derived
        /// from Remove, so both entries are needed.
        /// </summary>
        [TResourceKeyString] public const string OclHelpListAdd = "Eco.Internal.BoldOclConst:OclHelpListAdd";
        [TResourceKeyString] public const string OclHelpListClear = "Eco.Internal.BoldOclConst:OclHelpListClear";
        [TResourceKeyString] public const string OclHelpListRemove = "Eco.Internal.BoldOclConst:OclHelpListRemove";
        [TResourceKeyString] public const string OclHelpListRemoveAt = "Eco.Internal.BoldOclConst:OclHelpListRemoveAt";
        /// <summary>
        /// OclHelpMax, OclHelpMaxLength and OclHelpMaxvalue are three separate keys. Maxvalue uses
        /// a lower-case v while OclHelpMinValue uses an upper-case V, and the values follow each
        /// spelling.
        /// </summary>
        [TResourceKeyString] public const string OclHelpMax = "Eco.Internal.BoldOclConst:OclHelpMax";
        [TResourceKeyString] public const string OclHelpMaxLength = "Eco.Internal.BoldOclConst:OclHelpMaxLength";
        [TResourceKeyString] public const string OclHelpMaxvalue = "Eco.Internal.BoldOclConst:OclHelpMaxvalue";
        [TResourceKeyString] public const string OclHelpMin = "Eco.Internal.BoldOclConst:OclHelpMin";
        [TResourceKeyString] public const string OclHelpMinValue = "Eco.Internal.BoldOclConst:OclHelpMinValue";
        [TResourceKeyString] public const string OclHelpNotEmpty = "Eco.Internal.BoldOclConst:OclHelpNotEmpty";
        [TResourceKeyString] public const string OclHelpObjectTimeStamp = "Eco.Internal.BoldOclConst:OclHelpObjectTimeStamp";
        /// <summary>
        /// The Ocl part of the next names appears both as Ocl and as ocl, for example
        /// OclHelpOclAsType against OclHelpoclGetStates. The key strings follow each spelling
        /// verbatim, so a search for a key needs to be case-sensitive to land on the right field.
        /// </summary>
        [TResourceKeyString] public const string OclHelpOclAsType = "Eco.Internal.BoldOclConst:OclHelpOclAsType";
        [TResourceKeyString] public const string OclHelpoclGetStates = "Eco.Internal.BoldOclConst:OclHelpoclGetStates";
        [TResourceKeyString] public const string OclHelpoclGetTriggers = "Eco.Internal.BoldOclConst:OclHelpoclGetTriggers";
        [TResourceKeyString] public const string OclHelpoclIsInState = "Eco.Internal.BoldOclConst:OclHelpoclIsInState";
        [TResourceKeyString] public const string OclHelpoclIsKindOf = "Eco.Internal.BoldOclConst:OclHelpoclIsKindOf";
        [TResourceKeyString] public const string OclHelpOclIsTypeOf = "Eco.Internal.BoldOclConst:OclHelpOclIsTypeOf";
        [TResourceKeyString] public const string OclHelpoclType = "Eco.Internal.BoldOclConst:OclHelpoclType";
        /// <summary>
        /// The three OclHelporder keys differ only after the word order, ending in by, Descending
        /// and Generic.
        /// </summary>
        [TResourceKeyString] public const string OclHelporderby = "Eco.Internal.BoldOclConst:OclHelporderby";
        [TResourceKeyString] public const string OclHelporderDescending = "Eco.Internal.BoldOclConst:OclHelporderDescending";
        [TResourceKeyString] public const string OclHelporderGeneric = "Eco.Internal.BoldOclConst:OclHelporderGeneric";
        [TResourceKeyString] public const string OclHelpPad = "Eco.Internal.BoldOclConst:OclHelpPad";
        [TResourceKeyString] public const string OclHelpPostPad = "Eco.Internal.BoldOclConst:OclHelpPostPad";
        [TResourceKeyString] public const string OclHelpPrepend = "Eco.Internal.BoldOclConst:OclHelpPrepend";
        [TResourceKeyString] public const string OclHelpRegExpMatch = "Eco.Internal.BoldOclConst:OclHelpRegExpMatch";
        [TResourceKeyString] public const string OclHelpreject = "Eco.Internal.BoldOclConst:OclHelpreject";
        [TResourceKeyString] public const string OclHelpRound = "Eco.Internal.BoldOclConst:OclHelpRound";
        [TResourceKeyString] public const string OclHelpsafeCast = "Eco.Internal.BoldOclConst:OclHelpsafeCast";
        [TResourceKeyString] public const string OclHelpSelect = "Eco.Internal.BoldOclConst:OclHelpSelect";
        [TResourceKeyString] public const string OclHelpSize = "Eco.Internal.BoldOclConst:OclHelpSize";
        /// <summary>
        /// OclHelpSQLLike and OclHelpSQLLikeCaseInsensitive are two keys. The second is not built
        /// from the first at run time; its whole string is written out here.
        /// </summary>
        [TResourceKeyString] public const string OclHelpSQLLike = "Eco.Internal.BoldOclConst:OclHelpSQLLike";
        [TResourceKeyString] public const string OclHelpSQLLikeCaseInsensitive = "Eco.Internal.BoldOclConst:OclHelpSQLLikeCaseInsensitive";
        /// <summary>
        /// Of the four StrTo keys, only OclHelpstrToInt starts its suffix with a lower-case s, and
        /// its value matches that spelling.
        /// </summary>
        [TResourceKeyString] public const string OclHelpStrToDate = "Eco.Internal.BoldOclConst:OclHelpStrToDate";
        [TResourceKeyString] public const string OclHelpStrToDateTime = "Eco.Internal.BoldOclConst:OclHelpStrToDateTime";
        [TResourceKeyString] public const string OclHelpstrToInt = "Eco.Internal.BoldOclConst:OclHelpstrToInt";
        [TResourceKeyString] public const string OclHelpStrToTime = "Eco.Internal.BoldOclConst:OclHelpStrToTime";
        [TResourceKeyString] public const string OclHelpSubSequence = "Eco.Internal.BoldOclConst:OclHelpSubSequence";
        [TResourceKeyString] public const string OclHelpSubString = "Eco.Internal.BoldOclConst:OclHelpSubString";
        /// <summary>
        /// OclHelpSum, OclHelpSumDecimal and OclHelpsumTime are three separate keys, the third with
        /// a lower-case s after the prefix.
        /// </summary>
        [TResourceKeyString] public const string OclHelpSum = "Eco.Internal.BoldOclConst:OclHelpSum";
        [TResourceKeyString] public const string OclHelpSumDecimal = "Eco.Internal.BoldOclConst:OclHelpSumDecimal";
        [TResourceKeyString] public const string OclHelpsumTime = "Eco.Internal.BoldOclConst:OclHelpsumTime";
        [TResourceKeyString] public const string OclHelpSuperTypes = "Eco.Internal.BoldOclConst:OclHelpSuperTypes";
        [TResourceKeyString] public const string OclHelpSymmetricDifference = "Eco.Internal.BoldOclConst:OclHelpSymmetricDifference";
        [TResourceKeyString] public const string OclHelpTaggedValue = "Eco.Internal.BoldOclConst:OclHelpTaggedValue";
        [TResourceKeyString] public const string OclHelpTimeStampToTime = "Eco.Internal.BoldOclConst:OclHelpTimeStampToTime";
        [TResourceKeyString] public const string OclHelpTimeToTimeStamp = "Eco.Internal.BoldOclConst:OclHelpTimeToTimeStamp";
        [TResourceKeyString] public const string OclHelptoLower = "Eco.Internal.BoldOclConst:OclHelptoLower";
        [TResourceKeyString] public const string OclHelpToUpper = "Eco.Internal.BoldOclConst:OclHelpToUpper";
        [TResourceKeyString] public const string OclHelpTypeName = "Eco.Internal.BoldOclConst:OclHelpTypeName";
        [TResourceKeyString] public const string OclHelpunion = "Eco.Internal.BoldOclConst:OclHelpunion";
        /// <summary>
        /// Placed out of alphabetical order, this is the last OclHelp key. The s-prefixed keys
        /// resume right after it.
        /// </summary>
        [TResourceKeyString] public const string OclHelpModifiedSinceTimeStamp = "Eco.Internal.BoldOclConst:OclHelpModifiedSinceTimeStamp";
        [TResourceKeyString] public const string sClassHasNoStateMachine = "Eco.Internal.BoldOclConst:sClassHasNoStateMachine";
        [TResourceKeyString] public const string sUnknownState = "Eco.Internal.BoldOclConst:sUnknownState";
        [TResourceKeyString] public const string sResultMustBeObjectList = "Eco.Internal.BoldOclConst:sResultMustBeObjectList";
        [TResourceKeyString] public const string sCannotPerformPSEvalWithoutSystem = "Eco.Internal.BoldOclConst:sCannotPerformPSEvalWithoutSystem";
        [TResourceKeyString] public const string sCollectionLiteralsNotSupported = "Eco.Internal.BoldOclConst:sCollectionLiteralsNotSupported";
        [TResourceKeyString] public const string sPersistentMembersRequired = "Eco.Internal.BoldOclConst:sPersistentMembersRequired";
        [TResourceKeyString] public const string sBooleanOperatorRequired = "Eco.Internal.BoldOclConst:sBooleanOperatorRequired";
        [TResourceKeyString] public const string sCannotCompareBooleanToLiteral = "Eco.Internal.BoldOclConst:sCannotCompareBooleanToLiteral";
        [TResourceKeyString] public const string sEnumNameNotValid = "Eco.Internal.BoldOclConst:sEnumNameNotValid";
        [TResourceKeyString] public const string sTypeNotSupportedOnOLW = "Eco.Internal.BoldOclConst:sTypeNotSupportedOnOLW";
        [TResourceKeyString] public const string sIllegalTypeForLoopVar = "Eco.Internal.BoldOclConst:sIllegalTypeForLoopVar";
        [TResourceKeyString] public const string sOnlyRolesMayBeQualified = "Eco.Internal.BoldOclConst:sOnlyRolesMayBeQualified";
        [TResourceKeyString] public const string sRoleNotQualified = "Eco.Internal.BoldOclConst:sRoleNotQualified";
        [TResourceKeyString] public const string sNoDeduceMethod = "Eco.Internal.BoldOclConst:sNoDeduceMethod";
        /// <summary>
        /// The sSameTypeAs keys that follow name a loop variable, Arg1, Arg2, Arg3 and the list
        /// elements of Arg1 or Arg2 in their suffixes. Each is a distinct string, so a caller must
        /// use the exact one for its case.
        /// </summary>
        [TResourceKeyString] public const string sSameTypeAsLoopVar = "Eco.Internal.BoldOclConst:sSameTypeAsLoopVar";
        [TResourceKeyString] public const string sSameTypeAsArg1 = "Eco.Internal.BoldOclConst:sSameTypeAsArg1";
        [TResourceKeyString] public const string sSameTypeAsListElemOfArg1 = "Eco.Internal.BoldOclConst:sSameTypeAsListElemOfArg1";
        [TResourceKeyString] public const string sSameTypeAsArg2 = "Eco.Internal.BoldOclConst:sSameTypeAsArg2";
        [TResourceKeyString] public const string sSameTypeAsArg3 = "Eco.Internal.BoldOclConst:sSameTypeAsArg3";
        /// <summary>
        /// sLeastCommonSuperTypeArg1Arg2 and sLeastCommonSuperTypeArg2Arg3 differ only in the
        /// argument pair at the end of both name and value.
        /// </summary>
        [TResourceKeyString] public const string sLeastCommonSuperTypeArg1Arg2 = "Eco.Internal.BoldOclConst:sLeastCommonSuperTypeArg1Arg2";
        [TResourceKeyString] public const string sLeastCommonSuperTypeArg2Arg3 = "Eco.Internal.BoldOclConst:sLeastCommonSuperTypeArg2Arg3";
        [TResourceKeyString] public const string sSameTypeAsListElemOfArg2 = "Eco.Internal.BoldOclConst:sSameTypeAsListElemOfArg2";
        /// <summary>
        /// The four sTypeIs keys end in ObjectList, Object, MetaType and Arg2. Because
        /// sTypeIsObject is a prefix of sTypeIsObjectList, a prefix match on key text would hit
        /// both, while exact equality tells them apart.
        /// </summary>
        [TResourceKeyString] public const string sTypeIsObjectList = "Eco.Internal.BoldOclConst:sTypeIsObjectList";
        [TResourceKeyString] public const string sTypeIsObject = "Eco.Internal.BoldOclConst:sTypeIsObject";
        [TResourceKeyString] public const string sTypeIsMetaType = "Eco.Internal.BoldOclConst:sTypeIsMetaType";
        [TResourceKeyString] public const string sTypeIsArg2 = "Eco.Internal.BoldOclConst:sTypeIsArg2";
        /// <summary>
        /// The sArg1Asa keys end in OrderedSet, Bag, Sequence and Set, keeping the Asa spelling in
        /// name and value alike. This order differs from the OclHelpAs keys above, which run Bag,
        /// OrderedSet, Sequence, Set.
        /// </summary>
        [TResourceKeyString] public const string sArg1AsaOrderedSet = "Eco.Internal.BoldOclConst:sArg1AsaOrderedSet";
        [TResourceKeyString] public const string sArg1AsaBag = "Eco.Internal.BoldOclConst:sArg1AsaBag";
        [TResourceKeyString] public const string sArg1AsaSequence = "Eco.Internal.BoldOclConst:sArg1AsaSequence";
        [TResourceKeyString] public const string sArg1AsaSet = "Eco.Internal.BoldOclConst:sArg1AsaSet";
        [TResourceKeyString] public const string sListWithTypeOfArg2 = "Eco.Internal.BoldOclConst:sListWithTypeOfArg2";
        /// <summary>
        /// This is the only name with an underscore, and the underscore is part of the key string
        /// too. It cannot be dropped from the name without also dropping it from the value.
        /// </summary>
        [TResourceKeyString] public const string sBoolean_TypesMustShareDomain = "Eco.Internal.BoldOclConst:sBoolean_TypesMustShareDomain";
        [TResourceKeyString] public const string sNotAllowedForSQLEvaluation = "Eco.Internal.BoldOclConst:sNotAllowedForSQLEvaluation";
        [TResourceKeyString] public const string sExpressionNotComplete = "Eco.Internal.BoldOclConst:sExpressionNotComplete";
        [TResourceKeyString] public const string sOclSyntaxError = "Eco.Internal.BoldOclConst:sOclSyntaxError";
        [TResourceKeyString] public const string sEvaluatorUnfitForEvaluation = "Eco.Internal.BoldOclConst:sEvaluatorUnfitForEvaluation";
        /// <summary>
        /// The lower-case l in sVariablelacksType is kept in the value exactly as written.
        /// </summary>
        [TResourceKeyString] public const string sVariablelacksType = "Eco.Internal.BoldOclConst:sVariablelacksType";
        [TResourceKeyString] public const string sArgumentsDoNotConform = "Eco.Internal.BoldOclConst:sArgumentsDoNotConform";
        [TResourceKeyString] public const string sOperationsCannotHaveQualifiers = "Eco.Internal.BoldOclConst:sOperationsCannotHaveQualifiers";
        /// <summary>
        /// This is the last key of the class. A key added after it should follow the same pattern:
        /// the TResourceKeyString mark and a value built from the class prefix, a colon and the
        /// field name.
        /// </summary>
        [TResourceKeyString] public const string sInvalidConstraint = "Eco.Internal.BoldOclConst:sInvalidConstraint";
    }
}
