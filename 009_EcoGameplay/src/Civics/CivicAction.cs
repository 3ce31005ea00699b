namespace Eco.Gameplay.Civics
{
    using Eco.Shared.Localization;

    /// <summary>Something done to a settlement's civics, such as enacting a law; a proposal carries one out when its election passes.</summary>
    public abstract class CivicAction
    {
        public abstract LocString Description();

        /// <summary>Carries the action out.</summary>
        public abstract void Perform();

        public override string ToString() => this.Description();
    }
}
