namespace Eco.WebServer.Utils
{
    /// <summary>A point of a stat's graph: the time in days and the value then.</summary>
    public struct TimeValue
    {
        public float Time { get; set; }
        public float Value { get; set; }
    }
}
