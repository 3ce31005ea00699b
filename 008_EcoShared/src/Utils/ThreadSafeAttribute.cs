namespace Eco.Shared.Utils
{
    using System;

    /// <summary>Marks a class or member that may be used from several threads at once.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
    public class ThreadSafeAttribute : Attribute { }
}
