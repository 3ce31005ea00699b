namespace Eco.Shared.Utils
{
    using System;

    /// <summary>Holds the one instance of <typeparamref name="T"/>, made on first use.</summary>
    public class AutoSingleton<T> where T : class, new()
    {
        static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T Obj => instance.Value;
    }
}
