/*
 * Marker attribute with no members, allowed on classes and interfaces.
 */
using System;

namespace Eco.Integrations.Twitch.Actions
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal class ActionHandlerAttribute : Attribute { }
}
