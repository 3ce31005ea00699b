namespace Eco.Gameplay.Interactions
{
    /// <summary>Something in the world players act on with the item in hand.</summary>
    public interface IInteractableObject
    {
        bool OnActLeft(InteractionContext context);
        bool OnActRight(InteractionContext context);
    }
}
