namespace Eco.Example
{
    /// <summary>How soon an order is wanted.</summary>
    public enum Priority
    {
        /// <summary>When convenient.</summary>
        Low,

        /// <summary>In the usual time.</summary>
        Normal,

        /// <summary>As soon as possible.</summary>
        Urgent,
    }
}
