namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of the derived multilink adapter.</summary>
    public class AdapterClassRef : ClassHandle
    {
        /// <summary>Refers to the derived multilink adapter.</summary>
        public AdapterClassRef()
        {
            FInstanceTypeHandle = typeof(FrontsideDerivedMultilinkAdapter<>).TypeHandle;
        }
    }
}
