namespace Eco.Internal
{
    using Borland.Delphi;

    /// <summary>Class reference of MethodTrigger.</summary>
    public class MethodTriggerClass : ClassHandle
    {
        /// <summary>Refers to MethodTrigger.</summary>
        public MethodTriggerClass()
        {
            FInstanceTypeHandle = typeof(MethodTrigger).TypeHandle;
        }
    }
}
