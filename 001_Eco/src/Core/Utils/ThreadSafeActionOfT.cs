namespace Eco.Core.Utils
{
    using System;

    /// <summary>A list of callbacks taking a <typeparamref name="T"/>, that may be added, removed and invoked from any thread.</summary>
    public class ThreadSafeAction<T>
    {
        Action<T> actions;
        readonly object sync = new object();

        public void Add(Action<T> action) { lock (this.sync) this.actions += action; }

        public void Remove(Action<T> action) { lock (this.sync) this.actions -= action; }

        /// <summary>Calls every callback added so far.</summary>
        public void Invoke(T arg)
        {
            Action<T> current;
            lock (this.sync) current = this.actions;
            current?.Invoke(arg);
        }
    }
}
