/*
 * A class reference whose constructor points its handle at BoolToWordBoolConverter.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of BoolToWordBoolConverter.</summary>
    public class DelphiEnumConverterFactory : ClassHandle
    {
        /// <summary>Refers to BoolToWordBoolConverter.</summary>
        public DelphiEnumConverterFactory()
        {
            // Every new instance holds this same type handle.
            FInstanceTypeHandle = typeof(BoolToWordBoolConverter).TypeHandle;
        }
    }
}
