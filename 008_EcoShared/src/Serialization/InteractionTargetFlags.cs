namespace Eco.Shared.Serialization
{
    using System;

    /// <summary>What a player's interaction is aimed at.</summary>
    [Flags]
    public enum InteractionTargetFlags
    {
        None            = 0,
        SurfaceRug      = 1 << 0,
        SurfaceTabletop = 1 << 1,
    }
}
