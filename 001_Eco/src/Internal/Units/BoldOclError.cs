/*
 * Declares string constants used as resource keys, each named for an OCL error condition and each
 * carrying the TResourceKeyString attribute. Every key's text is "Eco.Internal.BoldOclError:"
 * followed by the constant's own name. The static constructor forces the
 * Borland.Delphi.Units.System type initializer to run and then calls Initialize. A private nested
 * class holds four fields typed with OCL error types.
 */
namespace Eco.Internal.Units 
{
	using System;
	using Borland.Delphi;

    #region Type BoldOclError
    /// <summary>
    /// The class holds no instance state. Callers read the keys as BoldOclError.&lt;name&gt;.
    /// Because they are const strings, each caller compiles the text in, so a changed value only
    /// reaches code that is recompiled against this class.
    /// </summary>
    public sealed class BoldOclError {
        /// <summary>
        /// Each value is the hand-written prefix "Eco.Internal.BoldOclError:" plus the constant's
        /// own name. For example, boeOverloadNotSupportedForIterators maps to
        /// "Eco.Internal.BoldOclError:boeOverloadNotSupportedForIterators". Keep that pairing when
        /// adding or renaming a key. The prefix is not taken from the class's namespace, which is
        /// Eco.Internal.Units.
        /// </summary>
        [TResourceKeyString]
        public const string boeOverloadNotSupportedForIterators = "Eco.Internal.BoldOclError:boeOverloadNotSupportedForIterators";
        [TResourceKeyString]
        public const string boeNoOverloadWithXParameters = "Eco.Internal.BoldOclError:boeNoOverloadWithXParameters";
        [TResourceKeyString]
        public const string boeTimeExpressionsUnImpl = "Eco.Internal.BoldOclError:boeTimeExpressionsUnImpl";
        [TResourceKeyString]
        public const string boeUserSpecifiedEnumsUnImpl = "Eco.Internal.BoldOclError:boeUserSpecifiedEnumsUnImpl";

