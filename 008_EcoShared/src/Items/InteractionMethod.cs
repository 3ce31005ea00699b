namespace Eco.Shared.Items
{
    /// <summary>How a player acts on what they aim at.</summary>
    public enum InteractionMethod
    {
        None,
        /// <summary>The left mouse button: use the tool in hand (dig, chop, hit).</summary>
        ActLeft,
        /// <summary>The right mouse button: place or apply the item in hand.</summary>
        ActRight,
        /// <summary>The interact key: open, pick up, talk.</summary>
        ActInteract,
        /// <summary>A left-button hit that deals damage.</summary>
        HitLeft,
        /// <summary>Using the item in hand without a target.</summary>
        Use,
    }
}
