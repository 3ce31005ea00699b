namespace Eco.Core.Utils.Items
{
    using System;

    /// <summary>An item type as it is picked in a settings editor: the type it names.</summary>
    public class EditableItemType
    {
        public Type Type { get; set; }

        public override string ToString() => this.Type?.Name ?? string.Empty;
    }
}
