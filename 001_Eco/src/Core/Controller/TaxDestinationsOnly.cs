using Eco.Shared.Networking;
using Eco.Shared.View;

namespace Eco.Core.Controller
{
    /// <summary>Restrict an RPC to be called for Tax destinations.</summary>
    public class TaxDestinationsOnly : ViewSelectorAttribute
    {
        /// <summary>
        /// The marked RPC is only offered for targets selected by the TaxDestination flag.
        /// </summary>
        public override ViewSelectorFlags Flags => ViewSelectorFlags.TaxDestination;
    }
}
