namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldOclNodeList.</summary>
    public class NodeListFactory : ClassHandle
    {
        /// <summary>Refers to TBoldOclNodeList.</summary>
        public NodeListFactory()
        {
            FInstanceTypeHandle = typeof(TBoldOclNodeList).TypeHandle;
        }
    }
}
