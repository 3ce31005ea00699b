namespace Eco.Shared.Utils
{
    public enum SoundEventNames
    {
        //Special, not a category and can never be used for user sounds.
        None,

        Player,
        Animal,
        Ambience,
        Block,
        Crafting,
        Tool,
        Object,
        Vehicle,
        Music,
        UI,
    }

    /// <summary>
    /// Values count up from zero in order, so inserting an entry renumbers those after it.
    /// </summary>
    public enum SoundPickup : int
    {
        Stone = 0,
        Wood,
        Garbage,
        Plant,
    }
}
