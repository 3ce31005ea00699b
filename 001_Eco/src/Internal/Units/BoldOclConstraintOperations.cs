/*
 * Declares only an empty sealed class; it has no fields or methods to call.
 */
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Eco.Internal.Units
{
    public sealed class BoldOclConstraintOperations {}
}
