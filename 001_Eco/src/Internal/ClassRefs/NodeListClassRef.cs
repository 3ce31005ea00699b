namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldOLWNodeList.</summary>
    public class NodeListClassRef : ClassHandle
    {
        /// <summary>Refers to TBoldOLWNodeList.</summary>
        public NodeListClassRef()
        {
            FInstanceTypeHandle = typeof(TBoldOLWNodeList).TypeHandle;
        }
    }
}
