namespace Eco.Shared.Utils
{
    /// <summary>
    /// Holds the one instance of <typeparamref name="T"/>. A class that derives from it becomes
    /// that instance when it is created; <see cref="Obj"/> is null until then.
    /// </summary>
    public class Singleton<T> where T : class
    {
        public static T Obj { get; set; }

        protected Singleton() { Obj = this as T; }
    }
}
