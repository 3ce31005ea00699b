/*
 * A class reference whose constructor points its handle at DelphiBooleanConverter.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of DelphiBooleanConverter.</summary>
    public class DelphiBooleanConverterFactory : ClassHandle
    {
        /// <summary>Refers to DelphiBooleanConverter.</summary>
        public DelphiBooleanConverterFactory()
        {
            // Every new instance holds this same type handle.
            FInstanceTypeHandle = typeof(DelphiBooleanConverter).TypeHandle;
        }
    }
}
