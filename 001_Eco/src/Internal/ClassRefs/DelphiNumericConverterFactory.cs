/*
 * A class reference whose constructor points its handle at BoolToByteBoolConverter.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of BoolToByteBoolConverter.</summary>
    public class DelphiNumericConverterFactory : ClassHandle
    {
        /// <summary>Refers to BoolToByteBoolConverter.</summary>
        public DelphiNumericConverterFactory()
        {
            // Every new instance holds this same type handle.
            FInstanceTypeHandle = typeof(BoolToByteBoolConverter).TypeHandle;
        }
    }
}
