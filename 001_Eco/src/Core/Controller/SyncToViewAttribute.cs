using System;
using Eco.Shared.View;

namespace Eco.Core.Controller
{
    /// <summary>
    /// Marks a controller property whose value is synced to the client's view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class SyncToViewAttribute : Attribute
    {
        /// <summary>
        /// Syncs the property with no flags.
        /// </summary>
        public SyncToViewAttribute()
        {
        }

        /// <summary>
        /// Syncs the property with the given flags.
        /// </summary>
        public SyncToViewAttribute(SyncFlags flags)
        {
            this.Flags = flags;
        }

        /// <summary>
        /// How the property is synced.
        /// </summary>
        public SyncFlags Flags { get; }
    }
}
