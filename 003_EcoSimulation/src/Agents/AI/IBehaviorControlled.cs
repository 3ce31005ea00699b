using System;
using Eco.Shared.Serialization;
using System.Collections.Generic;

namespace Eco.Simulation.Agents.AI
{
    /// <summary>
    /// Implemented by an object that allows behavior tree to run on it.
    /// </summary>
    public interface IBehaviorControlled
    {
        /// <summary>
        /// Values are boxed objects keyed by name; readers must request the same type that was
        /// stored.
        /// </summary>
        IDictionary<string, object> Memory { get; }

        BehaviorDebugData DebugData { get; set; }
    }
}
