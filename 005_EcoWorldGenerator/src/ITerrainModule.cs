namespace Eco.WorldGenerator
{
    /// <summary>A step of world generation that shapes the terrain.</summary>
    public interface ITerrainModule
    {
    }
}
