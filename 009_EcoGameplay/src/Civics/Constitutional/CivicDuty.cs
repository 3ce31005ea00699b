/*
 * View-synced record of a civic duty that pushes its name, description and CivicActionFlags to the
 * view, and exposes its private id through the explicit ControllerID ref.
 */
using Eco.Core.Controller;
using Eco.Shared.Items;
using Eco.Shared.View;


namespace Eco.Gameplay.Civics.Constitutional
{
    public class CivicDuty : IController, IViewController
    {
        private int controllerID;

        [SyncToView]
        public string MarkedUpName { get; set; }

        [SyncToView]
        public string Description { get; set; }

        [SyncToView]
        public CivicActionFlags CivicActionFlags { get; set; }

        ref int IController.ControllerID => ref this.controllerID;

        /// <summary>
        /// Only the flags are compared, so a duty whose name or description changed still counts as
        /// the same.
        /// </summary>
        internal bool IsDifferent(CivicDuty other)
        {
            return !(this.CivicActionFlags == other.CivicActionFlags);
        }
    }
}
