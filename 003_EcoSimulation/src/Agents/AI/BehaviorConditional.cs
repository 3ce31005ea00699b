/*
 * Two behavior-tree nodes: a gate that checks a condition returning a flag and a reason, then runs
 * its children, and a leaf that runs a stored action. The gate puts the condition's reason into
 * each status message it returns.
 */
using Eco.Simulation.Agents;
using System;
using System.Collections.Generic;

namespace Eco.Simulation.Agents.AI
{
    /// <summary>
    /// Runs all children behaviors if the condition holds. Fails if the condition doesn't hold or if any child fails.
    /// </summary>
    public class BehaviorConditional<T> : GenericBehavior<T>
        where T : IBehaviorControlled
    {
        /// <summary>
        /// The first item decides whether the children run at all; the second is text for the
        /// result message, so a false result with reason "hungry" fails with "not hungry".
        /// </summary>
        public readonly Func<T, (bool, string)> Condition;
        private IEnumerable<Behavior<T>> childrenBehaviors;
        public override IEnumerable<Behavior<T>> ChildrenBehaviors => childrenBehaviors;

        public BehaviorConditional(string name, Func<T, (bool, string)> condition, params Behavior<T>[] children) : base(name)
        {
            Condition = condition;
            childrenBehaviors = children;
        }

        public override BTStatus Do(T context)
        {
            var c = Condition(context);
            if (!c.Item1)
            {
                return Fail(context, "not " + c.Item2);
            }

            bool failed = false;
            // Every child runs even after one fails. Only Failure marks the node failed, so
            // children returning either Running status still count as passing.
            foreach (var item in ChildrenBehaviors)
            {
                var result = item.Do(context);
                if (result == BTStatus.Failure)
                {
                    failed = true;
                }
            }

            if (!failed)
            {
                return Success(context, c.Item2 ?? "");
            }
            else
            {
                return Fail(context, "failed " + c.Item2);
            }
        }
    }

    /// <summary>
    /// Returns Success(param). Great for debugging and assignments.
    /// </summary>
    public class BehaviorSuccess<T> : GenericBehavior<T>
        where T : IBehaviorControlled
    {
        public Action<T> Func;

        public BehaviorSuccess(string name) : base(name) { }

        public override BTStatus Do(T context)
        {
            // The action runs on every tick, and the node returns Success whatever the action did.
            Func(context);
            return BTStatus.Success;
        }
    }
}
