/*
 * Typed access to the context's Memory dictionary by name, treating a null Memory as empty.
 * TryGetMemory returns true only when a stored value is of type T, so a value of another type
 * reads as missing with a default output.
 */
using Eco.Core.Data.QuickLog;
using Eco.Shared.Utils;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Eco.Simulation.Agents.AI
{
    public static class BehaviorTreeMemoryExtensions
    {
        public static bool TryGetMemory<T>(this IBehaviorControlled context, string name, out T? output)
        {
            if (context.Memory != null && context.Memory.TryGetValue(name, out object value) && value is T tOut)
            {
                output = tOut;
                return true;
            }
            output = default;
            return false;
        }
        public static bool HasMemory(this IBehaviorControlled context, string name) => context.Memory?.ContainsKey(name) ?? false;
        public static void RemoveMemory(this IBehaviorControlled context, string name) => context.Memory?.Remove(name);
    }
}
