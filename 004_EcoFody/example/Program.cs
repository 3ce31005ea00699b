/*
 * Runs each woven feature and prints the result. Popping the stack shows whether the type rewrite
 * happened. Basket's counters show how often the cached getters ran their bodies, before and after
 * a setter. Reflection then reads the companion property named by a BsonCachedPropertyAttribute.
 */
using System;
using System.Collections;
using System.Reflection;
using Eco.Core.Controller;
using Eco.Shared.Serialization;

namespace Eco.Fody.Example
{
    /// <summary>
    /// Prints what the weave changed in this assembly.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs each woven feature once and prints the outcome.
        /// </summary>
        public static void Main()
        {
            // FodyWeavers.xml rewrites Stack to Queue, Push to Enqueue and Pop to Dequeue.
            var stack = new Stack();
            stack.Push("first");
            stack.Push("second");
            // A stack pops second then first, while a queue dequeues first then second.
            Console.WriteLine($"TypeRewrite: a {stack.GetType().Name} gave {stack.Pop()} then {stack.Pop()}");

            var basket = new Basket { Label = "Fruit", Apples = 2, Pears = 3 };
            // With caching, all three reads give 5 and the computation count is 1; without it, the
            // count is 3.
            Console.WriteLine($"[Cached] Total read three times: {basket.Total} {basket.Total} {basket.Total}, computed {basket.TotalComputations} time(s)");
            Console.WriteLine($"[Cached] Summary read twice: '{basket.Summary}' '{basket.Summary}', computed {basket.SummaryComputations} time(s)");
            basket.Apples = 10;
            // Setting Apples should clear Total's cache, so the first read recomputes 13 and the
            // second reuses it.
            Console.WriteLine($"[Cached] after Apples = 10: Total {basket.Total} {basket.Total}, computed {basket.TotalComputations} time(s); Summary '{basket.Summary}', computed {basket.SummaryComputations} time(s)");

            PrintCompanion(basket, nameof(Basket.Label));
            basket.Label = "Orchard";
            // Label is printed before and after a set to show whether the companion follows the
            // new value.
            PrintCompanion(basket, nameof(Basket.Label));
            PrintCompanion(basket, nameof(Basket.Apples));
        }

        private static void PrintCompanion(Basket basket, string name)
        {
            var source = typeof(Basket).GetProperty(name);
            var marker = source.GetCustomAttribute<BsonCachedPropertyAttribute>();
            // The attribute names the companion property, so an unwoven property has neither the
            // marker nor the companion.
            var companion = marker == null ? null : typeof(Basket).GetProperty(marker.CachedPropertyName);
            if (companion == null)
            {
                Console.WriteLine($"{name}: no cached companion (not woven)");
                return;
            }

            var first = (BSONCachedValue)companion.GetValue(basket);
            // A cached companion returns the same object on the second read, not a newly
            // serialized value.
            var again = companion.GetValue(basket);
            Console.WriteLine($"{name} = {source.GetValue(basket)}: {companion.Name} holds {first} ({first.Bytes.Length} BSON bytes), same object on a second read: {ReferenceEquals(first, again)}");
        }
    }
}
