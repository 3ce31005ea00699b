namespace Eco.Core.Utils.Threading
{
    using System.Threading.Tasks;

    /// <summary>Work that runs on its own until it is shut down.</summary>
    public interface IWorker
    {
        void Start(ThreadPriorityTaskFactory factory = null);
        Task ShutdownAsync();
    }
}
