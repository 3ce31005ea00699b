/*
 * Tracks one animal selected for behavior debugging, in static state, so only one animal is
 * followed at a time. PrepareTick resets the animal's debug data before its behaviors run, and the
 * behaviors then append name, status and message entries through Behavior.Status. TickDone counts
 * the tick, renders the behavior tree text and fires OnDebugTick, while SimulationTickDone sends
 * the animal's position by RPC. Set and Clear switch the followed animal with enable and disable
 * RPCs.
 */
using Eco.Core.Data.QuickLog;
using Eco.Shared;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Numerics;
using System.Text;

namespace Eco.Simulation.Agents.AI
{      
    /// <summary>
    /// Per-tick scratch record; StartTime is taken from world time both at construction and on
    /// Clear.
    /// </summary>
    public class BehaviorDebugData
    {
        public double StartTime = Time.WorldTime.Seconds;
        public int TickCount;
        /// <summary>
        /// Entries are behavior name, status and message; one behavior may add several entries in a
        /// tick, and they are grouped when the text is built.
        /// </summary>
        public List<(string, BTStatus, string)> Results = new();

        public void Clear()
        {
            StartTime = Time.WorldTime.Seconds;
            TickCount = 0;
            Results.Clear();
        }
    }

    public static class BehaviorDebug
    {
        public static Animal? CurrentDebugging { get; private set; }
        public static string LastComposedResult;
        public static event Action? OnDebugTick;
        /// <summary>
        /// Ignores every animal except the one being debugged. New data is already empty, so only
        /// existing data needs clearing.
        /// </summary>
        public static void PrepareTick(Animal animal)
        {
            if (CurrentDebugging != animal)
            {
                return;
            }

            if (animal.DebugData == null)
            {
                animal.DebugData = new BehaviorDebugData();
                return;
            }

            animal.DebugData.Clear();
        }
        public static void TickDone(Behavior<Animal> behavior, Animal animal)
        {
            if (CurrentDebugging != animal) return;

            // The null-forgiving access relies on PrepareTick having created the data for this
            // animal earlier in the tick.
            animal.DebugData!.TickCount++;
            AnimalTickDone();
            OnDebugTick?.Invoke();
        }
        public static void AnimalTickDone()
        {
            if (CurrentDebugging != null) BehaviorRPC(CurrentDebugging.Brain.RootBehavior(CurrentDebugging), CurrentDebugging);
        }
        public static void SimulationTickDone()
        {
            if (CurrentDebugging != null) PositionRPC(CurrentDebugging);
        }
        private static void BehaviorRPC(Behavior<Animal> behavior, Animal animal)
        {
            ComposeAndSendBehaviourResult(behavior, animal);
        }
        private static void PositionRPC(Animal animal)
        {
            animal.RPC("AnimalPosition", ComposePositionResult(animal), animal.Position);
        }
        private static string ComposePositionResult(Animal animal)
        {
            var position = animal.Position;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine($"{animal.Species.DisplayName} {position}");
            // Reports whether a network object lookup within radius 1 of the animal's position
            // returns the animal itself.
            stringBuilder.AppendLine($"Can be discovered by position: {NetObjectManager.Default.GetObjectsWithin(position, 1).Contains(animal)}");

            return stringBuilder.ToString();

        }

