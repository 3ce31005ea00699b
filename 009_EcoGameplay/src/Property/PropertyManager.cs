namespace Eco.Gameplay.Property
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Plugins;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Gameplay.Players;
    using Eco.Shared.Localization;
    using Eco.Shared.Math;
    using Eco.Shared.Utils;

    /// <summary>Who owns which plot, saved with the world under Storage/Property.json (plot "x,z" to the owner's user id).</summary>
    public class PropertyManager : Singleton<PropertyManager>, IServerPlugin, ISaveablePlugin
    {
        public const string StorageKey = "Property";

        readonly Dictionary<string, int> owners;

        public PropertyManager()
        {
            this.owners = StorageManager.LoadOrCreate<Dictionary<string, int>>(StorageKey);
        }

        public string GetStatus()   => Localizer.Do($"{this.owners.Count} plots claimed.");
        public string GetCategory() => Localizer.DoStr("Gameplay");
        public void SaveAll() { lock (this.owners) StorageManager.Obj.MarkDirty(this.owners); }

        /// <summary>The owner of the plot; null when it is unclaimed.</summary>
        public static User GetOwner(PlotPos plot)
        {
            lock (Obj.owners) return Obj.owners.TryGetValue(plot.ToString(), out var id) ? UserManager.Users.FirstOrDefault(u => u.Id == id) : null;
        }

        /// <summary>The plot that holds the position's column.</summary>
        public static PlotPos PlotAt(Vector3i position) => PlotPos.FromColumn(position.XZ);

        /// <summary>The plots <paramref name="user"/> owns.</summary>
        public static IEnumerable<PlotPos> PlotsOf(User user)
        {
            lock (Obj.owners) return Obj.owners.Where(p => p.Value == user.Id).Select(p => Parse(p.Key)).ToArray();
        }

        /// <summary>Makes <paramref name="user"/> the plot's owner; false when someone else owns it.</summary>
        public static bool TryClaim(User user, PlotPos plot)
        {
            lock (Obj.owners)
            {
                if (Obj.owners.TryGetValue(plot.ToString(), out var id) && id != user.Id) return false;
                Obj.owners[plot.ToString()] = user.Id;
                StorageManager.Obj.MarkDirty(Obj.owners);
                return true;
            }
        }

        /// <summary>Gives up every plot of <paramref name="user"/>; returns how many.</summary>
        public static int UnclaimAll(User user)
        {
            lock (Obj.owners)
            {
                var keys = Obj.owners.Where(p => p.Value == user.Id).Select(p => p.Key).ToList();
                keys.ForEach(key => Obj.owners.Remove(key));
                if (keys.Count > 0) StorageManager.Obj.MarkDirty(Obj.owners);
                return keys.Count;
            }
        }

        static PlotPos Parse(string key)
        {
            var parts = key.Split(',');
            return new PlotPos(int.Parse(parts[0]), int.Parse(parts[1]));
        }
    }
}
