namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of DataBlockConverter.</summary>
    public class DataBlockConverterClassRef : ClassHandle
    {
        /// <summary>Refers to DataBlockConverter.</summary>
        public DataBlockConverterClassRef()
        {
            FInstanceTypeHandle = typeof(DataBlockConverter).TypeHandle;
        }
    }
}
