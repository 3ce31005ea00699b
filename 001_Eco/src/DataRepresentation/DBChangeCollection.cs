namespace Eco.DataRepresentation
{
    using System;
    using System.Collections.Generic;

    /// <summary>Changes made by other clients; All means too many to list, so everything is stale.</summary>
    [Serializable]
    public class DBChangeCollection : List<DBChange>
    {
        /// <summary>Whether every object must be treated as changed.</summary>
        public bool All { get; set; }
    }
}
