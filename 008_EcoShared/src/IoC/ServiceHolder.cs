namespace Eco.Shared.IoC
{
    /// <summary>Holds the one service that answers for <typeparamref name="T"/>; null until one is set.</summary>
    public static class ServiceHolder<T> where T : class
    {
        public static T Obj { get; set; }
    }
}
