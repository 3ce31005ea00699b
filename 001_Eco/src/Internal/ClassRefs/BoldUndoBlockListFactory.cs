namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TBoldUndoBlockList.</summary>
    public class BoldUndoBlockListFactory : ClassHandle
    {
        /// <summary>Refers to TBoldUndoBlockList.</summary>
        public BoldUndoBlockListFactory()
        {
            FInstanceTypeHandle = typeof(TBoldUndoBlockList).TypeHandle;
        }
    }
}
