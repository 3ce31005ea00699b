namespace Eco.Internal
{
    using Eco.Cache;
    using Eco.UmlRt;

    /// <summary>
    /// A multi-valued end realised through link objects. The model's association ends carry no
    /// link classes yet, so its list can be read but not changed.
    /// </summary>
    public class IndirectMultiFrontsidePolicy : MultilinkFrontsidePolicy
    {
        /// <summary>Sets the end and the class policy.</summary>
        public IndirectMultiFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner)
        {
        }

        /// <inheritdoc/>
        public override int Add(Locator locator, object value)
        {
            ThrowException("Add");
            return -1;
        }

        /// <inheritdoc/>
        public override void Clear(Locator locator) => ThrowException("Clear");

        /// <inheritdoc/>
        public override void Insert(Locator locator, int index, object value) => ThrowException("Insert");

        /// <inheritdoc/>
        public override void Remove(Locator locator, object value) => ThrowException("Remove");

        /// <inheritdoc/>
        public override void RemoveAt(Locator locator, int index) => ThrowException("RemoveAt");

        /// <inheritdoc/>
        public override void SetItem(Locator locator, int index, object value) => ThrowException("SetItem");
    }
}
