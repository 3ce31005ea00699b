/*
 * A class reference whose constructor points its handle at BoolToLongBoolConverter.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of BoolToLongBoolConverter.</summary>
    public class DelphiVariantConverterFactory : ClassHandle
    {
        /// <summary>Refers to BoolToLongBoolConverter.</summary>
        public DelphiVariantConverterFactory()
        {
            // Every new instance holds this same type handle.
            FInstanceTypeHandle = typeof(BoolToLongBoolConverter).TypeHandle;
        }
    }
}
