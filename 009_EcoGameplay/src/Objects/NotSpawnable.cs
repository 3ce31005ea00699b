namespace Eco.Gameplay.Objects
{
    using System;

    /// <summary>Marks a world object that is not placed on its own (only as part of something else), so tools that place every object skip it.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class NotSpawnable : Attribute
    {
    }
}