        /// <summary>
        /// Builds the tree text into LastComposedResult and adds a one-line summary to TickSummary;
        /// nothing is sent from here.
        /// </summary>
        private static string ComposeAndSendBehaviourResult(Behavior<Animal> behavior, Animal animal)
        {
            if (animal.DebugData == null)
            {
                animal.DebugData = new BehaviorDebugData();
                // Missing data means no results were collected, so a tick is forced to populate
                // them.
                animal.ForceTick();
            }
            var data = animal.DebugData;
            var position = animal.Position;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine($"Health: {animal.Health}/{animal.Species.Health}");
            if (animal.FleePosition != default)
            {
                stringBuilder.AppendLine($"Flee position: {animal.FleePosition} Flee till: {animal.Memory.GetOrDefault(Animal.ShouldFleeTillName)}");

            }
            stringBuilder.AppendLine("Current Behaviors");
            var tempResults = new List<(string, string)>();

            // Groups results by behavior name. Each name gets the highest status by enum value,
            // coloured, followed by its messages in parentheses when any are set.
            var statuses = data?.Results.GroupBy(x => x.Item1).ToDictionary(x => x.First().Item1, entry => ColorStatus(entry.Max(x => x.Item2)) + " " + (entry.Select(x => x.Item3).TextList().IsSet() ? "(" + entry.Select(x => x.Item3).TextList() + ")" : string.Empty));

            List<string> order = new();
            // Tracks the status text of the deepest behavior visited, which becomes the summary's
            // final status.
            string lowest = ""; int lowWidth = -1;
            // The traversal pairs each behavior with its depth, and width + 1 dashes indent it, so
            // the root gets one dash.
            foreach ((var behaviour, int width) in behavior.DepthFirstTraversal(b => b.ChildrenBehaviors))
            {
                var stringBuidler = new StringBuilder();

                var bstatus = statuses?.GetOrDefault(behaviour.Name);
                var trunc = width + 1;
                stringBuidler.Append($"{new string('-', trunc)} {behaviour.Name}");
                if (bstatus != null)
                {
                    stringBuidler.AppendLine(Text.PosIgnoreFont(250,bstatus));
                }
                else
                {
                    stringBuidler.AppendLine();
                }
                tempResults.Add((behaviour.Name, stringBuidler.ToString()));


                // Names are placed by depth index, and the list is later joined with " - " to form
                // the summary path.
                order.InsertAtIndex(width, behaviour.Name);

                // The comparison is strict, so the first behavior reached at a new greatest depth
                // wins over later ones at the same depth.
                if (width > lowWidth)
                {
                    lowWidth = width;
                    lowest = bstatus;
                }

            }

            // Seconds remaining until the debugged animal's next scheduled tick, shown in the
            // summary line.
            double nextTickTime = CurrentDebugging.NextTick - Time.WorldTime.Seconds;
            string msg = $"{order.TextList(" - ")}: {lowest} ({nextTickTime:0.#} sec)";
            // The queue is trimmed to the 10 most recent summaries.
            TickSummary.Enqueue(msg);

            while (TickSummary.Count > 10) TickSummary.Dequeue();

            tempResults.ForEach(result => stringBuilder.Append(result.Item2));
            LastComposedResult = stringBuilder.ToString();


            return LastComposedResult;
        }

        private static string ColorStatus(BTStatus status)
        {
            // Statuses without a colour, such as None, render as an empty string.
            return status switch
            {
                BTStatus.Failure => Text.Color(Shared.Utils.Color.LightRed, status.DisplayName()),
                BTStatus.Success => Text.Color(Shared.Utils.Color.Green, status.DisplayName()),
                BTStatus.RunningChanged => Text.Color(Shared.Utils.Color.LightCyan, status.DisplayName()),
                BTStatus.RunningUnchanged => Text.Color(Shared.Utils.Color.Cyan, status.DisplayName()),
                _ => String.Empty,
            };
        }

        public static void Clear()
        {
            if (CurrentDebugging != null)
            {
                CurrentDebugging.RPC("AnimalDebugDisable");
                CurrentDebugging = null;
            }
        }
        /// <summary>
        /// Switching to a different animal disables the previous one first, then enables the new
        /// one and builds its tree text at once.
        /// </summary>
        public static void Set(Animal animal)
        {
            if (CurrentDebugging == animal) return;

            if (CurrentDebugging != animal)
            {
                Clear();
            }

            CurrentDebugging = animal;
            CurrentDebugging.RPC("AnimalDebugEnable");
            BehaviorRPC(animal.Brain.RootBehavior(animal), animal);
        }

        public static Queue<string> TickSummary = new();
    }
}
