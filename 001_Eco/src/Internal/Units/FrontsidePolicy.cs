/*
 * Static initialization for the frontside policy unit. First use forces the state machine,
 * representation constants, model constants and four property adapter types in that order, then
 * calls InitializeFrontsidePolicy. The adapters force FrontsidePolicy back, so which hook runs
 * first depends on which of these types is touched first.
 */
using Borland.Delphi;
using Eco.Framework;
using Eco.Cache;
using Eco.ObjectRepresentation;
using Eco.Services;
using Eco.UmlRt;
namespace Eco.Internal.Units {
    public sealed class FrontsidePolicy {
        /// <summary>
        /// Private, so the policy, locator and element fields declared here can only be reached
        /// from inside FrontsidePolicy.
        /// </summary>
        private sealed class FrontsidePolicyHolder {
            internal Eco.Cache.Locator[] LocatorArray;
            internal FrontsideUtils FrontsideUtils;
            internal NonDeletableReason NonDeletableReason;
            internal DefaultFrontsidePolicy DefaultFrontsidePolicy;
            internal ClassFrontsidePolicy ClassFrontsidePolicy;
            internal MemberFrontsidePolicy MemberFrontsidePolicy;
            internal AttributeFrontsidePolicy AttributeFrontsidePolicy;
            internal DerivedMemberFrontsidePolicy DerivedMemberFrontsidePolicy;
            internal LinkFrontsidePolicy LinkFrontsidePolicy;
            internal SingleLinkFrontsidePolicy SingleLinkFrontsidePolicy;
            internal DirectSingleMultiFrontsidePolicy DirectSingleMultiFrontsidePolicy;
            internal MultilinkFrontsidePolicy MultilinkFrontsidePolicy;
            internal DirectMultiFrontsidePolicy DirectMultiFrontsidePolicy;
            internal IndirectMultiFrontsidePolicy IndirectMultiFrontsidePolicy;
            internal MultiMultiFrontsidePolicy MultiMultiFrontsidePolicy;
            internal IndirectMultiSingleFrontsidePolicy IndirectMultiSingleFrontsidePolicy;
            internal IndirectSingleFrontsidePolicy IndirectSingleFrontsidePolicy;
            internal DirectSingleSingleEmbeddedFrontsidePolicy DirectSingleSingleEmbeddedFrontsidePolicy;
            internal DirectSingleSingleNonembeddedFrontsidePolicy DirectSingleSingleNonembeddedFrontsidePolicy;
            internal ToInnerMultiFrontsidePolicy ToInnerMultiFrontsidePolicy;
            internal ToInnerSingleFrontsidePolicy ToInnerSingleFrontsidePolicy;
            internal InnerLinkFrontsidePolicy InnerLinkFrontsidePolicy;
            internal DerivedMultilinkFrontsidePolicy DerivedMultilinkFrontsidePolicy;
            internal object[] TObjectArray;
            internal Eco.ObjectRepresentation.IElement[] IElementArray;
            internal DefaultFrontsideLocator DefaultFrontsideLocator;
        }
        static FrontsidePolicy() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FrontsidePolicy).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            // StateMachine brings in StateMachineRT and RTModelConst and calls
            // InitializeStateMachine before BORepresentationConst is requested on the next line.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StateMachine).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BORepresentationConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RTModelConst).TypeHandle);
            // Trace with FrontsidePolicy touched first. AttributePropertyAdapter's initializer
            // asks for FrontsidePolicy, which is already running on this thread, so the runtime
            // returns at once. MemberPropertyAdapter is fully initialized inside that call. Every
            // adapter hook therefore runs before InitializeFrontsidePolicy, and the next request
            // finds MemberPropertyAdapter done.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AttributePropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemberPropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ObjectReferencePropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ObjectListPropertyAdapter).TypeHandle);
            // The reverse holds when an adapter is touched first: that adapter's hook then runs
            // after this one. Code in either hook cannot count on the other side having finished.
            InitializeFrontsidePolicy();
        }
        public static void InitializeFrontsidePolicy() {
        }
    }
}
