using System;
using Eco.Shared.View;

namespace Eco.Shared.Networking
{
    /// <summary>
    /// Marks a member or type as part of the game's networked and localized surface.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class EcoAttribute : Attribute
    {
        /// <summary>
        /// How the marked property is synced.
        /// </summary>
        public SyncFlags Flags { get; set; }
    }
}
