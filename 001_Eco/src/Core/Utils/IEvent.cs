namespace Eco.Core.Utils
{
    /// <summary>An event whose handlers can be removed without knowing their exact delegate type.</summary>
    public interface IEvent
    {
        /// <summary>Removes the handler; a handler of another type is left alone.</summary>
        void Remove(object handler);
    }
}
