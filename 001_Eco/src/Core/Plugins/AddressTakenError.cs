namespace Eco.Core.Plugins
{
    using System;
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;

    /// <summary>A plugin could not listen on its address because another program holds it.</summary>
    public class AddressTakenError : PluginError
    {
        public AddressTakenError(IServerPlugin plugin, LocString message, Exception inner = null) : base(plugin, message, inner) { }
    }
}
