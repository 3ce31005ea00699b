namespace Eco.World.Blocks
{
    using System;

    /// <summary>
    /// A trait of a block type, looked up through <see cref="Block.Is{T}()"/> and <see cref="Block.Get{T}()"/>.
    /// An attribute that is <see cref="Unset"/> takes back the trait a base class gave.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public abstract class BlockAttribute : Attribute
    {
        public bool Unset { get; set; }
    }
}
