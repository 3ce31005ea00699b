namespace Eco.Gameplay.Systems.Tooltip
{
    using System;

    /// <summary>Marks a method that gives a part of an object's tooltip; parts are shown by ascending priority.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(int priority) { this.Priority = priority; }

        public int Priority { get; }
    }
}
