/*
 * Builds a Shop space kept in memory, makes a customer and three orders in it, and reads and
 * writes their members through the property adapters of IObjectInstance. It links orders from both
 * association ends, reorders the Orders end, reads the derived OrderCount, subscribes a Printer to
 * one member, assigns a value of the wrong type and deletes the customer, printing each outcome.
 */
namespace Eco.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Cache;
    using Eco.Internal;
    using Eco.MemoryPersistenceMapper;
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;
    using Eco.Subscription;

    /// <summary>Makes Shop objects in a space and works with their members, links, subscriptions and deletion.</summary>
    public static class ObjectsDemo
    {
        /// <summary>
        /// Subscriber that writes the name it was given whenever it is told of a change; IsAlive is
        /// always true, so it never reports itself gone.
        /// </summary>
        private sealed class Printer : ISubscriber
        {
            private readonly string what;

            public Printer(string what)
            {
                this.what = what;
            }

            public bool IsAlive => true;

            public void Receive(object sender, EventArgs e) => Console.WriteLine("  subscriber told: " + what + " changed");
        }

        /// <summary>A Shop space kept in memory.</summary>
        internal static DemoSpace NewSpace()
        {
            // Each call loads the model again and gives the space its own memory mapper, so spaces
            // made here share no stored objects.
            Eco.UmlRt.Impl.EcoTypeSystem model = DemoSpace.LoadModel();
            return new DemoSpace(model, new MemoryMapper(model));
        }

        /// <summary>Makes a customer with orders and prints what the space gives back.</summary>
        public static void Run()
        {
            Console.WriteLine();
            Console.WriteLine("Objects in a Shop space:");
            DemoSpace space = NewSpace();
            IObjectInstance ann = space.New(typeof(Customer));
            ann.Properties["Name"].AsObject = "Ann";
            ann.Properties["Since"].AsObject = new DateTime(2026, 1, 5);
            Console.WriteLine("  customer Name = " + ann.Properties["Name"].AsObject + ", Since = " + ((DateTime)ann.Properties["Since"].AsObject).ToString("yyyy-MM-dd"));

            var orders = (TBoldObjectListPropertyAdapter)ann.Properties["Orders"];
            var made = new List<IObjectInstance>();
            for (int number = 1; number <= 3; number++)
            {
                IObjectInstance order = space.New(typeof(Order));
                order.Properties["Number"].AsObject = number;
                order.Properties["Total"].AsObject = 10m * number;
                made.Add(order);
            }
            // Order 1 is linked from its side by setting its Customer end to Ann's object; orders
            // 2 and 3 are linked from Ann's side by adding them to the Orders adapter.
            made[0].Properties["Customer"].AsObject = ann.AsObject;
            Console.WriteLine("  order 1 linked by its Customer end; Ann's Orders = " + Numbers(orders));
            orders.Add(made[1]);
            orders.Add(made[2]);
            Console.WriteLine("  orders 2 and 3 added to Ann's Orders; their Customer = "
                + Name(made[1].Properties["Customer"].AsObject) + ", " + Name(made[2].Properties["Customer"].AsObject));

            orders.Move(0, 2);
            Console.WriteLine("  order at index 0 moved to index 2: Orders = " + Numbers(orders));

            Console.WriteLine("  derived OrderCount = " + ann.Properties["OrderCount"].AsObject);
            // The Printer is subscribed before Total is set to 25, so that change happens while
            // the subscription exists.
            made[1].Properties["Total"].SubscribeToValue(new Printer("order 2's Total"));
            made[1].Properties["Total"].AsObject = 25m;
            Console.WriteLine("  order 2's Total now " + made[1].Properties["Total"].AsObject);

            try
            {
                // Name is a string attribute; assigning an int is expected to be refused, and only
                // InvalidOperationException is caught, so any other exception ends Run.
                ann.Properties["Name"].AsObject = 42;
            }
            catch (InvalidOperationException refused)
            {
                Console.WriteLine("  setting Name to 42 refused: " + refused.Message);
            }

            // Exists is counted over all three orders before and after the delete, so the second
            // line shows how many of them the customer's deletion left in the space.
            Console.WriteLine("  orders in the space before Ann is deleted: " + made.Count(o => Exists(space, o)));
            ann.Delete();
            Console.WriteLine("  Ann deleted; orders left in the space: " + made.Count(o => Exists(space, o)) + " of " + made.Count);
        }

        /// <summary>
        /// Maps the object to its cache locator through the front side and asks the cache whether
        /// it still holds that locator.
        /// </summary>
        private static bool Exists(DemoSpace space, IObjectInstance obj)
        {
            Locator locator = space.Frontside.LocatorForIObject(obj);
            return space.Frontside.Cache.Contains(locator);
        }

        private static string Numbers(IObjectList list)
        {
            return "[" + string.Join(", ", list.Cast<IObject>().Select(o => o.ObjectInstance.Properties["Number"].AsObject)) + "]";
        }

        private static string Name(object customer)
        {
            // A null end prints as (none); otherwise the linked value is turned back into its
            // object through ILoopBack so that its Name can be read.
            return customer == null ? "(none)" : (string)((ILoopBack)customer).AsIObject().ObjectInstance.Properties["Name"].AsObject;
        }
    }
}
