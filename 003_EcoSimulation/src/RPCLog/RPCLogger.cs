/*
 * Implements a server plugin singleton that records no RPC traffic: AddString has an empty body,
 * the category is the localized "System" string, and the plugin status is always "Disabled".
 */
using System.Text;
using Eco.Shared;
using Eco.Shared.IoC;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Networking;
using Eco.Shared.Serialization;
using Eco.Shared.Services;
using Eco.Shared.Utils;
using Eco.Shared.View;
using Eco.Shared.Voxel;
using Eco.World;
using Eco.World.Blocks;
 
namespace Eco.Simulation.RPCLog
{
    using Eco.Core.Plugins.Interfaces;
    using Eco.Shared.Localization;
    using Eco.Shared.Serialization;
    using Eco.Shared.Utils;

    [Localized]
    public sealed class RPCLogger: Singleton<RPCLogger>, IServerPlugin
    {
        public StringBuilder Strs = new StringBuilder();

        public RPCLogger()
        {
        }

        /// <summary>
        /// Static with an empty body, so calls with any client, method name, arguments or direction
        /// have no effect and leave Strs untouched.
        /// </summary>
        public static void AddString(string clientId, string methodName, string args, bool isSent)
        {
        }

        public string GetCategory()
        {
            return Localizer.DoStr("System");
        }

        public override string ToString()
        {
            return "RPCLogger";
        }

        string IServerPlugin.GetStatus()
        {
            // This fixed string is the plugin status in every state of the object.
            return "Disabled";
        }
    }
}
