namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldOLWNodeVisitor.</summary>
    public class NodeVisitorClassRef : ClassHandle
    {
        /// <summary>Refers to TBoldOLWNodeVisitor.</summary>
        public NodeVisitorClassRef()
        {
            FInstanceTypeHandle = typeof(TBoldOLWNodeVisitor).TypeHandle;
        }
    }
}
