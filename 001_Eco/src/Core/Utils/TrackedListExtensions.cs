/*
 * Applies an action to a tracked list's existing non-null entries and then to each entry added
 * later, optionally undoing it on removal.
 */
using Eco.Core.Properties;
using Eco.Shared.Networking;
using Eco.Shared.View;

namespace Eco.Core.Utils;

public static class TrackedListExtensions
{
    public static void OnCurrentAndFutureEntries<T>(this ITrackedList list, Action<INetObject, T> func, ISubscriptions<ThreadSafeSubscriptions> watcher, Action<INetObject, T>? funcUndo = null)
    {
        // Existing entries are passed a null net object; entries added later receive whatever
        // object the callback supplies.
        foreach (var c in list)
        {
            if (c != null)
                func(null, (T)c);
        }
        // When a watcher is given, the subscription goes through it; otherwise the handler is
        // added directly to the list's callbacks.
        if (watcher != null)
            watcher.WatchEvent<INetObject, object>(list.Callbacks.OnAdd,     (x, y) => func(x, (T)y));
        else
            list.Callbacks.OnAdd.Add((u, x) => func(u, (T)x));

        if (funcUndo != null)
        {
            if (watcher != null)
                watcher.WatchEvent<INetObject, object>(list.Callbacks.OnRemove,  (x, y) => funcUndo(x, (T)y));
            else
                list.Callbacks.OnRemove.Add((u, x) => funcUndo(u, (T)x));
        }
    }
}
