namespace Eco.Server
{
    using Eco.Shared.Utils;

    /// <summary>How the server was asked to run, from its command line.</summary>
    public class StartupInfo
    {
        /// <summary>The test run's name with -testmode, else null.</summary>
        public string TestMode { get; set; }

        /// <summary>-generateDefault: generate the default world, then stop.</summary>
        public bool GenerateDefault { get; set; }

        /// <summary>-runLocalization: extract the texts to localize, then stop.</summary>
        public bool RunLocalization { get; set; }

        public static StartupInfo FromCommandLine() => new StartupInfo
        {
            TestMode        = CommandLine.GetValueArg("testmode"),
            GenerateDefault = CommandLine.GetValuelessArg("generateDefault"),
            RunLocalization = CommandLine.GetValuelessArg("runLocalization"),
        };
    }
}
