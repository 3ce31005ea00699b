namespace Eco.Core.Serialization.DataStore
{
    using System;
    using Eco.Core.Plugins;

    /// <summary>Reading access to the save's records while it is being loaded.</summary>
    public class ExclusiveAccess
    {
        /// <summary>The name under which a migration hands back the one record of a type, whatever key its owner keeps it under.</summary>
        public const string DefaultRecord = "Data";

        /// <summary>Reads the record under <paramref name="key"/> as <typeparamref name="T"/> and hands it to <paramref name="onLoad"/>; a missing record is skipped unless <paramref name="required"/>.</summary>
        public void Load<T>(string key, Action<T> onLoad, bool required) where T : class
        {
            var record = StorageManager.Read(key, typeof(T));
            if (record != null) onLoad((T)record);
            else if (required) throw new InvalidOperationException($"The save has no record '{key}'.");
        }
    }
}