        /// <summary>
        /// From boePackageSpecUnImpl down to boeOperationNotAllowedOnDerivedMembers, the keys keep
        /// the boe prefix and the same rule that the suffix equals the name. Since names cannot
        /// repeat, no two keys share a value.
        /// </summary>
        [TResourceKeyString]
        public const string boePackageSpecUnImpl = "Eco.Internal.BoldOclError:boePackageSpecUnImpl";
        [TResourceKeyString]
        public const string boeConversionError = "Eco.Internal.BoldOclError:boeConversionError";
        [TResourceKeyString]
        public const string boeInvalidMemberName = "Eco.Internal.BoldOclError:boeInvalidMemberName";
        [TResourceKeyString]
        public const string boeInvalidEnumName = "Eco.Internal.BoldOclError:boeInvalidEnumName";
        [TResourceKeyString]
        public const string boeInvalidLoopVariable = "Eco.Internal.BoldOclError:boeInvalidLoopVariable";
        [TResourceKeyString]
        public const string boeInvalidQualifier = "Eco.Internal.BoldOclError:boeInvalidQualifier";
        [TResourceKeyString]
        public const string boeInvalidTimeSpecifier = "Eco.Internal.BoldOclError:boeInvalidTimeSpecifier";
        [TResourceKeyString]
        public const string boeNoConform = "Eco.Internal.BoldOclError:boeNoConform";
        [TResourceKeyString]
        public const string boeUndefinedOperation = "Eco.Internal.BoldOclError:boeUndefinedOperation";
        [TResourceKeyString]
        public const string boeWrongNumberOfArgs = "Eco.Internal.BoldOclError:boeWrongNumberOfArgs";
        [TResourceKeyString]
        public const string boeNoOverloadWithParameterCount = "Eco.Internal.BoldOclError:boeNoOverloadWithParameterCount";
        [TResourceKeyString]
        public const string boeNoOverloadWithTheseParameterTypes = "Eco.Internal.BoldOclError:boeNoOverloadWithTheseParameterTypes";
        [TResourceKeyString]
        public const string boeUnknownClass = "Eco.Internal.BoldOclError:boeUnknownClass";
        [TResourceKeyString]
        public const string boeAmbiguousOverload = "Eco.Internal.BoldOclError:boeAmbiguousOverload";
        [TResourceKeyString]
        public const string boeDuplicateOverload = "Eco.Internal.BoldOclError:boeDuplicateOverload";
        [TResourceKeyString]
        public const string boeUnknownMember = "Eco.Internal.BoldOclError:boeUnknownMember";
        [TResourceKeyString]
        public const string boeUnknownVariable = "Eco.Internal.BoldOclError:boeUnknownVariable";
        [TResourceKeyString]
        public const string boeOperationWithLoopVar = "Eco.Internal.BoldOclError:boeOperationWithLoopVar";
        [TResourceKeyString]
        public const string boeNonListArgumentToCopyArg1Elem = "Eco.Internal.BoldOclError:boeNonListArgumentToCopyArg1Elem";
        [TResourceKeyString]
        public const string boeNoCommonSuperClass = "Eco.Internal.BoldOclError:boeNoCommonSuperClass";
        [TResourceKeyString]
        public const string boeExpressionNeedsContext = "Eco.Internal.BoldOclError:boeExpressionNeedsContext";
        [TResourceKeyString]
        public const string boeVariableNotAssigned = "Eco.Internal.BoldOclError:boeVariableNotAssigned";
        [TResourceKeyString]
        public const string boeElementNotConformToCollection = "Eco.Internal.BoldOclError:boeElementNotConformToCollection";
        [TResourceKeyString]
        public const string boeRangeMustBeInt = "Eco.Internal.BoldOclError:boeRangeMustBeInt";
        [TResourceKeyString]
        public const string boeInvalidCharacter = "Eco.Internal.BoldOclError:boeInvalidCharacter";
        [TResourceKeyString]
        public const string boeUnmatchedParentesis = "Eco.Internal.BoldOclError:boeUnmatchedParentesis";
        [TResourceKeyString]
        public const string boeUnterminatedQuote = "Eco.Internal.BoldOclError:boeUnterminatedQuote";
        [TResourceKeyString]
        public const string boeUnknownIterator = "Eco.Internal.BoldOclError:boeUnknownIterator";
        [TResourceKeyString]
        public const string boeUnknownTypeOfLoopVar = "Eco.Internal.BoldOclError:boeUnknownTypeOfLoopVar";
        [TResourceKeyString]
        public const string boeInvalidTypeNameName = "Eco.Internal.BoldOclError:boeInvalidTypeNameName";
        [TResourceKeyString]
        public const string boeUnknownType = "Eco.Internal.BoldOclError:boeUnknownType";
        [TResourceKeyString]
        public const string boeMemberofType = "Eco.Internal.BoldOclError:boeMemberofType";
        [TResourceKeyString]
        public const string boeMemberofAttr = "Eco.Internal.BoldOclError:boeMemberofAttr";
        [TResourceKeyString]
        public const string boeEnvSizeError = "Eco.Internal.BoldOclError:boeEnvSizeError";
        [TResourceKeyString]
        public const string boeUnknownExprtypeinDeduce = "Eco.Internal.BoldOclError:boeUnknownExprtypeinDeduce";
        [TResourceKeyString]
        public const string boeOperationOnlyAllowedOnMembers = "Eco.Internal.BoldOclError:boeOperationOnlyAllowedOnMembers";
        [TResourceKeyString]
        public const string boeOperationNotAllowedOnDerivedMembers = "Eco.Internal.BoldOclError:boeOperationNotAllowedOnDerivedMembers";

        /// <summary>
        /// This run switches to the borte prefix. The prefix is part of both the name and the key
        /// text, so anything that looks a key up by its text must use borte here, not boe.
        /// </summary>
        [TResourceKeyString]
        public const string borteDivisionByZero = "Eco.Internal.BoldOclError:borteDivisionByZero";
        [TResourceKeyString]
        public const string borteInvalidCast = "Eco.Internal.BoldOclError:borteInvalidCast";
        [TResourceKeyString]
        public const string borteOperationNotDefinedOnArgTypes = "Eco.Internal.BoldOclError:borteOperationNotDefinedOnArgTypes";
        [TResourceKeyString]
        public const string borteNonClassAttribute = "Eco.Internal.BoldOclError:borteNonClassAttribute";
        [TResourceKeyString]
        public const string bortePadStringEmpty = "Eco.Internal.BoldOclError:bortePadStringEmpty";
        
        [TResourceKeyString]
        public const string boeArgrtIsNotList = "Eco.Internal.BoldOclError:boeArgrtIsNotList";
        [TResourceKeyString]
        public const string boeArgrtIsNotType = "Eco.Internal.BoldOclError:boeArgrtIsNotType";
        [TResourceKeyString]
        public const string boertRangeNotAssigned = "Eco.Internal.BoldOclError:boertRangeNotAssigned";

