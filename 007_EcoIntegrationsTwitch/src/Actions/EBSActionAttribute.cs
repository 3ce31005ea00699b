/*
 * Marker attribute with no members, allowed only on methods.
 */
using System;

namespace Eco.Integrations.Twitch.Actions
{
    [AttributeUsage(AttributeTargets.Method)]
    internal class EBSActionAttribute : Attribute { }
}
