/*
 * Chat commands and helpers for a user's land. A user's deeds are found by scanning the deed
 * registrar for that owner, and claims go through PropertyManager, which moves a plot between
 * deeds. Unclaiming empties each deed's plot list but leaves the deeds registered.
 */
namespace Eco.Gameplay.Property
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Properties;
    using Eco.Core.Systems;
    using Eco.Gameplay.Players;
    using Eco.Gameplay.Systems.Messaging.Chat.Commands;
    using Eco.Shared.Math;

    /// <summary>Commands about the land a user owns.</summary>
    [ChatCommandHandler]
    public static class PropertyCommands
    {
        /// <summary>The deeds <paramref name="user"/> owns.</summary>
        public static IEnumerable<Deed> DeedsOf(User user) => Registrars.Get<Deed>().Where(deed => deed.Owner == user).ToList();

        /// <summary>Gives the plot to <paramref name="user"/>'s first deed (made when they have none); false when another user's deed holds it.</summary>
        public static bool TryClaim(User user, PlotPos plot)
        {
            var holder = PropertyManager.GetDeed(plot);
            if (holder != null && holder.Owner != user) return false;
            // A plot already held by one of this user's deeds counts as success with no change. A
            // free plot goes to the user's first deed, or to a new one when they have none.
            if (holder == null) PropertyManager.Claim(DeedsOf(user).FirstOrDefault() ?? PropertyManager.CreateDeed(user), plot);
            return true;
        }

        [ChatCommand("Lists the plots you own.")]
        public static void Plots(User user)
        {
            var plots = DeedsOf(user).SelectMany(deed => deed.Plots).ToList();
            user.MsgLocStr(plots.Count == 0 ? "You own no plots." : $"You own {plots.Count} plots: {string.Join(", ", plots)}");
        }

        [ChatCommand("Gives up every plot you own.")]
        public static void Unclaim(User user)
        {
            var count = 0;
            foreach (var deed in DeedsOf(user))
            {
                // The plots are counted before Clear empties the list. The change event lets
                // watchers of the deed see the loss.
                count += deed.Plots.Count;
                deed.Plots.Clear();
                deed.FirePropertyChanged(nameof(Deed.Plots));
            }
            user.MsgLoc($"Unclaimed {count} plots.");
        }
    }
}
