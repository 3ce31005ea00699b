namespace Eco.Shared.Localization
{
    /// <summary>Texts marked up in the styles the client shows.</summary>
    public static class TextLoc
    {
        /// <summary>The text in the light error style.</summary>
        public static LocString ErrorLight(LocString text) => new LocString($"<style=\"ErrorLight\">{text}</style>");
    }
}
