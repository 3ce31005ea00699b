namespace Eco.Internal
{
    using System;
    using System.Collections;
    using Borland.Delphi;
    using Eco.Internal.CoreGate;

    /// <summary>
    /// A read-only list view of one object's multi-valued end in the cache. Lists are changed
    /// through the single-valued ends of the listed objects, so the view refuses changes.
    /// </summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public abstract class CacheMultilinkAdapter : IList
    {
        /// <summary>Class reference of CacheMultilinkAdapter.</summary>
        public class CacheMultilinkAdapterFactory : ClassHandle
        {
            /// <summary>The class reference.</summary>
            public static readonly CacheMultilinkAdapterFactory ue = new CacheMultilinkAdapterFactory();

            /// <summary>Refers to CacheMultilinkAdapter.</summary>
            public CacheMultilinkAdapterFactory()
            {
                FInstanceTypeHandle = typeof(CacheMultilinkAdapter).TypeHandle;
            }
        }

        /// <summary>The object whose end is viewed.</summary>
        protected IDefaultCacheLocatorInternal fOwningObject;

        /// <summary>The policy of the end.</summary>
        protected TBoldAbstractObjectListController fListController;

        /// <summary>Sets the object and the end's policy.</summary>
        protected CacheMultilinkAdapter(IDefaultCacheLocatorInternal OwningObject, TBoldAbstractObjectListController ListController)
        {
            fOwningObject = OwningObject;
            fListController = ListController;
        }

        /// <summary>Whether the locator is listed.</summary>
        public abstract bool Contains(object value);

        /// <summary>Position of the locator, or -1.</summary>
        public abstract int IndexOf(object value);

        /// <summary>The locator at a position.</summary>
        public abstract object get_Item(int index);

        /// <summary>Number of locators.</summary>
        public abstract int get_Count();

        object IList.this[int index]
        {
            get => get_Item(index);
            set => throw new NotSupportedException();
        }

        int ICollection.Count => get_Count();

        /// <summary>Always: the view is changed through the other ends.</summary>
        public bool IsReadOnly => true;

        /// <summary>Never.</summary>
        public bool IsFixedSize => false;

        /// <summary>Not synchronized.</summary>
        public bool IsSynchronized => false;

        /// <summary>The view itself.</summary>
        public object SyncRoot => this;

        /// <summary>Enumerates the locators.</summary>
        public IEnumerator GetEnumerator() => new CacheMultilinkEnumerator(this);

        /// <summary>Copies the locators to an array.</summary>
        public void CopyTo(Array array, int index)
        {
            for (int i = 0; i < get_Count(); i++)
            {
                array.SetValue(get_Item(i), index + i);
            }
        }

        int IList.Add(object value) => throw new NotSupportedException();

        void IList.Clear() => throw new NotSupportedException();

        void IList.Insert(int index, object value) => throw new NotSupportedException();

        void IList.Remove(object value) => throw new NotSupportedException();

        void IList.RemoveAt(int index) => throw new NotSupportedException();
    }
}
