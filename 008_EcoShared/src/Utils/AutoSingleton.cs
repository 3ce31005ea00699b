namespace Eco.Shared.Utils
{
    using System.Threading;

    /// <summary>Holds one instance of <typeparamref name="T"/>, made on first use of <see cref="Obj"/>.</summary>
    public class AutoSingleton<T> where T : class, new()
    {
        static T obj;

        public static T Obj => LazyInitializer.EnsureInitialized(ref obj);
    }
}
