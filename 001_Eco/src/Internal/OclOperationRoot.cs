/*
 * Holds one TBoldOclOperation in a public Root field; LayoutKind.Auto lets the runtime choose the
 * struct's layout.
 */
namespace Eco.Internal {
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct OclOperationRoot {
        public TBoldOclOperation Root;
    }
}
