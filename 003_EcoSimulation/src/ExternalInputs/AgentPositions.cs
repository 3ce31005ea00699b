/*
 * Read-only views of moving things: obstacles seen only by position, and predators with motion,
 * detection range and a per-prey flee check.
 */
using Eco.Shared.Math;
using System.Numerics;

namespace Eco.Simulation.ExternalInputs
{
    public interface IDynamicObstacle
    {
        Vector3 Position { get; }
    }

    public interface IPredator
    {
        Vector3 Position { get; }
        Vector3 BaseVelocity { get; }
        Vector3 FacingDir { get; }
        float DesiredSpeed { get; }

        float DetectionRange { get; }
        bool ShouldFleeUs(IPrey animal);
    }
}
