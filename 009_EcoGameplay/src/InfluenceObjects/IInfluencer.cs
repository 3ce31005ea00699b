namespace Eco.Gameplay.InfluenceObjects
{
    /// <summary>Something that claims the land around it on an influence map.</summary>
    public interface IInfluencer
    {
        Influence MakeInfluence();
    }
}
