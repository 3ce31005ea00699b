/*
 * Runs one order through its state machine twice: first while its Total is unset, then after Total
 * is set to 12.5. Run sets up the space and order, and Fire attempts each trigger, printing how it
 * turns out. Fire calls Trigger even when the trigger is not offered or its guard fails, so the
 * output shows both successful and refused firings. The shared space is passed to Fire so it can
 * tell whether the order is still in the cache.
 */
namespace Eco.Example
{
    using System;
    using System.Linq;
    using Eco.Internal;
    using Eco.ObjectRepresentation;
    using Eco.UmlRt;

    /// <summary>Drives an order through its state machine: guards, triggers the state lacks, effects and the final state.</summary>
    public static class StateMachineDemo
    {
        /// <summary>Fires the order's triggers before and after its total is set.</summary>
        public static void Run()
        {
            Console.WriteLine();
            Console.WriteLine("An order's state machine:");
            DemoSpace space = ObjectsDemo.NewSpace();
            IObjectInstance order = space.New(typeof(Order));
            order.Properties["Number"].AsObject = 7;
            // The state machine is reached by casting the order to DefaultFrontsideLocator, so the
            // cast throws if the space hands out another kind of object.
            IObjectStateMachine machine = ((DefaultFrontsideLocator)order).get_StateMachine();
            Console.WriteLine("  new order: State = " + order.Properties["State"].AsObject + ", triggers now: " + string.Join(", ", machine.GetTriggers().Cast<ITrigger>().Select(t => t.Name)));
            Fire(space, order, machine, "Pay");
            Fire(space, order, machine, "Ship");
            order.Properties["Total"].AsObject = 12.5m;
            Fire(space, order, machine, "Pay");
            Fire(space, order, machine, "Ship");
        }

        private static void Fire(DemoSpace space, IObjectInstance order, IObjectStateMachine machine, string trigger)
        {
            string before = (string)order.Properties["State"].AsObject;
            // Valid only if the trigger is among those the machine offers in the order's current
            // state.
            bool valid = machine.GetTriggers().Cast<ITrigger>().Any(t => t.Name == trigger);
            Console.WriteLine("  " + trigger + " in " + before + ": " + (!valid ? "not a trigger of this state" : machine.CanTrigger(trigger, new object[0]) ? "guard holds" : "guard does not hold"));
            try
            {
                // Fired without regard to the check above, so any exception the machine raises
                // goes to the catch below.
                machine.Trigger(trigger, new object[0]);
                // Tested before any property is read, so an order that has left the cache gets its
                // own message and is not read again.
                if (!space.Frontside.Cache.Contains(space.Frontside.LocatorForIObject(order)))
                {
                    Console.WriteLine("    fired: " + before + " -> final state reached; the finished order left the space");
                    return;
                }
                Console.WriteLine("    fired (Total " + order.Properties["Total"].AsObject + "): " + before + " -> " + order.Properties["State"].AsObject
                    + (order.Properties["PaidOn"].AsObject != null ? ", PaidOn set" : string.Empty));
            }
            catch (Exception refused)
            {
                // The state is read again here, so the output shows what the failed trigger left
                // behind.
                Console.WriteLine("    refused (Total " + order.Properties["Total"].AsObject + "): " + refused.GetType().Name + " " + refused.Message
                    + "; State still " + order.Properties["State"].AsObject);
            }
        }
    }
}
