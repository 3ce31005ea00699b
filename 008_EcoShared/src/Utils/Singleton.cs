namespace Eco.Shared.Utils
{
    using System;

    /// <summary>
    /// Holds the one instance of <typeparamref name="T"/>. A class that derives from it becomes
    /// that instance when it is created; <see cref="Obj"/> is null until then.
    /// </summary>
    public class Singleton<T> where T : class
    {
        public static T Obj { get; set; }

        protected Singleton() { Obj = this as T; }

        /// <summary>Runs <paramref name="change"/> on this instance while no other change of it runs.</summary>
        public void Modify(Action<T> change)
        {
            lock (this) change(this as T);
        }
    }
}
