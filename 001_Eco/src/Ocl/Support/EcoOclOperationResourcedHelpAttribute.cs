namespace Eco.Ocl.Support
{
    using System;

    /// <summary>Names the resource that holds the help text of an OCL operation.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EcoOclOperationResourcedHelpAttribute : Attribute
    {
        /// <summary>The resource key of the help text.</summary>
        public EcoOclOperationResourcedHelpAttribute(string resourceKey)
        {
            ResourceKey = resourceKey;
        }

        /// <summary>The resource key of the help text.</summary>
        public string ResourceKey { get; }
    }
}
