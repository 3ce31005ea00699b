namespace Eco.Gameplay.Interactions
{
    /// <summary>Something in the world that tools act on directly, such as a tree.</summary>
    public interface IInteractableObject
    {
        /// <summary>Takes <paramref name="damage"/> from a hit; true when the hit destroyed it.</summary>
        bool TryApplyDamage(InteractionContext context, float damage);
    }
}
