namespace Eco.Core.Utils
{
    using System;

    /// <summary>A list of callbacks that may be added, removed and invoked from any thread.</summary>
    public class ThreadSafeAction
    {
        Action actions;
        readonly object sync = new object();

        public void Add(Action action) { lock (this.sync) this.actions += action; }

        public void Remove(Action action) { lock (this.sync) this.actions -= action; }

        /// <summary>Calls every callback added so far.</summary>
        public void Invoke()
        {
            Action current;
            lock (this.sync) current = this.actions;
            current?.Invoke();
        }
    }
}
