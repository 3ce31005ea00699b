/*
 * Each construction of this ClassHandle subclass stores the type handle of
 * TBoldOclSymbolParameters in the inherited FInstanceTypeHandle field.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldOclSymbolParameters.</summary>
    public class OclSymbolParametersClass : ClassHandle
    {
        /// <summary>Refers to TBoldOclSymbolParameters.</summary>
        public OclSymbolParametersClass()
        {
            FInstanceTypeHandle = typeof(TBoldOclSymbolParameters).TypeHandle;
        }
    }
}
