namespace Eco.Gameplay.Players
{
    using Core.Controller;
    using Core.Utils;
    using Core.PropertyHandling;
    using Core.Properties;
    using Core.Systems;
    using Eco.Gameplay.Auth;
    using Eco.Gameplay.Property;
    using Eco.Gameplay.Rooms;
    using Eco.Gameplay.Settlements;
    using Eco.Shared.IoC;
    using Eco.Shared.Items;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Eco.Shared.Utils;
    using Eco.Shared.View;
    using Eco.Shared.Voxel;
    using static Eco.Gameplay.Civics.Misc.CivicsUtils;
    using Systems.TextLinks;

    /// <summary>Provides ways to display information on the user's screen.</summary>
    public partial class UserDisplay : IController
    {
        /// <summary>Gets or sets the status messages of specific components to be displayed.</summary>
        [SyncToView]
        private ControllerDictionary<string, string> Status { get; set; }
    
        /// <summary>Gets or sets the description of the CurrentItem.</summary>
        ///
        /// <value>The displayed item instructions.</value>
        [SyncToView]
        private string DisplayedItemInstructions { get; set; }

        /// <summary>Gets the deed that owns the property that the user is currently standing inside.</summary>
        /// <value>The current deed.</value>
        [Notify] private Deed CurrentDeed => PropertyManager.GetDeed(PlotPos); // need to use ChangeWatcher to get PlotPos updates.
    
        /// <summary>Initializes a new instance of the <see cref="UserDisplay"/> class.</summary>
        /// <param name="user">The user.</param>
        public UserDisplay(User user)
        {
            // The dictionary is given this controller and its property name so that changes to its
            // entries sync to the view.
            this.Status = new ControllerDictionary<string, string>(this, nameof(this.Status));
            this.owner = user;
    
            // Watchers exist only between login and logout, so each new login subscribes afresh.
            this.owner.OnLogin.Add(_ => this.InitSubscriptions());
            this.owner.OnLogOut.Add(_ => this.UnsubscribeAll(false));
        }
    
        /// <summary>Sets the status of an item to certain text.</summary>
        /// <param name="key">The item (key) whose status should be changed.</param>
        /// <param name="status">The new status.</param>
        public void SetStatus(string key, LocString status)
        {
            // Writing only on a change keeps an unchanged text from being written to the synced
            // dictionary again.
            if (this.Status.GetOrDefault(key) != status)
                this.Status.SetItem(key, status);
        }

        /// <summary>Initializes the subscriptions for updates of some members in <see cref="UserDisplay"/>.</summary>
        private void InitSubscriptions()
        {
            // PlotPos.Invalid is passed as the starting previous plot. Any plot change refreshes
            // the property, district and settlement lines together.
            this.WatchEventAndCall(this.owner.Player.OnChangedPlotPosition, prevPlot => 
            {
                this.UpdatePropertyStatus();
                this.UpdateDistrictStatus();
                this.UpdateSettlementStatus();
                // CurrentDeed is computed from PlotPos, so nothing raises its change notification
                // by itself; it is raised here only when the deed differs, which also triggers the
                // watcher on CurrentDeed.
                if (PropertyManager.GetDeed(prevPlot) != this.CurrentDeed)
                    this.FirePropertyChanged(nameof(this.CurrentDeed));
            }, PlotPos.Invalid);
    
            // We want to refresh the property status display any time the deed changes, or any of its properties change.
            this.WatchAllPropsOnProp(this, nameof(this.CurrentDeed), (_, _) => this.UpdatePropertyStatus());
    
            // The room status in the display is based on the player's room at that time; we update it as the user's current room changes.
            this.WatchPropOnPropAndCall(this.owner, nameof(User.CurrentRoom), nameof(Room.StatusBarDisplay), this.UpdateCurrentRoomChanged);
        }

        /// <summary>
        /// This is recomputed from the player's position on every read and is never cached.
        /// </summary>
        private PlotPos PlotPos => this.owner.Player.PlotPos();
    
        /// <summary>Updates the information about district the userDisplay is currently in.</summary>
        private void UpdateDistrictStatus() => SetStatus("District", GetDistrictDescription(this.owner.Player.WorldPosXZi()));
    
        /// <summary>Updates the information about the settlement the userDisplay is currently in.</summary>
        private void UpdateSettlementStatus() => SetStatus("Settlement", SettlementManager.Obj.GetStatusForSettlement(this.owner.Player.WorldPosXZi()));
    
        /// <summary>Updates the room information based on the player's current room and the current room changed to update.</summary>
        private void UpdateCurrentRoomChanged() => SetStatus("Room", (this.owner.CurrentRoom?.StatusBarDisplay) ?? LocString.Empty);
    
        /// <summary>
        /// A function to update the status of the property the player is currently standing in.
        /// </summary>
        public void UpdatePropertyStatus()
        {
            // Access is checked for the plot under the owner's XZ position with CanAccess, the
            // same column used for the deed below.
            LazyResult authorized = ServiceHolder<IAuthManager>.Obj.IsAuthorized(this.owner.Position.XZi().ToPlotPos(), this.owner, AccessType.CanAccess);
            string authorizedText = authorized ? Text.Positive(Localizer.DoStr("Authorized")) : Text.Negative(Localizer.DoStr("Unauthorized"));
    
            // The deed is looked up again from the world position rather than read from
            // CurrentDeed. With no deed the status becomes empty, which clears the previous plot's
            // text, and the authorization line is not shown.
            Deed deed = PropertyManager.GetDeedWorldPos(this.owner.Position.XZi());
            this.SetStatus("Property", deed != null ? Localizer.NotLocalized($"{deed.UILink()}{PropDesc(deed)}\n({authorizedText})") : LocString.Empty);
        }
    
        /// <summary>Generates a localized description of a property.</summary>
        /// <param name="property">The property.</param>
        /// <returns>The description.</returns>
        private LocString PropDesc(Deed property) => property?.DeedPropertyType != DeedPropertyType.Normal ? Localizer.NotLocalized($"\n{Text.InfoLight(property.DeedPropertyType.GetLocDisplayName())}") : LocString.Empty;
    }
}
