/*
 * Enables the actor framework only when the server starts with the valueless allowActors argument.
 * With that argument, it registers ActorCommands as a chat handler and publishes a new
 * ActorsEnvironment through ServiceHolder. The actor RPCs require that environment. Without the
 * argument this plugin leaves it unset, and those RPCs throw.
 */
using Eco.Core.Plugins.Interfaces;
using Eco.Core.Utils;
using Eco.Gameplay.Systems.Messaging.Chat;
using Eco.IntegrationTests.Actors;
using Eco.Shared.IoC;
using Eco.Shared.Localization;
using Eco.Shared.Utils;

namespace Eco.IntegrationTests.Tests;

public class ActorsPlugin : IModKitPlugin, IServerPlugin, IInitializablePlugin
{
    public string GetCategory() => Localizer.DoStr("System");
    public string GetStatus() => "Is active and running";

    public void Initialize(TimedTask timer)
    {
        if (!CommandLine.GetValuelessArg("allowActors"))
            return;
        
        ServiceHolder<IChatManager>.Obj.AddCommandHandler(typeof(ActorCommands));
        ServiceHolder<ActorsEnvironment>.Obj = new ActorsEnvironment();
    }
    
    public override string ToString() => "Actors Plugin";
}
