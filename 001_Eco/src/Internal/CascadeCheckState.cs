/*
 * Pairs a list of checked objects with a cascade flag.
 */
using System.Collections;
using System.Runtime.InteropServices;
namespace Eco.Internal {
    [StructLayout(LayoutKind.Auto)]
    internal struct CascadeCheckState {
        public ArrayList CheckedObjects;
        public bool Cascade;
    }
}
