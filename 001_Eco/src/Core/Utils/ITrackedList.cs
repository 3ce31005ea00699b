/*
 * A non-generic enumerable whose add and remove notifications are reached through settable
 * tracking callbacks.
 */
using System.Collections;

namespace Eco.Core.Utils;

public interface ITrackedList : IEnumerable
{
    TrackingCallbacks Callbacks { get; set; }
}
