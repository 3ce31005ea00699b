namespace Eco.Simulation.Types
{
    using System.Collections.Generic;

    /// <summary>A list of settings that refer to <typeparamref name="TBase"/> objects of kind <typeparamref name="TItem"/>.</summary>
    public class ReferenceList<TBase, TItem> : List<TItem> where TItem : TBase
    {
    }
}
