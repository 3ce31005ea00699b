namespace Eco.Shared.Localization
{
    public static class LocStringExtensions
    {
        /// <summary>The text, a new line, then <paramref name="next"/>.</summary>
        public static LocString AppendNL(this LocString text, LocString next) => new LocString(text + "\n" + next);
    }
}
