namespace Eco.Gameplay.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;
    using Eco.Gameplay.Components;
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Players;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Quaternion = Eco.Shared.Math.Quaternion;

    /// <summary>An object placed in the world, owned by a user, made of components. Placed through <see cref="WorldObjectManager"/>.</summary>
    public abstract class WorldObject : INetObject, IInteractableObject
    {
        readonly List<WorldObjectComponent> components = new List<WorldObjectComponent>();

        public int ID { get; internal set; }
        public Guid ObjectID { get; } = Guid.NewGuid();
        public Vector3 Position { get; internal set; }
        public Quaternion Rotation { get; internal set; }
        /// <summary>Where the object stands.</summary>
        public Vector3 RawPos() => this.Position;

        /// <summary>The ray, given in the object's own frame, in the world.</summary>
        public Ray LocalToWorld(Ray local) => new Ray(this.Position + this.Rotation * local.FirstPos, this.Rotation * local.Dir);

        public Vector3i Position3i => new Vector3i((int)Math.Floor(this.Position.X), (int)Math.Floor(this.Position.Y), (int)Math.Floor(this.Position.Z));
        public User Creator { get; internal set; }
        /// <summary>The user who owns the object; null when unclaimed.</summary>
        public User Owners { get; private set; }
        public bool IsDestroyed { get; private set; }
        /// <summary>Whether the object works; a disabled object counts for nothing.</summary>
        public bool Enabled { get; set; } = true;
        public IEnumerable<WorldObjectComponent> Components => this.components;
        /// <summary>Who may use the object.</summary>
        public AuthComponent Auth => this.GetOrCreateComponent<AuthComponent>();

        /// <summary>Called once the object stands in the world; adds the object's components.</summary>
        protected virtual void Initialize() { }

        internal void Place(User creator)
        {
            this.Creator = creator;
            this.Initialize();
            this.components.ForEach(component => component.Initialize());
        }

        /// <summary>Adds a component of the type and returns it.</summary>
        public T GetOrCreateComponent<T>() where T : WorldObjectComponent, new()
        {
            var component = this.GetComponent<T>();
            if (component != null) return component;
            component = new T { Parent = this };
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : WorldObjectComponent => this.components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component) where T : WorldObjectComponent => (component = this.GetComponent<T>()) != null;

        /// <summary>Makes <paramref name="user"/> the owner; null unclaims the object.</summary>
        public void Claim(User user) => this.Owners = user;

        /// <summary>A player acts on the object with the left button; false when it does nothing.</summary>
        public virtual bool OnActLeft(InteractionContext context) => false;

        /// <summary>A player acts on the object with the right button; false when it does nothing.</summary>
        public virtual bool OnActRight(InteractionContext context) => false;

        /// <summary>
        /// A player picks the object up at once: what its inventories hold goes into <paramref name="inventory"/> (food keeping its age),
        /// and the object leaves the world. False when a stack does not fit: it and the stacks after it stay, and so does the object.
        /// </summary>
        public bool TryPickUpNow(Player player, Inventory inventory, float delay)
        {
            foreach (var stack in this.Components.OfType<IHasInventory>().SelectMany(c => c.Inventory.NonEmptyStacks).ToList())
            {
                if (!inventory.TryAddItems(stack.Item, stack.Quantity)) return false;
                stack.Item = null;
                stack.Quantity = 0;
            }
            this.Destroy();
            return true;
        }

        /// <summary>Takes the object out of the world.</summary>
        public void Destroy()
        {
            if (this.IsDestroyed) return;
            this.IsDestroyed = true;
            WorldObjectManager.Remove(this);
            this.components.ForEach(component => component.Destroy());
        }

        public override string ToString() => $"{this.GetType().Name} {this.ID}";
    }
}
