namespace Eco.Core.Utils
{
    using System;

    /// <summary>A list of callbacks taking two arguments, that may be added, removed and invoked from any thread.</summary>
    public class ThreadSafeAction<T1, T2> : IEvent
    {
        Action<T1, T2> actions;
        readonly object sync = new object();

        public void Add(Action<T1, T2> action) { lock (this.sync) this.actions += action; }

        public void Remove(Action<T1, T2> action) { lock (this.sync) this.actions -= action; }

        void IEvent.Remove(object handler) { if (handler is Action<T1, T2> action) this.Remove(action); }

        /// <summary>Calls every callback added so far.</summary>
        public void Invoke(T1 arg1, T2 arg2)
        {
            Action<T1, T2> current;
            lock (this.sync) current = this.actions;
            current?.Invoke(arg1, arg2);
        }
    }
}
