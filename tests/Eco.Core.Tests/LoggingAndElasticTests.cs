/*
 * Starts the server through ServerRun with the ElasticSearch environment variables set. Against a
 * StandIn Elasticsearch service, a metrics document must arrive; with a malformed login, the start
 * must fail and be logged. Dispose clears the variables after each test because they are shared by
 * the whole process.
 */
using System.Net;
using Eco.Server.Tests;
using Xunit;

namespace Eco.Core.Tests
{
    public class LoggingAndElasticTests : IDisposable
    {
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EVVIRIO_ELASTIC_URL", null);
            Environment.SetEnvironmentVariable("EVVIRIO_ELASTIC_LOGIN", null);
        }

        [Fact]
        public void MetricsIndexIsCreatedAndADocumentSentAtStart()
        {
            using var elastic = new StandIn("elasticsearch");
            Environment.SetEnvironmentVariable("EVVIRIO_ELASTIC_URL", elastic.Url);
            Environment.SetEnvironmentVariable("EVVIRIO_ELASTIC_LOGIN", "eco:secret");
            using var server = new ServerRun("");
            server.WaitFor("Backup saved");
            string found = null;
            // Polls the search endpoint up to 50 times, 200 ms apart (about 10 s), ignoring
            // WebException while the index does not exist yet.
            for (var i = 0; i < 50 && (found == null || !found.Contains("metrics")); i++, Thread.Sleep(200))
            {
                try { found = new WebClient().DownloadString(elastic.Url + "/eco-metrics/_search"); }
                catch (WebException) { }
            }
            server.Process.StandardInput.WriteLine("exit");
            Assert.Equal(0, server.WaitForExit());
            Assert.Contains("\"memory.workingsetmb\"", found);
            Assert.Contains("\"service.version\"", found);
        }

        [Fact]
        public void ABadLoginFailsTheStartAndGoesToTheLogFileAndTheErrorLog()
        {
            Environment.SetEnvironmentVariable("EVVIRIO_ELASTIC_URL", "http://127.0.0.1:1");
            // The login has no colon, unlike the user:password form "eco:secret" in the first
            // test.
            Environment.SetEnvironmentVariable("EVVIRIO_ELASTIC_LOGIN", "no-colon");
            using var server = new ServerRun("-errorlog errors.txt");
            server.WaitForExit();
            var errors = File.ReadAllText(Path.Combine(server.Folder, "errors.txt"));
            Assert.Contains("Failed to start the server. ElasticSearch", errors);
            // The error log must hold only the failure, while the log file must also record the
            // initializing line.
            Assert.DoesNotContain("Initializing", errors);
            var log = File.ReadAllText(Directory.GetFiles(Path.Combine(server.Folder, "Logs"), "log_*.log").Single());
            Assert.Contains("Initializing ElasticSearchPlugin", log);
            Assert.Contains("Failed to start the server. ElasticSearch", log);
        }
    }
}
