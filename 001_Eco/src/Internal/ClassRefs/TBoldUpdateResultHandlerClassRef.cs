/*
 * A ClassHandle subclass. Its constructor stores the type handle of TBoldUpdateResultHandler in
 * the inherited FInstanceTypeHandle field and creates no handler instance.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldUpdateResultHandler.</summary>
    public class TBoldUpdateResultHandlerClassRef : ClassHandle
    {
        /// <summary>Refers to TBoldUpdateResultHandler.</summary>
        public TBoldUpdateResultHandlerClassRef()
        {
            FInstanceTypeHandle = typeof(TBoldUpdateResultHandler).TypeHandle;
        }
    }
}
