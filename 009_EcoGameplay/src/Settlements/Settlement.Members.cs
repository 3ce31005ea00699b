namespace Eco.Gameplay.Settlements
{
    using System.Collections.Generic;
    using Eco.Core.Properties;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Players;
    using Eco.Shared.Utils;
    using Eco.Shared.Math;

    public partial class Settlement
    {
        SettlementParentage parentage;
        SettlementType settlementType;
        Vector3i position;
        Color color;
        WorldObjectHandle hostObject;

        /// <summary>Who belongs to the settlement.</summary>
        public SettlementCitizenship Citizenship { get; set; }

        /// <summary>The settlement's citizens (see <see cref="SettlementCitizenship.Citizens"/>).</summary>
        public IEnumerable<User> Citizens => this.Citizenship?.Citizens;

        /// <summary>Tells watchers that the property changed; a new place or size also changes the influence maps.</summary>
        void MarkDirty(SettlementProperty property)
        {
            this.FirePropertyChanged(property.ToString());
            if (this.Citizenship != null && (property == SettlementProperty.Position || property == SettlementProperty.SettlementType)) OnInfluenceChanged?.Invoke(this);
        }
    }
}
