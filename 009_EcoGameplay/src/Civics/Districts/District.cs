namespace Eco.Gameplay.Civics.Districts
{
    /// <summary>One district of a district map.</summary>
    public class District
    {
        public string Name { get; set; }
        public DistrictMap ContainingMap { get; set; }

        public override string ToString() => this.Name;
    }
}
