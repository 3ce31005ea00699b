namespace Eco.Core.Controller
{
    using System;

    /// <summary>Marks an edited property that may be left empty.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AllowEmptyAttribute : Attribute
    {
    }
}
