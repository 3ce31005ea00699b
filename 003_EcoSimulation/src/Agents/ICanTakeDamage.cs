using Eco.Shared.Networking;

namespace Eco.Simulation.Agents
{
    /// <summary>
    /// Implemented by objects that can take damage from players.
    /// </summary>
    public interface ICanTakeDamage
    {
        /// <summary>
        /// The bool result follows the Try pattern; source identifies the damager.
        /// </summary>
        bool TryDamage(INetObject source, float damage);
    }
}
