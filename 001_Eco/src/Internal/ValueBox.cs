/*
 * A struct wrapping a single object field, with the runtime choosing its layout.
 */
using System.Runtime.InteropServices;
namespace Eco.Internal {
    [StructLayout(LayoutKind.Auto)]
    internal struct ValueBox {
        public object value;
    }
}
