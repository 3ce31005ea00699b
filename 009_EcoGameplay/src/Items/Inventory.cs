namespace Eco.Gameplay.Items
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    /// <summary>A fixed number of item stacks. Items are added to stacks of their kind first, then to empty ones; a change that does not fit entirely is not made.</summary>
    public class Inventory
    {
        [JsonProperty] protected List<ItemStack> stacks = new List<ItemStack>();

        public Inventory() : this(0) { }

        public Inventory(int size)
        {
            for (var i = 0; i < size; i++) this.stacks.Add(new ItemStack());
        }

        [JsonIgnore] public virtual IEnumerable<ItemStack> Stacks => this.stacks;
        /// <summary>The stacks a player may take from and put into.</summary>
        [JsonIgnore] public IEnumerable<ItemStack> ManipulatableStacks => this.Stacks;
        [JsonIgnore] public IEnumerable<ItemStack> NonEmptyStacks => this.Stacks.Where(stack => !stack.Empty());
        [JsonIgnore] public bool IsEmpty => !this.NonEmptyStacks.Any();

        public int TotalNumberOfItems(Type itemType) => this.NonEmptyStacks.Where(stack => stack.Item.Type == itemType).Sum(stack => stack.Quantity);

        public bool TryAddItem(Type itemType) => this.TryAddItems(itemType, 1);
        public bool TryAddItem(Item item) => this.TryAddItems(item, 1);
        public void AddItem<T>() where T : Item => this.AddItems<T>(1);

        /// <summary>Adds the items, or throws when they do not fit.</summary>
        public void AddItems<T>(int count) where T : Item
        {
            if (!this.TryAddItems(typeof(T), count)) throw new InvalidOperationException($"{count} {typeof(T).Name} do not fit in the inventory.");
        }

        /// <summary>Adds <paramref name="count"/> items of the kind if they all fit; food is fresh.</summary>
        public bool TryAddItems(Type itemType, int count)
        {
            var item = Item.Get(itemType) ?? throw new ArgumentException($"{itemType?.Name} is no item.");
            return this.TryAddItems(item is FoodItem ? Item.Create(itemType) : item, count);
        }

        /// <summary>
        /// Adds <paramref name="count"/> items like <paramref name="item"/> if they all fit and the inventory takes them. Food keeps
        /// the item's spoilage time: a stack it joins takes the average age of both, by count.
        /// </summary>
        public bool TryAddItems(Item item, int count)
        {
            var itemType = item.Type;
            if (!this.Accepts(itemType)) return false;
            lock (this)
            {
                var free = this.Stacks.Sum(stack => stack.Empty() ? item.MaxStackSize : stack.Item.Type == itemType ? item.MaxStackSize - stack.Quantity : 0);
                if (count <= 0 || free < count && !this.MakeRoom(item, count - free)) return false;
                foreach (var stack in this.Stacks.Where(s => !s.Empty() && s.Item.Type == itemType).Concat(this.Stacks.Where(s => s.Empty())).ToList())
                {
                    if (count == 0) break;
                    if (stack.Empty()) { stack.Item = item is FoodItem food ? Copy(food) : item; stack.Quantity = 0; }
                    var added = Math.Min(count, item.MaxStackSize - stack.Quantity);
                    if (stack.Item is FoodItem held && item is FoodItem addedFood) held.SpoilageTime = held.SpoilageTime.Merge(stack.Quantity, addedFood.SpoilageTime, added);
                    stack.Quantity += added;
                    count -= added;
                }
                return true;
            }
        }

        static FoodItem Copy(FoodItem food)
        {
            var copy = (FoodItem)Item.Create(food.Type);
            copy.SpoilageTime = food.SpoilageTime;
            return copy;
        }

        /// <summary>Limits what the inventory takes, as a fuel slot takes only fuel; null takes everything.</summary>
        [JsonIgnore] public Func<Type, bool> Restriction { get; set; }

        /// <summary>Whether the inventory takes items of the kind.</summary>
        public bool Accepts(Type itemType) => this.Restriction?.Invoke(itemType) ?? true;

        /// <summary>Adds empty stacks for <paramref name="missing"/> more items of the kind, when the inventory can grow.</summary>
        protected virtual bool MakeRoom(Item item, int missing) => false;

        /// <summary>Takes <paramref name="count"/> items of the kind if there are that many.</summary>
        public bool TryRemoveItems(Type itemType, int count)
        {
            lock (this)
            {
                if (count <= 0 || this.TotalNumberOfItems(itemType) < count) return false;
                foreach (var stack in this.NonEmptyStacks.Where(s => s.Item.Type == itemType).Reverse().ToList())
                {
                    var taken = Math.Min(count, stack.Quantity);
                    stack.Quantity -= taken;
                    if (stack.Quantity == 0) stack.Item = null;
                    count -= taken;
                    if (count == 0) break;
                }
                return true;
            }
        }

        /// <summary>Puts the stacks in place of the inventory's own, slot by slot.</summary>
        public void ReplaceStacks(IEnumerable<ItemStack> newStacks)
        {
            lock (this)
            {
                this.stacks.Clear();
                this.stacks.AddRange(newStacks.Select(stack => stack ?? new ItemStack()));
            }
        }

        /// <summary>Empties every stack.</summary>
        public virtual void Clear()
        {
            lock (this) foreach (var stack in this.Stacks) { stack.Item = null; stack.Quantity = 0; }
        }
    }
}
