namespace Eco.Gameplay.Plants
{
    using Eco.Gameplay.Interactions;
    using Eco.Gameplay.Items;
    using Eco.Shared.Math;
    using Eco.Shared.Networking;
    using Eco.Simulation.Agents;
    using Eco.Simulation.Types;

    /// <summary>A plant of the game world; a tree among them takes damage as <see cref="Trees"/> has it.</summary>
    public class DamageablePlant : Plant, IDamageable
    {
        public DamageablePlant(PlantSpecies species, Vector3i position) : base(species, position) { }

        public bool TryApplyDamageNow(INetObject damager, float damage, InteractionContext context, Item tool, out float damageReceived)
        {
            damageReceived = this.Dead || !Trees.IsTree(this.Species) ? 0 : damage;
            Trees.TryApplyDamage(this, context, damage);
            return damageReceived > 0;
        }
    }
}
