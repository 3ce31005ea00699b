/*
 * Runs the error reporter on an unhandled exception inside a temporary folder whose config points
 * the upload URL at a StandIn bug-report service. It then checks that the dump written under Dump
 * and the single uploaded report both name the inner exception.
 */
using Eco.Core.ErrorReporting;
using Xunit;

namespace Eco.Core.Tests
{
    public class ErrorReporterTests
    {
        [Fact]
        public void AnUnhandledExceptionIsDumpedAndItsInnermostExceptionUploaded()
        {
            var folder = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid().ToString("N"));
            var reports = Path.Combine(folder, "reports");
            using var service = new StandIn("bugreports", $"\"{reports}\"");
            Directory.CreateDirectory(Path.Combine(folder, "Configs"));
            // Doubled braces escape the interpolated string, giving { "UploadUrl": "<service
            // url>/api/upload/crash" }.
            File.WriteAllText(Path.Combine(folder, "Configs", "ErrorReporter.eco"), $"{{ \"UploadUrl\": \"{service.Url}/api/upload/crash\" }}");
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                new ErrorReporterPlugin();
                // "boom" appears only in the inner exception, and the assertions below expect it
                // there.
                var crash = new Exception("outer", new InvalidOperationException("boom"));
                ErrorReporterPlugin.ReportUnhandled(null, new UnhandledExceptionEventArgs(crash, true));
            }
            finally { Environment.CurrentDirectory = previous; }

            Assert.Contains("boom", File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "Dump"), "Unhandled Exception *.ecodmp").Single()));
            var report = File.ReadAllText(Directory.GetFiles(reports).Single());
            Assert.Contains("\"Type\": \"InvalidOperationException\"", report);
            Assert.Contains("\"Message\": \"boom\"", report);
        }
    }
}
