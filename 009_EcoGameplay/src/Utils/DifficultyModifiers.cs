namespace Eco.Gameplay.Utils
{
    using Eco.Shared.Localization;

    /// <summary>Multipliers that make the world easier or harder.</summary>
    public class DifficultyModifiers
    {
        [LocDescription("Multiplies the skill points players gain, from housing among others.")]
        public float SkillGainMultiplier { get; set; } = 1f;
    }
}
