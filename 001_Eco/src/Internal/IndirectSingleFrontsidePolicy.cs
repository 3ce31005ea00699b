namespace Eco.Internal
{
    using Eco.Cache;
    using Eco.UmlRt;

    /// <summary>
    /// A single-valued end realised through a link object. The model's association ends carry no
    /// link classes yet, so it can be read but not set.
    /// </summary>
    public class IndirectSingleFrontsidePolicy : SingleLinkFrontsidePolicy
    {
        /// <summary>Sets the end and the class policy.</summary>
        public IndirectSingleFrontsidePolicy(IAssociationEnd assocEnd, ClassFrontsidePolicy owner) : base(assocEnd, owner)
        {
        }

        /// <inheritdoc/>
        public override void ApplyMemberValue(Locator locator, object value, bool CallerStateMachine) => ThrowException("ApplyMemberValue");
    }
}
