using Eco.Shared.Math;
using Eco.Shared.Pathing;
using System.Collections.Concurrent;

namespace Eco.Simulation.Agents.AI
{
    /// <summary>
    /// Status returned from the tick of a behavior.
    /// </summary>
    public enum BTStatus
    {
        /// <summary>
        /// None is -1, so Failure is 0 and default(BTStatus) is Failure.
        /// </summary>
        None = -1,
        Failure,
        Success,

        // those are really only distinguished to optimize network usage
        RunningChanged,
        /// <summary>
        /// Brain.Tick upgrades this to RunningChanged while alertness is decaying.
        /// </summary>
        RunningUnchanged,
    }
}
