/*
 * Gives a class-reference object whose inherited ClassHandle field holds the runtime handle of
 * AssociationClassLink.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of AssociationClassLink.</summary>
    public class AssociationClassLinkFactory : ClassHandle
    {
        /// <summary>Refers to AssociationClassLink.</summary>
        public AssociationClassLinkFactory()
        {
            // Set in the constructor, so each new instance refers to this one type.
            FInstanceTypeHandle = typeof(AssociationClassLink).TypeHandle;
        }
    }
}
