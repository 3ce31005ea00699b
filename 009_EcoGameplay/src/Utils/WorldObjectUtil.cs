namespace Eco.Gameplay.Utils
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Gameplay.Objects;

    public static class WorldObjectUtil
    {
        /// <summary>The components of the type of every world object that has one.</summary>
        public static IEnumerable<T> AllObjsWithComponent<T>() where T : WorldObjectComponent => WorldObjectManager.All.Select(obj => obj.GetComponent<T>()).Where(c => c != null);
    }
}
