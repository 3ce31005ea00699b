using Eco.Shared.Networking;

namespace Eco.Simulation.ExternalInputs;

public interface IPrey : INetObjectPosition
{
    bool ShouldPredatorAttack(IPredator predator);
    
    /// <summary>
    /// Empty default, so prey that need no reaction do not have to implement it.
    /// </summary>
    public void OnPredatorDetected(IPredator predator, float distance) { }
}
