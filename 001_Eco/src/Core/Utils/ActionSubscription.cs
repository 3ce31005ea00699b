/*
 * Disposing removes the stored handler from the event; a null Event does nothing.
 */
using System;

namespace Eco.Core.Utils;

public sealed class ActionSubscription : IDisposable
{
    public IEvent Event;
    public object Handler;

    public void Dispose()
    {
        Event?.Remove(Handler);
    }
}
