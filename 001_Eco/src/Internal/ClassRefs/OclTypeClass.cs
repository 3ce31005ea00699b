namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TOclType.</summary>
    public class OclTypeClass : ClassHandle
    {
        /// <summary>Refers to TOclType.</summary>
        public OclTypeClass()
        {
            FInstanceTypeHandle = typeof(TOclType).TypeHandle;
        }
    }
}
