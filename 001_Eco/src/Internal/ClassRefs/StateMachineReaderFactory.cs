/*
 * Gives a class-reference object whose inherited ClassHandle field holds the runtime handle of
 * TStateMachineReader.
 */
namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of TStateMachineReader.</summary>
    public class StateMachineReaderFactory : ClassHandle
    {
        /// <summary>Refers to TStateMachineReader.</summary>
        public StateMachineReaderFactory()
        {
            // Set in the constructor, so each new instance refers to this one type.
            FInstanceTypeHandle = typeof(TStateMachineReader).TypeHandle;
        }
    }
}
