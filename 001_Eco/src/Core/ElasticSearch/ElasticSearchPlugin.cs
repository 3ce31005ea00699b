/*
 * Pushes the server's monitored performance metrics to Elasticsearch once a minute. Initialize
 * builds the client and creates the metrics index only when the configuration is enabled. Run
 * starts a periodic background worker only if that client exists, and ShutdownAsync stops it. Each
 * tick snapshots the metrics into a new document, indexes it, and reports the outcome through the
 * status string returned by GetStatus.
 */
using Eco.Core.DebugStatistic;
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils;
using Eco.Core.Utils.Logging;
using Eco.Core.Utils.Threading;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
using Elasticsearch.Net;
using Nest;

namespace Eco.Core.ElasticSearch
{
    public class ElasticSearchPlugin : Singleton<ElasticSearchPlugin>, IInitializablePlugin, IServerPlugin, IThreadedPlugin, IShutdownablePlugin
    {
        public ElasticClient? ElasticClient { get; private set; }

        const int FlushPeriodInMinutes = 1;
        IWorker? publishWorker;

        public bool IsConfigured => ElasticClient != null;

        string? status;
        public string GetStatus() => status ?? string.Empty;

        string? elasticIndexName;
        public void Initialize(TimedTask timer)
        {
            status = Localizer.DoStr("Initializing...");
            if (ElasticConfiguration.IsElasticEnabled())
            {
                this.elasticIndexName = ElasticConfiguration.GetIndexName("metrics");

                // The login must be in user:password form; splitting into at most two parts keeps
                // any colons inside the password.
                var credentials = ElasticConfiguration.ElasticLogin.Split(new[] { ':' }, 2);
                var username    = credentials[0];
                var password    = credentials[1];

                var connectionPool = new SingleNodeConnectionPool(new Uri(ElasticConfiguration.ElasticUrl));
                var settings       = new ConnectionSettings(connectionPool)
                    .BasicAuthentication(username, password)
                    .DefaultMappingFor<ElasticMetricDocument>(m => m.IndexName(elasticIndexName))
                    .DefaultIndex(elasticIndexName);

                ElasticClient = new ElasticClient(settings);
                // Creates the index with field mappings inferred from ElasticMetricDocument and
                // its attributes before any document is written.
                ElasticClient.Indices.Create(elasticIndexName, c => c.Map<ElasticMetricDocument>(m => m.AutoMap()));
                status = Localizer.DoStr("Running...");
            }
            else
                status = Localizer.DoStr("Not Running...");
        }

        public Task ShutdownAsync() => publishWorker?.ShutdownAsync() ?? Task.CompletedTask;

        public void Run()
        {
            // Without a client from Initialize there is nowhere to publish, so no worker starts
            // and ShutdownAsync later completes at once.
            if (!IsConfigured) return;
            
            publishWorker = PeriodicWorkerFactory.CreateWithInterval(TimeSpan.FromMinutes(FlushPeriodInMinutes), PublishLatestMetricsAsync);
            publishWorker.Start(ThreadPriorityTaskFactory.BelowNormal);
        }

        async Task PublishLatestMetricsAsync(CancellationToken token = default)
        {
            // Keys are lower-cased; two names differing only by case become duplicates, which
            // ToDictionary rejects with an exception.
            var metrics = PerformancePlugin.Obj.GetMonitoredMetrics().ToDictionary(m => m.Key.ToLower(), m => m.Value);

            var metricDocument = new ElasticMetricDocument
            {
                Metrics = metrics
            };

            try
            {
                // ElasticClient is non-null here because Run starts this worker only after
                // Initialize has set it.
                var response = await ElasticClient!.IndexAsync(metricDocument, i => i.Index(elasticIndexName), token);
                // An invalid response leaves the previous status text in place and logs the debug
                // details instead.
                if (response.IsValid)
                    status = Localizer.Do($"Running... metrics sent at {DateTime.Now:HH:mm:ss}");
                else
                    Log.WriteErrorLine(Localizer.DoStr("Failed to index ElasticSearch metrics document: " + response.DebugInformation));
            }
            catch (Exception e)
            {
                // Exceptions are logged, not rethrown, so this tick's task completes normally.
                Log.WriteException(e);
            }
        }

        public override string ToString() => Localizer.DoStr("ElasticSearch");
        public string GetCategory() => Localizer.DoStr("System");
    }
}
