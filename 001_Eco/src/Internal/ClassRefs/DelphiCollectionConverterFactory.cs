/*
 * A class reference whose constructor points its handle at DelphiCollectionConverter.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of DelphiCollectionConverter.</summary>
    public class DelphiCollectionConverterFactory : ClassHandle
    {
        /// <summary>Refers to DelphiCollectionConverter.</summary>
        public DelphiCollectionConverterFactory()
        {
            // Every new instance holds this same type handle.
            FInstanceTypeHandle = typeof(DelphiCollectionConverter).TypeHandle;
        }
    }
}
