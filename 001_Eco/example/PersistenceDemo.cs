/*
 * Puts several DemoSpace instances over one MemoryMapper, so each space has its own cache while
 * all of them read and write the same store. The first space saves a customer and orders, the
 * second reads them by id and refreshes after changes, a third runs OCL queries against the store,
 * and two spaces then save conflicting values to one order to show how the later save is treated.
 */
namespace Eco.Example
{
    using System;
    using System.Collections;
    using Eco.Cache;
    using Eco.DataRepresentation;
    using Eco.Framework;
    using Eco.MemoryPersistenceMapper;
    using Eco.ObjectRepresentation;
    using Eco.UmlRt.Impl;

    /// <summary>Saves objects from one space and reads them in another space on the same in-memory store.</summary>
    public static class PersistenceDemo
    {
        /// <summary>Saves, fetches, refreshes, queries and shows a refused conflicting save.</summary>
        public static void Run()
        {
            Console.WriteLine();
            Console.WriteLine("Objects saved in one space, read in another:");
            EcoTypeSystem model = DemoSpace.LoadModel();
            // One mapper is shared by every space below, which is what lets an id taken from the
            // first space be looked up in the others.
            var mapper = new MemoryMapper(model);
            var first = new DemoSpace(model, mapper);
            IObjectInstance ann = first.New(typeof(Customer));
            ann.Properties["Name"].AsObject = "Ann";
            var orders = new IObjectInstance[3];
            for (int i = 0; i < orders.Length; i++)
            {
                orders[i] = first.New(typeof(Order));
                orders[i].Properties["Number"].AsObject = i + 1;
                orders[i].Properties["Total"].AsObject = 10m * (i + 1);
                orders[i].Properties["Customer"].AsObject = ann.AsObject;
            }
            Save(first, ann, orders[0], orders[1], orders[2]);
            Console.WriteLine("  first space saved Ann and 3 orders; store timestamp " + mapper.Timestamp);

            var second = new DemoSpace(model, mapper);
            // The id comes from the first space's cache and is turned into a locator of the
            // second; the Fetch after it loads the member values from the store.
            IObjectInstance annThere = second.Object(first.IdOf(ann));
            Fetch(second, annThere);
            Console.WriteLine("  second space fetched " + annThere.Properties["Name"].AsObject + " with orders " + Orders(second, annThere));

            orders[0].Properties["Total"].AsObject = 15m;
            orders[2].AsIObject().Delete();
            // The deleted order 3 is listed in this save along with the changed order 1 and Ann.
            Save(first, ann, orders[0], orders[2]);
            Console.WriteLine("  first space changed order 1's Total to 15 and deleted order 3; store timestamp " + mapper.Timestamp);
            Fetch(second, annThere);
            Console.WriteLine("  after a refresh the second space sees orders " + Orders(second, annThere));

            var third = new DemoSpace(model, mapper);
            foreach (string query in new[] { "Order.allInstances->select(o | o.Total > 12)", "Order.allInstances->select(o | o.Customer.Name = 'Ann' and o.Total < 18)", "Customer.allInstances->select(c | c.Orders->exists(o | o.Total > 18))" })
            {
                var found = new ArrayList();
                // A new space's cache starts with none of the stored objects, so each object the
                // query returns is fetched before its member at index 0 is read.
                foreach (IObjectInstance order in third.Query.Execute(query))
                {
                    Fetch(third, order);
                    found.Add(order.UmlClass.Name + " " + order.Properties[0].AsObject);
                }
                Console.WriteLine("  a third space asks the store " + query + ": [" + string.Join(", ", found.ToArray()) + "]");
            }

            // The second space last fetched order 1 with Total 15; it sets 50 while the first
            // space sets and saves 16, so the second save works from a value the store no longer
            // holds.
            IObjectInstance orderThere = second.Object(first.IdOf(orders[0]));
            orderThere.Properties["Total"].AsObject = 50m;
            orders[0].Properties["Total"].AsObject = 16m;
            Save(first, orders[0]);
            Console.WriteLine("  both spaces changed order 1's Total; the first saved 16");
            try
            {
                // The optimistic lock handler is expected to raise OptimisticLockException here;
                // if the save goes through, the other message is printed instead.
                Save(second, orderThere);
                Console.WriteLine("  the second space's save of 50 went through");
            }
            catch (OptimisticLockException refused)
            {
                Console.WriteLine("  the second space's save of 50 is refused: " + refused.GetType().Name + " " + refused.Message);
            }
            IObjectInstance stored = third.Object(first.IdOf(orders[0]));
            // Only Total is fetched, by its index among all structural features, so the third
            // space, which may already hold order 1 from the queries, shows the stored value.
            third.Persistence.Fetch(new[] { (Locator)stored }, new[] { stored.UmlClass.AllStructuralFeatures.GetItemByName("Total").IndexInAllStructuralFeatures }, FetchStrategy.fsEager);
            Console.WriteLine("  the third space reads the stored Total " + stored.Properties["Total"].AsObject);
        }

        /// <summary>
        /// Converts each object to its cache locator and writes the whole list to the store in one
        /// UpdateDatabaseWithList call.
        /// </summary>
        private static void Save(DemoSpace space, params IObjectInstance[] objects)
        {
            space.Persistence.UpdateDatabaseWithList(Array.ConvertAll(objects, o => (Locator)o));
        }

        private static void Fetch(DemoSpace space, IObjectInstance obj)
        {
            // Fetches every member: the index array runs from 0 to Count - 1 over the class's
            // structural features, so a class with 6 features gets 0 through 5.
            int[] all = new int[obj.UmlClass.AllStructuralFeatures.Count];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = i;
            }
            space.Persistence.Fetch(new[] { (Locator)obj }, all, FetchStrategy.fsEager);
        }

        private static string Orders(DemoSpace space, IObjectInstance customer)
        {
            var parts = new ArrayList();
            // The list is copied before fetching, so the loop does not walk the live Orders list
            // while a fetch may change it.
            var orders = new ArrayList((IObjectList)customer.Properties["Orders"]);
            foreach (IObjectInstance order in orders)
            {
                Fetch(space, order);
            }
            foreach (IObjectInstance order in (IObjectList)customer.Properties["Orders"])
            {
                // Orders the cache marks as deleted are named and left out of the result instead
                // of having their Total read.
                if (space.Cache.GetExistenceState((Locator)order) == Eco.Cache.ExistenceState.Deleted)
                {
                    Console.WriteLine("  order " + order.Properties["Number"].AsObject + " is deleted in the store");
                    continue;
                }
                parts.Add(order.Properties["Number"].AsObject + " (Total " + order.Properties["Total"].AsObject + ")");
            }
            return "[" + string.Join(", ", parts.ToArray()) + "]";
        }
    }
}
