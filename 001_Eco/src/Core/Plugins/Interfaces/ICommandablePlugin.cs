namespace Eco.Core.Plugins.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>A plugin offering commands in the server window's menu.</summary>
    public interface ICommandablePlugin
    {
        /// <summary>Adds each command's name and action to <paramref name="nameToFunction"/>.</summary>
        void GetCommands(Dictionary<string, Action> nameToFunction);
    }
}
