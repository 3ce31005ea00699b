namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldOLWNode.</summary>
    public class NodeClassRef : ClassHandle
    {
        /// <summary>Refers to TBoldOLWNode.</summary>
        public NodeClassRef()
        {
            FInstanceTypeHandle = typeof(TBoldOLWNode).TypeHandle;
        }
    }
}
