// Stand-in for C5.IPriorityQueueHandle<T> of the C5 collections library (not served by any registry):
// the handle a priority queue gives for an entry, to find that entry again.
namespace C5
{
    /// <summary>Names one entry of a priority queue.</summary>
    public interface IPriorityQueueHandle<T>
    {
    }
}
