namespace Eco.Internal
{
    using System.Collections;
    using Borland.Delphi;

    /// <summary>Enumerates a cache list view by position.</summary>
    [TUnitName("Eco.Internal.BoldLinks")]
    public sealed class CacheMultilinkEnumerator : IEnumerator
    {
        private readonly CacheMultilinkAdapter fList;
        private int fIndex = -1;

        /// <summary>Starts before the first locator.</summary>
        public CacheMultilinkEnumerator(CacheMultilinkAdapter list)
        {
            fList = list;
        }

        /// <summary>The locator at the current position.</summary>
        public object Current => fList.get_Item(fIndex);

        /// <summary>Moves to the next locator.</summary>
        public bool MoveNext()
        {
            fIndex++;
            return fIndex < fList.get_Count();
        }

        /// <summary>Back before the first locator.</summary>
        public void Reset()
        {
            fIndex = -1;
        }
    }
}
