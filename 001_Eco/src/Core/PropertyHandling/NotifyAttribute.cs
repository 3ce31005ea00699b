namespace Eco.Core.PropertyHandling
{
    using System;

    /// <summary>Marks a property whose changes are announced with FirePropertyChanged, so watchers can follow it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotifyAttribute : Attribute
    {
    }
}
