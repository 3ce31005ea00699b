/*
 * A ClassHandle subclass. Each new instance stores the runtime type handle of
 * NonNavigableAssociationEndData in the inherited FInstanceTypeHandle field.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of NonNavigableAssociationEndData.</summary>
    public class NonNavigableAssociationEndDataFactory : ClassHandle
    {
        /// <summary>Refers to NonNavigableAssociationEndData.</summary>
        public NonNavigableAssociationEndDataFactory()
        {
            FInstanceTypeHandle = typeof(NonNavigableAssociationEndData).TypeHandle;
        }
    }
}
