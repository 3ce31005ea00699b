/*
 * Core behavior tree types. Each Behavior<T> returns a BTStatus from Do for one tick, and its
 * Status helpers record the name, status and message into the context's debug data when present,
 * then pass the status through. Selector reports success at the first child that doesn't fail, and
 * Sequence fails at the first child that doesn't succeed. Random runs one child picked by weighted
 * roll, and BehaviorBasic wraps a delegate that returns a BTResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eco.Simulation.Time;
using Eco.Shared.Utils;
using Eco.Core.Data.QuickLog;

namespace Eco.Simulation.Agents.AI
{
    public struct BTResult
    {
        public BTStatus Status;
        public string Msg;
        public BTResult(BTStatus status, string msg = null) 
        {
            Status = status;
            Msg = msg;
        }
        public static BTResult Failure(string msg = null) => new() { Status = BTStatus.Failure, Msg = msg };
        public static BTResult Success(string msg = null) => new() { Status = BTStatus.Success, Msg = msg };
        public static BTResult RunningChanged(string msg = null) => new() { Status = BTStatus.RunningChanged, Msg = msg };
        public static BTResult RunningUnchanged(string msg = null) => new() { Status = BTStatus.RunningUnchanged, Msg = msg };

        public BTResult Append(string v)
        {
            // Concatenating with a null Msg gives " v"; "a" becomes "a b". On a struct this
            // returns a copy, and the original variable changes only when called on it directly.
            Msg += " " + v;
            return this;
        }
    }
    public abstract class Behavior<T> where T : IBehaviorControlled
    {
        public abstract BTStatus Do(T context);

        public virtual string Name { get; }
        public virtual IEnumerable<Behavior<T>>? ChildrenBehaviors { get; }

        public Behavior()
        {
            // Taken from the runtime type name with a trailing "Behavior" trimmed. GenericBehavior
            // overrides the Name getter, so for those classes the constructor name is used
            // instead.
            Name = GetType()?.Name.RemoveCamelCase().TrimEndString("Behavior");
        }

        /// <summary>
        /// Logs a None status with the message matching the flag, and returns the flag unchanged
        /// for use in conditions.
        /// </summary>
        public bool Status(bool set, IBehaviorControlled context, string trueMsg, string falseMsg)
        {
            context.DebugData?.Results.Add((Name, BTStatus.None, set ? trueMsg : falseMsg));
            return set;
        }
        public BTStatus Status(BTStatus status, IBehaviorControlled context) 
        {
            context.DebugData?.Results.Add((Name, status, string.Empty));
            return status; 
        }

        public BTStatus Status(BTStatus status, IBehaviorControlled context, string msg)
        {
            context.DebugData?.Results.Add((Name, status, msg));
            return status; 
        }

        public BTStatus Status(BTStatus status, IBehaviorControlled context, Func<string> msg)
        {
            // The null-conditional skips the whole call, including msg(), when there is no debug
            // data, so lazy messages cost nothing outside debugging.
            context.DebugData?.Results.Add((Name, status, msg()));
            return status; 
        }
        public BTStatus Fail(IBehaviorControlled context, string msg)
        {
            return Status(BTStatus.Failure, context, msg);
        }
        public BTStatus Success(IBehaviorControlled context, string msg)
        {
            return Status(BTStatus.Success, context, msg);
        }
        public BTStatus RunningChanged(IBehaviorControlled context, string msg)
        {
            return Status(BTStatus.RunningChanged, context, msg);
        }
        public BTStatus RunningUnchanged(IBehaviorControlled context, string msg)
        {
            return Status(BTStatus.RunningUnchanged, context, msg);
        }
        public BTStatus Fail(IBehaviorControlled context, Func<string> msg)
        {
            return Status(BTStatus.Failure, context, msg);
        }
        public BTStatus Success(IBehaviorControlled context, Func<string> msg)
        {
            return Status(BTStatus.Success, context, msg);
        }
        public BTStatus RunningChanged(IBehaviorControlled context, Func<string> msg)
        {
            return Status(BTStatus.RunningChanged, context, msg);
        }
        public BTStatus RunningUnchanged(IBehaviorControlled context, Func<string> msg)
        {
            return Status(BTStatus.RunningUnchanged, context, msg);
        }
        public BTStatus Fail(IBehaviorControlled context)
        {
            return Status(BTStatus.Failure, context);
        }
        public BTStatus Success(IBehaviorControlled context)
        {
            return Status(BTStatus.Success, context);
        }
        public BTStatus RunningChanged(IBehaviorControlled context)
        {
            return Status(BTStatus.RunningChanged, context);
        }
        public BTStatus RunningUnchanged(IBehaviorControlled context)
        {
            return Status(BTStatus.RunningUnchanged, context);
        }
    }

    public abstract class GenericBehavior<T> : Behavior<T> where T : IBehaviorControlled
    {
        string name;
        public override string Name => name;

        public GenericBehavior(string name) => this.name = name;
    }


    public class BehaviorBasic<T> : GenericBehavior<T> where T : IBehaviorControlled
    {
        /// <summary>
        /// Receives the behavior itself and the context; its BTResult message is logged directly in
        /// Do rather than through Status.
        /// </summary>
        public Func<Behavior<T>, T, BTResult> Func;
        public BehaviorBasic(string name, Func<Behavior<T>, T, BTResult> func) : base(name) => Func = func;
        public override BTStatus Do(T context)
        {
            var result = Func(this, context);
            context.DebugData?.Results.Add((Name, result.Status, result.Msg));
            return result.Status;
        }
    }

    public abstract class BehaviorTree<T> : GenericBehavior<T> where T : IBehaviorControlled
    {
        private IEnumerable<Behavior<T>> children;
        public override IEnumerable<Behavior<T>>? ChildrenBehaviors => children;

        public BehaviorTree(string name, IEnumerable<Behavior<T>> children) : base(name) => this.children = children;
    }


    public class BehaviorSelector<T> : BehaviorTree<T> where T : IBehaviorControlled
    {
        public BehaviorSelector(string name, IEnumerable<Behavior<T>> children) : base(name, children) { }

        public override BTStatus Do(T context)
        {
            // Children after the first passing one are not run. Any non-Failure status, including
            // both Running values, is reported upward as Success. No children gives Failure.
            foreach (var child in ChildrenBehaviors)
            {
                var result = child.Do(context);
                if (result != BTStatus.Failure) return Success(context, () => $"'{child.Name}' passed");
            }
            return Fail(context, "None passed.");
        }
    }

    public class BehaviorRandom<T> : BehaviorTree<T> where T : IBehaviorControlled
    {
        private List<(float, Behavior<T>)> chanceToBehavior = new List<(float, Behavior<T>)>();
        /// <summary>
        /// Builds cumulative thresholds from normalised weights: weights 1 and 3 sum to 4 and give
        /// 0.25 and 1.0. A weight sum of zero yields NaN thresholds, which no roll matches.
        /// </summary>
        public BehaviorRandom(string name, IEnumerable<(Behavior<T>, float)> children) : base(name, children.Select(x => x.Item1)) 
        {
            var sum = children.Sum(x => x.Item2);
            float start = 0;
            foreach (var (behavior, rand) in children)
            {
                start += rand / sum;
                chanceToBehavior.Add((start, behavior));
            }
        }
     
        public override BTStatus Do(T context)
        {
            var chance = RandomUtil.Value;
            // Picks the first threshold at or above the roll; a roll of 0.3 with thresholds 0.25
            // and 1.0 selects the second child. No match gives Failure.
            var entry = chanceToBehavior.FirstOrDefault(x => x.Item1 >= chance).Item2;
            if (entry == null) return Fail(context, () => "None");

            var result = entry.Do(context);
            var msg = () => $"'{entry.Name}' chosen, {result}";
            // As in the selector, a running child is reported as Success.
            if(result != BTStatus.Failure) return Success(context, msg);
            return Fail(context, msg);
        }
    }

    public class BehaviorSequence<T> : BehaviorTree<T> where T : IBehaviorControlled
    {
        public BehaviorSequence(string name, IEnumerable<Behavior<T>> children) : base(name, children) { }

        public override BTStatus Do(T context)
        {
            // Every child must return exactly Success, so a running child stops the sequence as a
            // failure. No children gives Success.
            foreach(var child in ChildrenBehaviors)
            {
                var result = child.Do(context);
                if (result != BTStatus.Success) return Fail(context, () => $"'{child.Name} failed");
            }
            return Success(context, "All passed.");
        }
    }
}
