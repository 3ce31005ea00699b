namespace Eco.Example
{
    using Eco.ObjectImplementation;
    using Eco.ObjectRepresentation;

    /// <summary>The object code of a Shop class: the framework hands each object its content.</summary>
    public abstract class ShopObject : ILoopBack
    {
        private readonly IContent content;

        /// <summary>Binds the object to its content in the space.</summary>
        protected ShopObject(IContent content)
        {
            this.content = content;
        }

        /// <summary>The value of the member with a loopback index.</summary>
        public object get_MemberByIndex(int index) => content.get_MemberByIndex(index);

        /// <summary>Sets the member with a loopback index.</summary>
        public void set_MemberByIndex(int index, object value) => content.set_MemberByIndex(index, value);

        /// <summary>The object in the space.</summary>
        public IObject AsIObject() => content.AsIObject();
    }
}
