namespace Eco.Gameplay.Settlements
{
    using System.Collections.Generic;
    using System.Linq;
    using Eco.Core.Utils;
    using Eco.Gameplay.Players;

    public partial class SettlementCitizenship
    {
        Settlement settlement;

        /// <summary>Raised with the settlement whenever its citizens were worked out again.</summary>
        public static ThreadSafeAction<Settlement> CitizensChangedGlobalEvent { get; } = new ThreadSafeAction<Settlement>();

        /// <summary>Raised with the users who stopped being citizens, and the settlement they left.</summary>
        public static ThreadSafeAction<HashSet<User>, Settlement> LeftCitizenshipEvent { get; } = new ThreadSafeAction<HashSet<User>, Settlement>();

        /// <summary>Each citizen once, as of the last <see cref="CitizensUpdated"/>.</summary>
        public HashSet<User> AllCitizens { get; private set; } = new HashSet<User>();

        /// <summary>The title citizens carry, after the settlement's name.</summary>
        public string Name { get; private set; }

        public bool HasCitizen(User user) => this.AllCitizens.Contains(user);

        public void Initialize(Settlement settlement)
        {
            this.settlement = settlement;
            this.UpdateName();
        }

        public void PostInit() => this.CitizensUpdated();

        public void UpdateName() => this.Name = $"Citizen of {this.settlement.Name}";

        /// <summary>Works the citizens out again, tells who left, and raises <see cref="CitizensChangedGlobalEvent"/>; a parent settlement follows.</summary>
        public void CitizensUpdated()
        {
            var citizens = new HashSet<User>(this.Citizens.Where(user => user != null));
            var left = new HashSet<User>(this.AllCitizens.Except(citizens));
            this.AllCitizens = citizens;
            if (left.Count > 0) LeftCitizenshipEvent.Invoke(left, this.settlement);
            CitizensChangedGlobalEvent.Invoke(this.settlement);
            this.settlement.Parentage?.Parent?.Citizenship.CitizensUpdated();
        }
    }
}
