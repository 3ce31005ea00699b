namespace Eco.Shared.Serialization
{
    /// <summary>A saved pointer to an object that lives elsewhere, resolved when it is needed.</summary>
    public interface IObjectReference
    {
        /// <summary>The object pointed to, or null if it no longer exists.</summary>
        object GetReferencedObject();

        /// <summary>The object pointed to; false if it no longer exists.</summary>
        bool TryGetReferencedObject(out object obj);
    }
}
