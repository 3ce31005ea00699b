namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A plugin showing text tabs in the server window (see <see cref="DisplayTabExtensions"/>).</summary>
    public interface IHasDisplayTabs
    {
    }
}
