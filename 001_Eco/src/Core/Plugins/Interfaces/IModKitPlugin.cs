namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>Marks a plugin that comes with a mod rather than with the server.</summary>
    public interface IModKitPlugin
    {
    }
}
