namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of FrontsideUtils.</summary>
    public class FrontsideUtilsClassRef : ClassHandle
    {
        /// <summary>Refers to FrontsideUtils.</summary>
        public FrontsideUtilsClassRef()
        {
            FInstanceTypeHandle = typeof(FrontsideUtils).TypeHandle;
        }
    }
}
