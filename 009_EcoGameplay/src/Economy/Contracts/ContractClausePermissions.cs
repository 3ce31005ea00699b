namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.Misc;

    /// <summary>The contractor gets rights to a property or an object, from the start or for good.</summary>
    public class ContractClausePermissions : ContractClause
    {
        public Picker Position { get; set; } = new PickerProperty();
        /// <summary>Whether the rights are to the property, rather than to an object.</summary>
        public bool PropertyRights { get; set; }
        public bool Beginning { get; set; }
        public bool Permanent { get; set; }
    }
}
