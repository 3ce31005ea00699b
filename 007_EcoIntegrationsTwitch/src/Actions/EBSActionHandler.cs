/*
 * Holds the reflected details of one action method: its attribute, the method, its request model
 * type, its action name and facts derived from its return type.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Eco.Integrations.Twitch.Actions
{
    internal class EBSActionHandler
    {
        public EBSActionAttribute Attribute { get; set; }
        public MethodInfo Method { get; set; }
        public Type MethodReturnType => Method?.ReturnType;
        public Type RequestModelType { get; set; }
        /// <summary>
        /// True only for a `Task&lt;T&gt;` return, such as `Task&lt;PingActionResponseV1&gt;`; a
        /// null Method gives null here, so the result is false.
        /// </summary>
        public bool HasReturnModel => MethodReturnType?.GetGenericTypeDefinition() == typeof(Task<>);
        public string ActionName { get; set; } = string.Empty;
    }
}