        /// <summary>
        /// From here to the end, the boert and boe prefixes are mixed in one run. Declaration order
        /// has no effect on the values, which depend only on each constant's name.
        /// </summary>
        [TResourceKeyString]
        public const string boertModifiedSinceTimeStampOnlyAllowedInPS = "Eco.Internal.BoldOclError:boertModifiedSinceTimeStampOnlyAllowedInPS";
        [TResourceKeyString]
        public const string boertEnumLiteralComparision = "Eco.Internal.BoldOclError:boertEnumLiteralComparision";
        [TResourceKeyString]
        public const string boertBadEnumLiteral = "Eco.Internal.BoldOclError:boertBadEnumLiteral";
        [TResourceKeyString]
        public const string boertCantGetAllInstances = "Eco.Internal.BoldOclError:boertCantGetAllInstances";
        [TResourceKeyString]
        public const string boertCantGetAllLoadedObjects = "Eco.Internal.BoldOclError:boertCantGetAllLoadedObjects";
        [TResourceKeyString]
        public const string boertObjectFromExternalIdInvalidObject = "Eco.Internal.BoldOclError:boertObjectFromExternalIdInvalidObject";
        [TResourceKeyString]
        public const string boertAllInstancesAtTimeOnlyOnClasses = "Eco.Internal.BoldOclError:boertAllInstancesAtTimeOnlyOnClasses";
        [TResourceKeyString]
        public const string boertFailedToEvaluateDefaultStringRepresentation = "Eco.Internal.BoldOclError:boertFailedToEvaluateDefaultStringRepresentation";
        [TResourceKeyString]
        public const string boertInvalidConstraintType = "Eco.Internal.BoldOclError:boertInvalidConstraintType";
        [TResourceKeyString]
        public const string boeExpressionReturnsAType = "Eco.Internal.BoldOclError:boeExpressionReturnsAType";
        [TResourceKeyString]
        public const string boeParameterIsNotTOclType = "Eco.Internal.BoldOclError:boeParameterIsNotTOclType";
        [TResourceKeyString]
        public const string boeExplicitTypesNotAllowed = "Eco.Internal.BoldOclError:boeExplicitTypesNotAllowed";
        [TResourceKeyString]
        public const string boeDerivedMemberNotAllowed = "Eco.Internal.BoldOclError:boeDerivedMemberNotAllowed";
        [TResourceKeyString]
        public const string boeTransientMemberNotAllowed = "Eco.Internal.BoldOclError:boeTransientMemberNotAllowed";
        [TResourceKeyString]
        public const string boeTransientClassesNotAllowed = "Eco.Internal.BoldOclError:boeTransientClassesNotAllowed";

      
        /// <summary>
        /// Reading one of the constants does not trigger this static constructor, because the value
        /// is compiled into the caller. It runs on first use of a non-constant static member, such
        /// as a call to Initialize.
        /// </summary>
        static BoldOclError() {
			// Asks the runtime to run this class's own type initializer. Since that initializer is
			// already in progress on the current thread, the call returns without running it a
			// second time.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldOclError).TypeHandle);
			// Makes sure the Borland.Delphi.Units.System type initializer has finished before
			// Initialize is called, so anything placed in Initialize can rely on that unit being
			// set up.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			// When outside code calls Initialize first, the runtime runs this constructor before
			// that call. The Initialize body therefore executes twice on that first call: once
			// here and once for the caller. Any code added to Initialize has to tolerate running
			// twice.
			Initialize();
		}
		
		
		/// <summary>
		/// Calling this method from outside is enough to trigger the static constructor and,
		/// through it, the System unit's initializer.
		/// </summary>
		public static void Initialize() {
		}
		
		#region Type OclErrorTypes
		/// <summary>
		/// Private to BoldOclError, so code outside this class cannot create it or read its fields.
		/// Each of its four fields carries the same name as its own type.
		/// </summary>
		private sealed class OclErrorTypes {
			private EBoldOCLError EBoldOCLError;
			private EBoldOCLInternalError EBoldOCLInternalError;
			private EBoldOCLAbort EBoldOCLAbort;
			private EBoldOclRunTimeError EBoldOclRunTimeError;
			
			
		}
		#endregion Type OclErrorTypes
	}
    #endregion Type BoldOclError
}
