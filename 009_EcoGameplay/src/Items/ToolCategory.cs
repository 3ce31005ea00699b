namespace Eco.Gameplay.Items
{
    /// <summary>The kinds of tools.</summary>
    public enum ToolCategory
    {
        None,
        Axe,
        Hammer,
        Pickaxe,
        Shovel,
        Hoe,
    }
}
