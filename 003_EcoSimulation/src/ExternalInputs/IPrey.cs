/*
 * Contract for positioned network objects that predators can sense and target.
 */
using Eco.Shared.Networking;

namespace Eco.Simulation.ExternalInputs;

public interface IPrey : INetObjectPosition
{
    bool ShouldPredatorAttack(IPredator predator);
    
    void OnPredatorDetected(IPredator predator, float distance);
}
