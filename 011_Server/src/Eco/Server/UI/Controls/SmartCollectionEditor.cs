namespace Eco.Server.UI.Controls
{
    using System;
    using System.ComponentModel.Design;

    /// <summary>Edits a list of <typeparamref name="T"/> in the settings grid; new entries may be any concrete class of <typeparamref name="T"/>.</summary>
    public class SmartCollectionEditor<T> : CollectionEditor
    {
        public SmartCollectionEditor(Type type) : base(type) { }

        protected override Type CreateCollectionItemType() => typeof(T);

        protected override Type[] CreateNewItemTypes() => Array.FindAll(
            Array.ConvertAll(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetTypes()).SelectMany(t => t).ToArray(),
            t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
    }
}
