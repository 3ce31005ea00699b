namespace Eco.Core.Plugins.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>A plugin whose work the <see cref="PluginManager"/> runs on a worker (see <see cref="WorkerAttribute"/>).</summary>
    public interface IWorkerPlugin
    {
        Task DoWork(CancellationToken token);
    }
}
