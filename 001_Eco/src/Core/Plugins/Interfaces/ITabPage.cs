namespace Eco.Core.Plugins.Interfaces
{
    /// <summary>A custom control told when its tab is entered and left.</summary>
    public interface ITabPage
    {
        void OnEnter();

        void OnLeave();
    }
}
