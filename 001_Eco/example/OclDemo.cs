/*
 * Builds an in-memory Shop space, gives a customer three orders, and prints the value and static
 * type of a list of OCL expressions evaluated with the customer as self. It then subscribes to a
 * derived member, checks each order's constraints, runs action-language assignments outside and
 * inside an undo transaction, and prints the errors OCL reports for a mistyped and an unclosed
 * expression.
 */
namespace Eco.Example
{
    using System;
    using Eco.Internal;
    using Eco.MemoryPersistenceMapper;
    using Eco.ObjectRepresentation;
    using Eco.Services;
    using Eco.Subscription;
    using Eco.UmlRt;
    using Eco.UmlRt.Impl;

    /// <summary>Evaluates OCL and action-language expressions on objects of the Shop model.</summary>
    public static class OclDemo
    {
        private sealed class Printer : ISubscriber
        {
            public bool IsAlive => true;

            public void Receive(object sender, EventArgs e) => Console.WriteLine("    subscriber told: an input changed");
        }

        /// <summary>Makes a customer with three orders and prints what expressions over them give.</summary>
        public static void Run()
        {
            Console.WriteLine();
            Console.WriteLine("OCL over a customer and its orders:");
            EcoTypeSystem model = DemoSpace.LoadModel();
            var space = new DemoSpace(model, new MemoryMapper(model));
            TBoldOclService ocl = space.Ocl;
            TBoldActionService action = space.Action;

            IObjectInstance ann = space.New(typeof(Customer));
            ann.Properties["Name"].AsObject = "Ann";
            foreach (decimal total in new[] { 20m, 0m, 5.5m })
            {
                IObjectInstance order = space.New(typeof(Order));
                // Each order is numbered from the current size of Ann's Orders before it is linked
                // two lines below, so if linking through Customer adds it to Orders, the numbers
                // run 1, 2 and 3.
                order.Properties["Number"].AsObject = ((IObjectList)ann.Properties["Orders"]).Count + 1;
                order.Properties["Total"].AsObject = total;
                order.Properties["Customer"].AsObject = ann.AsObject;
                // Worked: totals 20, 0 and 5.5 give Urgent, Normal and Normal, since only 20 is
                // above 10.
                order.Properties["Priority"].AsObject = total > 10m ? Priority.Urgent : Priority.Normal;
            }

            foreach (string expression in new[]
            {
                "self.Orders->size",
                "self.Orders->select(o | o.Total > 0)->size",
                "self.Orders->collect(o | o.Number)",
                "self.Orders->forAll(o | o.Customer = self)",
                "self.Orders->exists(o | o.Total = 0)",
                "self.Orders.Total->sum",
                "Order.allInstances->size",
                "self.Orders->first().State",
                "self.Name + ' has ' + self.Orders->size.asString + ' orders'",
                "self.Name.ToUpper() + self.Name.Substring(1)",
                "self.Orders->orderBy(o | o.Total)->collect(o | o.Number)",
                "(7 + 3) * 2 div 3",
                "self.Orders->select(o | o.Priority = Priority::Urgent)->collect(o | o.Number)",
                "Priority::Low",
                "if self.OrderCount > 2 then 'regular' else 'new' endif",
                "let big = self.Orders->select(o | o.Total > 10) in big->size * 100",
                "self.Orders->first().oclIsKindOf(Order)",
                "self.oclIsKindOf(Order)",
                "self.Orders->first().oclAsType(Order).Customer.Name",
            })
            {
                // Evaluate gives the value with ann as self, while ExpressionType only type-checks
                // the same text against ann's class, so each line prints both.
                Console.WriteLine("  " + expression + " = " + Show(ocl.Evaluate(ann, expression)) + " : " + ocl.ExpressionType(expression, ann.UmlClass, true).Name);
            }

            Console.WriteLine("  derived OrderCount = " + ann.Properties["OrderCount"].AsObject);
            var printer = new Printer();
            // The printer is subscribed to self.OrderCount before the fourth order is linked
            // below.
            ocl.EvaluateAndSubscribe(ann, "self.OrderCount", printer, null);

            // The fourth order is linked but its Number is never set, so HasNumber (self.Number >
            // 0) is the constraint the loop below can find it breaking.
            IObjectInstance extra = space.New(typeof(Order));
            extra.Properties["Customer"].AsObject = ann.AsObject;
            Console.WriteLine("  after a fourth order, derived OrderCount = " + ann.Properties["OrderCount"].AsObject);

            foreach (IObjectInstance order in (IObjectList)ann.Properties["Orders"])
            {
                // self.constraints yields one boolean per constraint; checks[i] is paired with
                // order.UmlClass.Constraints[i], so both are taken to have the same order and
                // count.
                var checks = (IElementCollection)ocl.Evaluate(order, "self.constraints");
                for (int i = 0; i < checks.Count; i++)
                {
                    IConstraint constraint = order.UmlClass.Constraints[i];
                    if (!(bool)checks[i].AsObject)
                    {
                        Console.WriteLine("  order " + order.Properties["Number"].AsObject + " breaks constraint " + constraint.Name + ": " + constraint.Body.Body);
                    }
                }
            }

            IUndoService undoService = space.Undo.get_UndoService();
            // This assignment runs before StartTransaction, so it is not part of the transaction
            // rolled back below.
            action.Execute(ann, "self.Name := 'Bob'");
            Console.WriteLine("  action self.Name := 'Bob' gives Name = " + ann.Properties["Name"].AsObject);
            undoService.StartTransaction();
            action.Execute(ann, "self.Orders->first().Total := 99");
            Console.WriteLine("  in a transaction, action sets the first order's Total = " + ocl.Evaluate(ann, "self.Orders->first().Total").AsObject);
            undoService.RollbackTransaction();
            // Total is read again after the rollback, printing whether the 99 set inside the
            // transaction was undone.
            Console.WriteLine("  after rollback, Total = " + ocl.Evaluate(ann, "self.Orders->first().Total").AsObject);

            // The first expression adds a string to a number and the second lacks its closing
            // parenthesis; ExpressionType only checks them, and only EBoldOCLError is caught.
            foreach (string wrong in new[] { "self.Orders->size + 'x'", "self.Orders->select(o | o.Total > 0" })
            {
                try
                {
                    ocl.ExpressionType(wrong, ann.UmlClass, true);
                }
                catch (EBoldOCLError error)
                {
                    Console.WriteLine("  " + wrong + ": " + error.GetType().Name + " " + error.Message + " at position " + error.Position);
                }
            }
        }

        /// <summary>
        /// Formats a result recursively: a collection becomes braces around its formatted elements,
        /// null prints as null, an object prints its class name and its member at index 0, and any
        /// other value goes through Convert.ToString.
        /// </summary>
        private static string Show(IElement element)
        {
            if (element is IElementCollection list)
            {
                var parts = new System.Collections.Generic.List<string>();
                foreach (IElement e in list)
                {
                    parts.Add(Show(e));
                }
                return "{" + string.Join(", ", parts) + "}";
            }
            return element == null ? "null" : element is IObjectInstance o ? o.UmlClass.Name + " " + o.Properties[0].AsObject : Convert.ToString(element.AsObject);
        }
    }
}
