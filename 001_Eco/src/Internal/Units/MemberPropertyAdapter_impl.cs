/*
 * Four adapter units whose static constructors force shared constants and FrontsidePolicy before
 * their own hooks. Three of them also force MemberPropertyAdapter. FrontsidePolicy forces all four
 * back, so the chain is circular. The runtime breaks the cycle by returning at once for any
 * initializer already in progress on the calling thread.
 */
using Borland.Delphi;
using Eco.Framework;
using Eco.ObjectRepresentation;
using Eco.UmlRt;
using Eco.Services;
using Eco.Cache;
namespace Eco.Internal.Units {
    public sealed class AttributePropertyAdapter {
        /// <summary>
        /// Trace with this adapter touched first: it runs MemberPropertyAdapter, which runs
        /// FrontsidePolicy. The object reference and object list adapters then finish their hooks
        /// while MemberPropertyAdapter is still mid-initialization. InitializeAttributeAdapter
        /// comes last.
        /// </summary>
        static AttributePropertyAdapter() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AttributePropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BORepresentationConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemberPropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FrontsidePolicy).TypeHandle);
            InitializeAttributeAdapter();
        }
        public static void InitializeAttributeAdapter() {
        }
    }
    public sealed class MemberPropertyAdapter {
        /// <summary>
        /// Trace with this adapter touched first: Units.System, then FrontsidePolicy, whose chain
        /// runs the other three adapter hooks and InitializeFrontsidePolicy; requests back to this
        /// type return early. BORepresentationConst follows, and InitializeMemberAdapter runs last
        /// of all.
        /// </summary>
        static MemberPropertyAdapter() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemberPropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FrontsidePolicy).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BORepresentationConst).TypeHandle);
            InitializeMemberAdapter();
        }
        public static void InitializeMemberAdapter() {
        }
    }
    public sealed class ObjectReferencePropertyAdapter {
        /// <summary>
        /// Same dependencies as ObjectListPropertyAdapter, forced in the same order, so both hooks
        /// see the same prerequisites.
        /// </summary>
        static ObjectReferencePropertyAdapter() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ObjectReferencePropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BORepresentationConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FrontsidePolicy).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemberPropertyAdapter).TypeHandle);
            InitializeObjectReferenceAdapter();
        }
        public static void InitializeObjectReferenceAdapter() {
        }
    }
    public sealed class ObjectListPropertyAdapter {
        /// <summary>
        /// Private holder declaring only a locator array field, reachable from inside
        /// ObjectListPropertyAdapter alone.
        /// </summary>
        private sealed class ObjectListLocatorHolder {
            internal Eco.Cache.Locator[] LocatorArray;
        }
        static ObjectListPropertyAdapter() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ObjectListPropertyAdapter).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BORepresentationConst).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FrontsidePolicy).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemberPropertyAdapter).TypeHandle);
            InitializeObjectListAdapter();
        }
        public static void InitializeObjectListAdapter() {
        }
    }
}
