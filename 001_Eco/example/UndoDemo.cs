/*
 * Shows named undo blocks for an order and its customer. SetCheckPoint opens a named block, and
 * the changes after it, up to the next checkpoint, belong to that block. Run records three blocks,
 * queries whether blocks can move or merge, merges two of them, then undoes and redoes blocks out
 * of order. Show prints the current values and Blocks prints the block names.
 */
namespace Eco.Example
{
    using System;
    using System.Linq;
    using Eco.Internal;
    using Eco.ObjectRepresentation;

    /// <summary>Records changes in named undo blocks, undoes and redoes them, and merges two blocks.</summary>
    public static class UndoDemo
    {
        /// <summary>Changes an order and its customer in three blocks and prints the values each step leaves.</summary>
        public static void Run()
        {
            Console.WriteLine();
            Console.WriteLine("Undo blocks:");
            DemoSpace space = ObjectsDemo.NewSpace();
            // The cast throws InvalidCastException if the space's undo service is of another type.
            var undo = (TBoldUndoHandler)space.Undo.get_UndoService();
            IObjectInstance ann = space.New(typeof(Customer));
            IObjectInstance order = space.New(typeof(Order));
            ann.Properties["Name"].AsObject = "Ann";
            // These values are set before any checkpoint, so they are the starting point that
            // undoing falls back to.
            order.Properties["Total"].AsObject = 10m;

            undo.SetCheckPoint("price");
            order.Properties["Total"].AsObject = 20m;
            order.Properties["Number"].AsObject = 1;
            undo.SetCheckPoint("rename");
            ann.Properties["Name"].AsObject = "Anna";
            undo.SetCheckPoint("discount");
            order.Properties["Total"].AsObject = 15m;
            Console.WriteLine("  after three blocks: " + Show(ann, order) + "; undo list " + Blocks(undo.UndoList));

            TBoldUndoBlockList list = undo.UndoList;
            // Block positions are looked up by name, because CanMoveBlock and CanMergeBlock take
            // indices.
            int price = list.IndexOf("price"), rename = list.IndexOf("rename"), discount = list.IndexOf("discount");
            Console.WriteLine("  can move 'discount' below 'rename': " + list.CanMoveBlock(discount, rename)
                + ", below 'price': " + list.CanMoveBlock(discount, price)
                + "; can merge 'discount' into 'price': " + list.CanMergeBlock(discount, price));
            // Names the block to keep first and the block folded into it second.
            list.MergeBlocks("price", "discount");
            Console.WriteLine("  'discount' merged into 'price': undo list " + Blocks(list));

            undo.UndoBlock("price");
            Console.WriteLine("  'price' undone: " + Show(ann, order) + "; redo list " + Blocks(undo.RedoList));
            // Undone after 'price', so 'price' is redone below while 'rename' stays undone.
            undo.UndoBlock("rename");
            Console.WriteLine("  'rename' undone: " + Show(ann, order));
            undo.RedoBlock("price");
            Console.WriteLine("  'price' redone: " + Show(ann, order) + "; undo list " + Blocks(undo.UndoList) + ", redo list " + Blocks(undo.RedoList));
        }

        private static string Show(IObjectInstance customer, IObjectInstance order)
        {
            return "Name = " + customer.Properties["Name"].AsObject + ", Total = " + order.Properties["Total"].AsObject + ", Number = " + order.Properties["Number"].AsObject;
        }

        private static string Blocks(TBoldUndoBlockList list)
        {
            // Keeps the part of each block name after its last colon. For "a:price", LastIndexOf
            // gives 1 and the substring starts at 2, giving "price". A name with no colon gives -1
            // + 1 = 0 and is kept whole.
            return "[" + string.Join(", ", list.Cast<TBoldUndoBlock>().Select(b => b.Name.Substring(b.Name.LastIndexOf(':') + 1))) + "]";
        }
    }
}
