using Borland.Delphi;
using Eco;
using Eco.Internal.Units;
namespace Eco.Internal {
    /// <summary>
    /// Marker interface to identify the delphi-classes that have special
    /// accessmethods. Classes with accessmethods should implement this
    /// interface, but it is not mandated.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Eco.Internal.BoldOclClasses")]
    public interface IInternalTypeAccess {
        /// <summary>
        /// Returns the OCL type for the implementing object. The name hides object.GetType, so
        /// calls through this interface get the OCL type, not the CLR type.
        /// </summary>
        TOclType GetType();
    }
}
