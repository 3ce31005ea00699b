namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of ContentLoopBack.</summary>
    public class ContentClassRef : ClassHandle
    {
        /// <summary>Refers to ContentLoopBack.</summary>
        public ContentClassRef()
        {
            FInstanceTypeHandle = typeof(ContentLoopBack).TypeHandle;
        }
    }
}
