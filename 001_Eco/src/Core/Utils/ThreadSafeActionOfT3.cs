namespace Eco.Core.Utils
{
    using System;

    /// <summary>A list of callbacks taking three arguments, that may be added, removed and invoked from any thread.</summary>
    public class ThreadSafeAction<T1, T2, T3>
    {
        Action<T1, T2, T3> actions;
        readonly object sync = new object();

        public void Add(Action<T1, T2, T3> action) { lock (this.sync) this.actions += action; }

        public void Remove(Action<T1, T2, T3> action) { lock (this.sync) this.actions -= action; }

        /// <summary>Calls every callback added so far.</summary>
        public void Invoke(T1 arg1, T2 arg2, T3 arg3)
        {
            Action<T1, T2, T3> current;
            lock (this.sync) current = this.actions;
            current?.Invoke(arg1, arg2, arg3);
        }
    }
}
