namespace Eco.Core.ErrorReporting
{
    /// <summary>Settings of the <see cref="ErrorReporterPlugin"/>, in Configs/ErrorReporter.eco.</summary>
    public class ErrorReporterConfig
    {
        /// <summary>Where crash reports are posted as JSON.</summary>
        public string UploadUrl { get; set; } = "https://bugreports.example/api/upload/crash";
    }
}
