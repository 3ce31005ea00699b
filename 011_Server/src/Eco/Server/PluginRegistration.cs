/*
 * Holds one server plugin with its priority, worker and started flag; ToString gives the plugin's
 * type name, or null when no plugin is set.
 */
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils.Threading;
namespace Eco.Server
{
    public class PluginRegistration
    {
        public override string ToString() { return Plugin?.GetType().Name; }

        public IServerPlugin Plugin { get; set; }
        public int           Priority  { get; set; }
        public IWorker       Worker  { get; set; }
        public bool          Started { get; set; }
    }
}
