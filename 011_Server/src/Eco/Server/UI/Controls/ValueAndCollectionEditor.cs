namespace Eco.Server.UI.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Design;

    /// <summary>Edits a <typeparamref name="T"/> value in the settings grid, and a list of them as a list.</summary>
    public class ValueAndCollectionEditor<T> : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) =>
            value is IList ? new SmartCollectionEditor<T>(value.GetType()).EditValue(context, provider, value) : base.EditValue(context, provider, value);
    }
}
