namespace Eco.Core.Serialization
{
    /// <summary>A handle to an entry of the save.</summary>
    public interface IPersistent
    {
    }
}
