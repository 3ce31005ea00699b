namespace Eco.Core.Plugins.Interfaces
{
    using Eco.Core.Utils;

    /// <summary>A plugin whose settings object is edited in a settings grid of the server window.</summary>
    public interface IEditablePlugin
    {
        /// <summary>Fired with the changed object and the property name when a setting changes.</summary>
        ThreadSafeAction<object, string> ParamChanged { get; set; }

        /// <summary>The object the settings grid shows and edits.</summary>
        object GetEditObject();

        /// <summary>Called after the settings grid changed <paramref name="param"/> of the edit object.</summary>
        void OnEditObjectChanged(object o, string param);
    }
}
