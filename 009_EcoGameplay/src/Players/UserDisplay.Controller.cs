/*
 * Part of UserDisplay: it holds the owning user, exposes its controller id by reference, and reads
 * status lines by key.
 */
namespace Eco.Gameplay.Players
{
    using Eco.Core.Controller;
    using Eco.Gameplay.Auth;
    using Eco.Shared.IoC;

    public partial class UserDisplay
    {
        readonly User owner;

        /// <summary>
        /// Sets an AuthManager only when no IAuthManager is held yet, before UserDisplay is first
        /// used.
        /// </summary>
        static UserDisplay() { ServiceHolder<IAuthManager>.Obj ??= new AuthManager(); }
        int controllerID;

        ref int IController.ControllerID => ref this.controllerID;

        /// <summary>The status lines by key ("Property", "District", "Settlement", "Room").</summary>
        public string GetStatus(string key) => this.Status.GetOrDefault(key);
    }
}
