using Eco.Shared.Math;
using Eco.Shared.Pathing;
using Eco.Shared.States;
using Eco.Shared.Time;
using Eco.Shared.Utils;
using Eco.World;
using Eco.World.Blocks;
using Eco.Simulation.RouteProbing;
using System;
using System.Linq;

namespace Eco.Simulation.Agents.AI
{
    /// <summary>
    /// Static utility class with methods that simplify BehaviorTree creation.
    /// </summary>
    public class BehaviorFactory<T> where T : IBehaviorControlled
    {
        public static Behavior<T> Random(string name, params Behavior<T>[] list)
        {
            // Each child gets weight 1, so all are equally weighted.
            return new BehaviorRandom<T>(name, list.Select(x => (x, 1f)));
        }

        public static Behavior<T> Random(string name, params (Behavior<T> model, float weight)[] weightedList)
        {
            return new BehaviorRandom<T>(name, weightedList);
        }

        /// <summary>
        /// Selector < a,b,c,..n >
        /// </summary>
        public static Behavior<T> Selector(string name, params Behavior<T>[] list)
        {
            return new BehaviorSelector<T>(name, list);
        }

        /// <summary>
        /// Sequence -> a,b,c,..n
        /// </summary>
        public static Behavior<T> Sequence(string name, params Behavior<T>[] list)
        {
            return new BehaviorSequence<T>(name, list);
        }

        /// <summary>
        /// Executes children behaviors if the condition is true. Return Failure if the condition isn't true.
        /// </summary>
        public static Behavior<T> If(string name, Func<T, (bool, string)> condition, params Behavior<T>[] children)
        {
            // All children run even when an earlier one fails; Failure is returned afterwards if
            // any did.
            return new BehaviorConditional<T>(name, condition, children);
        }

        /// <summary>
        /// Returns Success.
        /// </summary>
        public static Behavior<T> Success(string name, Action<T> action)
        {
            // The action runs on every Do, and the node still always returns Success.
            return new BehaviorSuccess<T>(name) { Func = action };
        }
    }
}
