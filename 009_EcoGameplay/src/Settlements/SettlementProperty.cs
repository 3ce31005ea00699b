namespace Eco.Gameplay.Settlements
{
    /// <summary>The saved properties of a settlement that are announced when they change.</summary>
    public enum SettlementProperty
    {
        Parentage,
        SettlementType,
        Position,
        Color,
        HostObject,
    }
}
