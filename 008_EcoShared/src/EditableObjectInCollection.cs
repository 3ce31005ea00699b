namespace Eco.Shared
{
    using System;

    /// <summary>
    /// A settings-editor entry that names one type out of the <typeparamref name="TCollection"/>
    /// types, for example one block type out of all blocks.
    /// </summary>
    public class EditableObjectInCollection<TSelf, TCollection>
    {
        /// <summary>The chosen type; it derives from <typeparamref name="TCollection"/>.</summary>
        public Type Type { get; set; }

        public override string ToString() => this.Type?.Name ?? string.Empty;
    }
}
