/*
 * A settlement keeps saved, view-synced properties whose setters call MarkDirty only when the
 * value actually changes. Initialize creates any missing Parentage and Citizenship, initializes
 * both and then raises OnInfluenceChanged. PostInit needs both helpers, so it has to run after
 * Initialize. The influence is one circle at Position whose radius depends on the settlement type,
 * with its center snapped to a plot position. The tooltip reads citizenship, the influence map and
 * parentage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using Eco.Core.Controller;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Economy;
using Eco.Gameplay.InfluenceObjects;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Players;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Utils;
using Eco.World.Blocks;
using Eco.World;
using Eco.Shared.Utils;
using Eco.Shared.Serialization;
using Eco.Shared.Items;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Services;
using Eco.Shared.View;
using Eco.Shared.Voxel;
using Eco.Core.Systems;

namespace Eco.Gameplay.Settlements
{
    [Serialized]
    public partial class Settlement : SimpleEntry, IInfluencer
    {
        /// <summary>
        /// Raised at the end of Initialize, after Parentage and Citizenship exist and are
        /// initialized, so handlers can read both.
        /// </summary>
        public static event Action<Settlement> OnInfluenceChanged;

        #region Saved and synced hot properties

        #region Parentage

        /// <summary>
        /// Uses static Equals, so a null value or a null field is compared without throwing, and
        /// setting an equal value skips MarkDirty.
        /// </summary>
        [Serialized, SyncToView]
        public SettlementParentage Parentage { get => parentage; private set { if (Equals(parentage, value)) { return; } parentage = value; MarkDirty(SettlementProperty.Parentage); } }

        #endregion

        #region SettlementType

        /// <summary>Saved and synced  Type of the settlement</summary>
        [Serialized, SyncToView]
        public SettlementType SettlementType { get => settlementType;
                                               // Setting the type it already has is a no-op, so
                                               // nothing is marked dirty.
                                               private set { if (settlementType == value) { return; } settlementType = value; MarkDirty(SettlementProperty.SettlementType); } }

        #endregion

        #region Position

        /// <summary>Saved and synced Position of the city center or town hall</summary>
        [Serialized, SyncToView]
        public Vector3i Position { get => position;
                                   private set { if (position == value) { return; } position = value; MarkDirty(SettlementProperty.Position); } }

        #endregion

        #region Color

        /// <summary>Saved and synced  Color used for settlement influence map</summary>
        [Serialized, SyncToView]
        public Color Color { get => color;
                             private set { if (color == value) { return; } color = value; MarkDirty(SettlementProperty.Color); } }

        #endregion

        #region HostObject

        /// <summary>Saved and synced  Town Hall or City Center object associated with the settlement</summary>
        [Serialized]
        public WorldObjectHandle HostObject { get => hostObject;
                                              private set { if (hostObject == value) { return; } hostObject = value; MarkDirty(SettlementProperty.HostObject); } }

        #endregion

        #endregion

        public Settlement()
        {
            color = Color.Random;
        }

        /// <param name="type">The type of the settlement.</param>
        /// <param name="position">The position of the settlement.</param>
        public Settlement(SettlementType type, Vector3i position)
        {
            // The color goes straight to the field, so it is never marked dirty here, while type
            // and position go through setters that mark them only if they differ from the field's
            // current value.
            color = Color.Random;
            
            SettlementType = type;
            Position = position;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Helpers are created only when null, so instances already present are kept and
            // reused.
            if (Parentage == null) { Parentage = new SettlementParentage(); }
            if (Citizenship == null) { Citizenship = new SettlementCitizenship(); }

            Parentage.Initialize(this);
            Citizenship.Initialize(this);

            OnInfluenceChanged?.Invoke(this);
        }

        public void PostInit()
        {
            // Each change to the child settlements now calls CitizensUpdated, because this
            // settlement's citizens are drawn from its children.
            this.Parentage.OnChildrenChange.Add(this.Citizenship.CitizensUpdated);
            Citizenship.PostInit();
        }

        public void OnRenamed()
        {
            Citizenship.UpdateName();
        }

        public Influence MakeInfluence()
        {
            return new Influence(this, this.InfluenceClampedPoints());
        }

        IEnumerable<RadPoint> InfluencePoints()
        {
            // The radius is looked up by the type's integer value, so InfluenceRadii needs an
            // entry at every index a SettlementType can take.
            yield return new RadPoint(this.Position.XZ, SettlementConfig.Obj.InfluenceRadii[(int)SettlementType]);
        }

        IEnumerable<RadPoint> InfluenceClampedPoints()
        {
             return this.InfluencePoints().Select(x =>
             {
                // The center is rounded and moved to the nearest plot position, while the radius
                // is kept unchanged.
                var pos = PlotUtil.NearestPlotPosInWorld(x.Pos.Round);
                return new RadPoint(pos, x.Radius);
            });
        }

        [Tooltip(100)]
        public LocString Tooltip(Player player)
        {
            var sb = new StringBuilder();

            // Contains enumerates Citizens, which for non-town types walks the child settlements.
            var isCitizen = Citizenship.Citizens.Contains(player.User);
            var citizenStr = isCitizen ? TextLoc.PositiveLocStr("are") : TextLoc.NegativeLocStr("are not");

            sb.AppendLineLoc($"You {citizenStr} a citizen of this {this.SettlementType}.");

            // Counts the map cells owned by this settlement's Id; for example 12 cells are shown
            // as 12 plots and 12 × 25 = 300 sq meters.
            var plots = InfluenceManager.Obj.GetMap(SettlementType).Map.Count(x => x == this.Id);
            sb.AppendLineLoc($"Size: {Text.StyledInt(plots)} plots ({Text.StyledInt(plots * 25)} sq meters)");

            sb.Append(this.Parentage.Description());

            sb.Append(TooltipUtil.MakeListLoc(Citizenship.Citizens, $"Citizens", useName: true, splitLines: true));

            return sb.ToStringLoc();
        }
    }
}
