namespace Eco.Support
{
    using System.Diagnostics;

    /// <summary>Trace switches of the framework's logs (set in the application's config file).</summary>
    public static class EcoLogSwitches
    {
        /// <summary>Logs each OCL expression evaluated.</summary>
        public static readonly BooleanSwitch LogOcl = new BooleanSwitch("LogOcl", "OCL");
    }
}
