namespace Eco.Gameplay.Players.Food
{
    /// <summary>The calories a user has for work; tools use them up.</summary>
    public class Stomach
    {
        public const float MaxCalories = 3000;

        public float Calories { get; set; } = MaxCalories;

        /// <summary>Uses <paramref name="calories"/>; false, using none, when there are not that many.</summary>
        public bool TryBurnCalories(float calories)
        {
            lock (this)
            {
                if (this.Calories < calories) return false;
                this.Calories -= calories;
                return true;
            }
        }
    }
}
