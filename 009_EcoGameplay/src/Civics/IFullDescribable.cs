namespace Eco.Gameplay.Civics
{
    using Eco.Shared.Localization;

    /// <summary>Something that can describe itself in full, for a page of its own.</summary>
    public interface IFullDescribable
    {
        LocString FullDescribe();
    }
}
