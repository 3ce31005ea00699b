namespace Eco.Server.UI.Controls
{
    using System;

    /// <summary>Edits a list of references to <typeparamref name="TBase"/> objects of kind <typeparamref name="TItem"/> in a modal list editor.</summary>
    public class CustomCollectionModalEditor<TBase, TItem> : SmartCollectionEditor<TItem>
    {
        public CustomCollectionModalEditor(Type type) : base(type) { }
    }
}
