namespace Eco.Core.Systems
{
    /// <summary>An object known by a number that is unique among the objects of its registrar.</summary>
    public interface IHasID
    {
        int Id { get; }
    }
}
