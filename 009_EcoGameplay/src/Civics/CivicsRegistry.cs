namespace Eco.Gameplay.Civics
{
    using System.Linq;
    using Eco.Core.Systems;
    using Eco.Gameplay.Civics.Misc;

    /// <summary>Keeps the settlements' proposables, each with an id of its own.</summary>
    public static class CivicsRegistry
    {
        /// <summary>Registers the proposable (with a new id) if it is not yet.</summary>
        public static void Register(Proposable proposable)
        {
            var registrar = Registrars.Get<Proposable>();
            if (registrar.Contains(proposable)) return;
            lock (registrar) proposable.Id = registrar.Select(p => p.Id).DefaultIfEmpty(0).Max() + 1;
            registrar.Add(proposable);
        }

        /// <summary>Puts the proposable in force.</summary>
        public static void Activate(Proposable proposable)
        {
            Register(proposable);
            proposable.State = ProposableState.Active;
        }
    }
}
