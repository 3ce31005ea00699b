namespace Eco.Core.Plugins
{
    /// <summary>How the server process ends.</summary>
    public enum ApplicationExitCodes
    {
        Success = 0,
        Crash = 1,
    }
}
