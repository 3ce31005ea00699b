namespace Eco.Shared
{
    /// <summary>The version of this build, as reports and metrics name it.</summary>
    public static class EcoVersion
    {
        /// <summary>The shared assembly's version, e.g. "1.0.0.0".</summary>
        public static string Version { get; } = typeof(EcoVersion).Assembly.GetName().Version?.ToString();
    }
}
