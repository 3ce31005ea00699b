namespace Eco.Gameplay.GameActions
{
    /// <summary>Something a player does in the world that laws can trigger on.</summary>
    public abstract class GameAction
    {
    }
}
