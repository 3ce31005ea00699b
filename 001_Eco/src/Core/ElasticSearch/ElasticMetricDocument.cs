/*
 * Adds a map of metric name to value onto the base document fields.
 */
namespace Eco.Core.ElasticSearch
{
    public class ElasticMetricDocument : ElasticDocument
    {
        public Dictionary<string, double> Metrics = new ();
    }
}
