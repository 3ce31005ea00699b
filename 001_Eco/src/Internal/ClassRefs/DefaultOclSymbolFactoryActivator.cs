/*
 * Adds to the partial class TBoldDefaultOclSymbolFactory a nested class reference that points at
 * the enclosing class.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    public partial class TBoldDefaultOclSymbolFactory
    {
        /// <summary>Class reference of TBoldDefaultOclSymbolFactory.</summary>
        public class DefaultOclSymbolFactoryActivator : ClassHandle
        {
            /// <summary>Refers to TBoldDefaultOclSymbolFactory.</summary>
            public DefaultOclSymbolFactoryActivator()
            {
                // Set in the constructor, so each new reference holds this handle.
                FInstanceTypeHandle = typeof(TBoldDefaultOclSymbolFactory).TypeHandle;
            }
        }
    }
}
