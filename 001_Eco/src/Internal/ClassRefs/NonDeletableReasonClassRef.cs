namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of NonDeletableReason.</summary>
    public class NonDeletableReasonClassRef : ClassHandle
    {
        /// <summary>Refers to NonDeletableReason.</summary>
        public NonDeletableReasonClassRef()
        {
            FInstanceTypeHandle = typeof(NonDeletableReason).TypeHandle;
        }
    }
}
