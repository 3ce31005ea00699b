namespace Eco.Gameplay.Utils
{
    /// <summary>The difficulty settings in Configs/Difficulty.eco.</summary>
    public class DifficultySettingsConfig
    {
        public DifficultyModifiers DifficultyModifiers { get; set; } = new DifficultyModifiers();
    }
}
