/*
 * One option of an election. Votes match it by ID alone, and Name is its shown text.
 */
namespace Eco.Gameplay.Civics.Elections
{
    /// <summary>One choice voters can pick.</summary>
    public class ElectionChoice
    {
        public ElectionChoiceID ID { get; set; }
        public string Name { get; set; }
        public string Describe { get; set; }

        public override string ToString() => this.Name;
    }
}
