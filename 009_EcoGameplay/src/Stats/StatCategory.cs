namespace Eco.Stats
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A folder of stats and sub-folders; a stat's path is its folders' names and its own, joined by "/".</summary>
    public class StatCategory
    {
        readonly Dictionary<string, StatCategory> children = new Dictionary<string, StatCategory>();
        readonly Dictionary<string, Stat> stats = new Dictionary<string, Stat>();

        /// <summary>The stat at the path (folders made as needed), made when new.</summary>
        public Stat GetOrAddStat(string path)
        {
            var parts = path.Split('/');
            var category = this;
            foreach (var folder in parts.Take(parts.Length - 1)) lock (category.children) category = category.children.TryGetValue(folder, out var child) ? child : category.children[folder] = new StatCategory();
            lock (category.stats) return category.stats.TryGetValue(parts.Last(), out var stat) ? stat : category.stats[parts.Last()] = new Stat { Name = parts.Last(), DisplayName = parts.Last() };
        }

        /// <summary>Every stat below this folder, by its path (starting with <paramref name="prefix"/>).</summary>
        public IEnumerable<KeyValuePair<string, Stat>> GetStatPaths(string prefix)
        {
            KeyValuePair<string, Stat>[] own;
            KeyValuePair<string, StatCategory>[] folders;
            lock (this.stats) own = this.stats.ToArray();
            lock (this.children) folders = this.children.ToArray();
            foreach (var stat in own) yield return new KeyValuePair<string, Stat>(prefix + stat.Key, stat.Value);
            foreach (var folder in folders)
                foreach (var stat in folder.Value.GetStatPaths(prefix + folder.Key + "/")) yield return stat;
        }
    }
}
