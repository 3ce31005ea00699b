namespace Eco.Internal
{
    using Borland.Delphi;
    using Eco.Internal.CoreGate;
    using Eco.UmlRt;

    /// <summary>The multi-valued end of a one-to-many association, held by the single-valued ends at the other side.</summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public sealed class TBoldDirectMultiLinkController : TBoldMainMultiLinkController
    {
        /// <summary>Sets the class policy, the end, its slot and its flag position.</summary>
        public TBoldDirectMultiLinkController(ClassCachePolicy Owner, IAssociationEnd AssociationEnd, int MemberContentIndex, int FlagIndex)
            : base(Owner, AssociationEnd, MemberContentIndex, FlagIndex)
        {
        }

        /// <summary>A list read from storage replaces the current one; each listed object's end points back here.</summary>
        public override void SetCurrentAndFetchedValue(object value, IDefaultCacheLocatorInternal OwningObject)
        {
            var other = (TBoldDirectSingleLinkController)MainOppositeEndController;
            foreach (IDefaultCacheLocatorInternal item in (System.Collections.IEnumerable)value ?? new object[0])
            {
                other.SetLocator_CurrentAndFetched(OwningObject, item);
            }
        }
    }
}
