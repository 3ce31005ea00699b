using Eco.Shared.Networking;
using Eco.Shared.View;

namespace Eco.Core.Controller
{
    /// <summary>Restrict an RPC to be called by those with government access.</summary>
    public class GovernmentAccess : ViewSelectorAttribute
    {
        /// <summary>
        /// Callers of the marked RPC are limited to those selected by the Government flag.
        /// </summary>
        public override ViewSelectorFlags Flags => ViewSelectorFlags.Government;
    }
}
