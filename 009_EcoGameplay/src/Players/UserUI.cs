namespace Eco.Gameplay.Players
{
    using System.Collections.Generic;
    using Eco.Core.Utils;

    /// <summary>The windows a user has open in their client, by name, as the client reports them.</summary>
    public class UserUI
    {
        readonly HashSet<string> open = new HashSet<string>();

        public ThreadSafeAction<string> OnOpen { get; } = new ThreadSafeAction<string>();
        public ThreadSafeAction<string> OnClose { get; } = new ThreadSafeAction<string>();

        public bool IsOpen(string name) { lock (this.open) return this.open.Contains(name); }

        /// <summary>The client opened the window.</summary>
        public void Opened(string name)
        {
            lock (this.open) if (!this.open.Add(name)) return;
            this.OnOpen.Invoke(name);
        }

        /// <summary>The client closed the window.</summary>
        public void Closed(string name)
        {
            lock (this.open) if (!this.open.Remove(name)) return;
            this.OnClose.Invoke(name);
        }
    }
}
