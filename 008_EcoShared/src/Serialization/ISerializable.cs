namespace Eco.Shared.Serialization
{
    /// <summary>Marks a class whose <see cref="SerializedAttribute"/> members are saved with the world.</summary>
    public interface ISerializable
    {
    }
}
