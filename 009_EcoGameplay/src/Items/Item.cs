namespace Eco.Gameplay.Items
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Gameplay.Interactions;
    using Eco.Shared.Utils;
    using Newtonsoft.Json;

    /// <summary>A kind of item. Each concrete item class is one kind; <see cref="AllItems"/> holds one instance of each.</summary>
    public abstract class Item
    {
        static readonly Lazy<Dictionary<Type, Item>> Catalog = new Lazy<Dictionary<Type, Item>>(() =>
            typeof(Item).DerivedTypes().Where(t => t.GetConstructor(Type.EmptyTypes) != null).ToDictionary(t => t, t => (Item)Activator.CreateInstance(t)));

        /// <summary>One instance of every item kind.</summary>
        public static IEnumerable<Item> AllItems => Catalog.Value.Values;

        /// <summary>The item kind of the type, or null when it is none.</summary>
        public static Item Get(Type type) => type != null && Catalog.Value.TryGetValue(type, out var item) ? item : null;

        /// <summary>The item kind with the type name (with or without the "Item" ending), in any case; null when there is none.</summary>
        public static Item Get(string name) => AllItems.FirstOrDefault(item => string.Equals(item.Type.Name, name, StringComparison.OrdinalIgnoreCase))
                                            ?? AllItems.FirstOrDefault(item => string.Equals(item.Type.Name, name + "Item", StringComparison.OrdinalIgnoreCase));

        /// <summary>A new item of the type.</summary>
        public static Item Create(Type type) => (Item)Activator.CreateInstance(type);

        [JsonIgnore] public Type Type => this.GetType();

        /// <summary>How many of the item one stack holds.</summary>
        [JsonIgnore] public virtual int MaxStackSize => 100;

        /// <summary>A copy of the item, with its own state (a tool's wear, food's age).</summary>
        [JsonIgnore] public Item Clone => (Item)this.MemberwiseClone();

        /// <summary>Whether the item is a tool, used on what the player aims at.</summary>
        [JsonIgnore] public virtual bool IsTool => false;

        /// <summary>The player acts with the item in hand with the left button; false when it does nothing.</summary>
        public virtual bool OnActLeft(InteractionContext context) => false;

        /// <summary>The player acts with the item in hand with the right button; false when it does nothing.</summary>
        public virtual bool OnActRight(InteractionContext context) => false;

        /// <summary>The player uses the interact key with the item in hand; false when it does nothing.</summary>
        public virtual bool OnActInteract(InteractionContext context) => false;

        public override string ToString() => this.Type.Name;
    }
}
