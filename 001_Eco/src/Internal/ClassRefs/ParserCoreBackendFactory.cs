/*
 * Nests a ClassHandle subclass inside the partial TBoldOclParserCoreBackend class. Its constructor
 * stores the enclosing class's own type handle in the inherited FInstanceTypeHandle field.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    public partial class TBoldOclParserCoreBackend
    {
        /// <summary>Class reference of TBoldOclParserCoreBackend.</summary>
        public class ParserCoreBackendFactory : ClassHandle
        {
            /// <summary>Refers to TBoldOclParserCoreBackend.</summary>
            public ParserCoreBackendFactory()
            {
                FInstanceTypeHandle = typeof(TBoldOclParserCoreBackend).TypeHandle;
            }
        }
    }
}
