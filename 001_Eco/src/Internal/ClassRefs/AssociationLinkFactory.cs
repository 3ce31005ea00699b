namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of AssociationLink.</summary>
    public class AssociationLinkFactory : ClassHandle
    {
        /// <summary>Refers to AssociationLink.</summary>
        public AssociationLinkFactory()
        {
            FInstanceTypeHandle = typeof(AssociationLink).TypeHandle;
        }
    }
}
