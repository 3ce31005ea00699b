/*
 * Base for documents indexed to Elasticsearch: each carries server version, machine name and its
 * creation time, under the field names the attributes give.
 */
using Nest;
using Eco.Shared;

namespace Eco.Core.ElasticSearch
{
    public class ElasticDocument
    {
        [Keyword(Name = "service.version")]
        public string ServerVersion => EcoVersion.Version!;

        [Keyword(Name = "host.hostname")]
        public string Hostname       => Environment.MachineName;

        [Date(Name = "@timestamp")]
        public DateTime Timestamp {get;} = DateTime.Now;
    }
}
