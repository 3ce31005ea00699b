namespace Eco.Gameplay.Interactions
{
    using Eco.Gameplay.Items;
    using Eco.Shared.Networking;

    /// <summary>Something that hits wear down, such as a tree.</summary>
    public interface IDamageable
    {
        /// <summary>Takes the damage at once; false when it takes none. <paramref name="damageReceived"/> is what it took.</summary>
        bool TryApplyDamageNow(INetObject damager, float damage, InteractionContext context, Item tool, out float damageReceived);
    }
}
