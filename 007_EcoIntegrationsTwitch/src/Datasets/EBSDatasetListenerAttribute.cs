/*
 * Marks a class, at most once each, with an attribute that carries no data.
 */
using System;

namespace Eco.Integrations.Twitch.Datasets
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    internal class EBSDatasetListenerAttribute : Attribute
    {
        public EBSDatasetListenerAttribute() { }
    }
}
