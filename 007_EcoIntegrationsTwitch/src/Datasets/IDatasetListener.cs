/*
 * Contract for dataset listeners: start, stop, send on demand, and react to a streamer connecting.
 */
using Eco.Gameplay.Players;

namespace Eco.Integrations.Twitch.Datasets
{
    internal interface IDatasetListener
    {
        void Initialize();
        void Shutdown();
        void ForceSend();
        void StreamerConnected(User user);
    }
}
