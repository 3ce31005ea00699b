using System;
using Eco.Shared.Networking;
using Eco.Shared.Services;
using Eco.Shared.Time;
using C5;

namespace Eco.Simulation.Agents
{
    /// <summary>
    /// Implemented by objects that should receive Ticks once in a while.
    /// </summary>
    public interface ITickable : IComparable
    {
        /// <summary>
        /// Brains compare this with WorldTime.Seconds, so it is in world seconds.
        /// </summary>
        double NextTick { get; set; }
        void Tick();
        void Destroy();
        bool IsReady();

        /// <summary>
        /// The handle the C5 priority queue returns on insertion, needed to update or remove this
        /// entry later.
        /// </summary>
        IPriorityQueueHandle<ITickable> QueueHandle { get; set; }
    }
}
