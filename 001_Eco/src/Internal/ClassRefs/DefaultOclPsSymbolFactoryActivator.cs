/*
 * Adds to the partial class TBoldDefaultOclPsSymbolFactory a nested class reference that points at
 * that same enclosing class.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    public partial class TBoldDefaultOclPsSymbolFactory
    {
        /// <summary>Class reference of TBoldDefaultOclPsSymbolFactory.</summary>
        public class DefaultOclPsSymbolFactoryActivator : ClassHandle
        {
            /// <summary>Refers to TBoldDefaultOclPsSymbolFactory.</summary>
            public DefaultOclPsSymbolFactoryActivator()
            {
                // Set in the constructor, so each new reference holds this type's handle.
                FInstanceTypeHandle = typeof(TBoldDefaultOclPsSymbolFactory).TypeHandle;
            }
        }
    }
}
