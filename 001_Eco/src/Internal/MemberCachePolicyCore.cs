namespace Eco.Internal
{
    using Eco.UmlRt;

    /// <summary>
    /// Holds the get_X() form of the member a cache policy stands for; <see cref="MemberCachePolicy"/>
    /// adds the same as a property. Policies override whichever form they use.
    /// </summary>
    public abstract class MemberCachePolicyCore
    {
        /// <summary>The member the policy stores.</summary>
        public virtual IStructuralFeature get_StructuralFeature()
        {
            return ((MemberCachePolicy)this).StructuralFeature;
        }
    }
}
