namespace Eco.Gameplay.Holidays
{
    using System;

    /// <summary>A holiday of the game's calendar, set in the server's settings.</summary>
    public class HolidayEvent
    {
        public string   Name  { get; set; }
        public DateTime Start { get; set; }
        public DateTime End   { get; set; }

        public override string ToString() => this.Name ?? string.Empty;
    }
}
