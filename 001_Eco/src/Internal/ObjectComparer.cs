namespace Eco.Internal
{
    using System.Collections;

    /// <summary>Orders PlainObjects by their sort keys.</summary>
    public class ObjectComparer : IComparer
    {
        /// <summary>Compares the key lists of two PlainObjects.</summary>
        public int Compare(object x, object y)
        {
            return Units.BoldOclEvaluator.CompareElements(((PlainObject)x).SortArg, ((PlainObject)y).SortArg);
        }
    }
}
