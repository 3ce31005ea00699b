namespace Eco.Core.Controller
{
    using System;

    /// <summary>Links between the view controllers and the code that shows them.</summary>
    public static class ControllerManager
    {
        /// <summary>Gives the marked-up name (a link) of a type; set at start by the server.</summary>
        public static Func<Type, string> TypeToMarkedUpName { get; set; } = type => type.Name;
    }
}
