/*
 * Reads the Elasticsearch connection settings from environment variables on every access and
 * builds index names from a configurable prefix; export counts as enabled only when both URL and
 * login are non-empty.
 */
namespace Eco.Core.ElasticSearch
{
    public static class ElasticConfiguration
    {
        public const string DefaultElasticPrefix = "eco";

        public static string ElasticUrl => Environment.GetEnvironmentVariable("EVVIRIO_ELASTIC_URL") ?? string.Empty;
        public static string ElasticLogin => Environment.GetEnvironmentVariable("EVVIRIO_ELASTIC_LOGIN") ?? string.Empty;

        public static string ElasticEnvironmentIndexPrefix => Environment.GetEnvironmentVariable("EVVIRIO_ELASTIC_INDEX_PREFIX") ?? DefaultElasticPrefix;

        public static bool IsElasticEnabled() => !string.IsNullOrEmpty(ElasticUrl) && !string.IsNullOrEmpty(ElasticLogin);

        /// <summary>
        /// With no prefix variable set, category "metrics" gives "eco-metrics".
        /// </summary>
        public static string GetIndexName(string category) => $"{ElasticEnvironmentIndexPrefix}-{category}";
    }
}
