namespace Eco.Shared.Networking
{
    using System;

    /// <summary>Marks a method that a client may call by name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RPCAttribute : Attribute
    {
    }
}
