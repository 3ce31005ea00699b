/*
 * Turns the furniture on a deed into an XP-per-day housing value and stores it, with tooltip text
 * and per-category sums, on the deed's cached house value. Tier data and an occupancy penalty
 * function must be installed through the two setters before UpdateHousingValue runs.
 * UpdateHousingValue picks the components standing on the deed, EvalRooms scores each room by its
 * best category and caps it by wall material through CaluclateMaterialValue, and EvalMultiRooms
 * combines rooms with per-category diminishing returns and world skill and occupancy multipliers.
 * Each room's value is also written back to its room stats, raising the room-changed event when it
 * moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eco.Core.Utils;
using Eco.Core.Utils.Logging;
using Eco.Gameplay.Components;
using Eco.Gameplay.GameActions;
using Eco.Gameplay.Players;
using Eco.Gameplay.Property;
using Eco.Gameplay.Rooms;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Gameplay.Utils;
using Eco.Shared;
using Eco.Gameplay.Objects;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Utils;
using Eco.Gameplay.Items;

namespace Eco.Gameplay.Housing.Internal
{
    public static class HousingCalculation
    {
        /// <summary>
        /// Material tier table indexed by wall tier; GetHousingTier clamps indexes into it, so it
        /// must be set and non-empty before any room is scored.
        /// </summary>
        static HousingTier[]   housingTiers;
        /// <summary>
        /// Penalties precomputed for 0 through 9 residents; the calculation itself calls the stored
        /// function instead of reading this array.
        /// </summary>
        public static float[]  OccupancyPenalties;

        #region Diminishing Returns
        static Func<int, float> occupancyPenaltyByResidentsCount;
        /// <summary>
        /// Passed to MathUtil.DiminishingReturn with each room's rank within its category when
        /// rooms are combined into the house total.
        /// </summary>
        private const float RoomCategoryDiminishingReturnPercent = 0.5f;
        #endregion

        public static void SetHousingTiers(HousingTier[] tiers)
        {
            housingTiers = tiers;
        }

        public static void SetOccupancyPenalties(Func<int, float> penaltyGenerator)
        {
            occupancyPenaltyByResidentsCount = penaltyGenerator;
            // Calls the generator ten times, for resident counts 0 to 9, at the moment it is set.
            OccupancyPenalties = Enumerable.Range(0, 10).Select(x => penaltyGenerator(x)).ToArray();
        }

        /// <summary>
        /// Returns the change in XP per day against the previously cached rate, so a caller can
        /// apply just the difference; returns 0 without touching anything when the deed has no
        /// cached value.
        /// </summary>
        public static float UpdateHousingValue(Deed deed, IList<HousingComponent> housingComponents)
        {
            if (deed.CachedHouseValue == null) return 0;

            var houseDesc = new StringBuilder();
            houseDesc.AppendLine(Localizer.DoStr("The quality of your housing increases your XP multiplier.\n"));

            // Keeps only components whose parent stands on this deed, matched by the parent's XZ
            // column; a parentless component is looked up at Vector2i.NegOne instead.
            var housingComps = housingComponents.Where(x => PropertyManager.GetDeed(x.Parent?.Position3i.XZ ?? Vector2i.NegOne) == deed).AsList();
            if(housingComps.Count() > 0)
            {
                // The penalty is a fraction of the total, so 0.25 from the generator leaves a
                // multiplier of 0.75.
                var occupancyMult   = 1 - OccupancyPenalty(deed);
                var sum             = EvalRooms(housingComps, occupancyMult);
                // Must follow EvalRooms, which fills the room list and per-room values that this
                // combines into sum.Total.
                EvalMultiRooms(sum, occupancyMult, deed.Residency.Residents.Count());
                sum.HouseDesc.AppendLine(TextLoc.HeaderLocStr("Total house value:"));
                sum.HouseDesc.AppendLine(TextLoc.BoldLoc($"{Text.Num(sum.Total)} xp/day"));
                houseDesc.Append(sum.HouseDesc);

                var delta = sum.Total - deed.CachedHouseValue.HousingSkillRate;
                deed.CachedHouseValue.HousingSkillRate = sum.Total;
                deed.CachedHouseValue.HousingDesc = houseDesc.ToString();
                // A fresh dictionary each update, so categories from the previous evaluation do
                // not linger.
                deed.CachedHouseValue.RoomSums = new ThreadSafeDictionary<Color, float>() ;
                // Scale is the square root of where the total falls between 0 and 50 times the
                // skill gain multiplier.
                deed.CachedHouseValue.Scale = Mathf.Sqrt(MathUtil.GetPercentThrough(sum.Total, 0, 50 * DifficultySettings.SkillGainMultiplier));

                // Categories are added in key order, each mapped to its display colour through
                // HousingValue.ColorMap.
                sum.CategoryToSum.OrderBy(x => x.Key).ForEach(x => deed.CachedHouseValue.RoomSums.Add(new Color(HousingValue.ColorMap[x.Key])  , x.Value));
                deed.CachedHouseValue.Summary = sum.HouseSummary.ToString();

                if(delta != 0)
                    deed.CachedHouseValue.OnChanged();
                return delta;
            }
            else
            {
                houseDesc.AppendLine(TextLoc.ErrorLightLocStr("No furniture found."));
                // With no furniture on the deed the whole previous rate is lost, so the delta is
                // its negation, e.g. -12 when the cached rate was 12.
                var delta = -deed.CachedHouseValue.HousingSkillRate;
                deed.CachedHouseValue.HousingSkillRate = 0;
                deed.CachedHouseValue.HousingDesc = houseDesc.ToString();
                deed.CachedHouseValue.Scale = 0;
                deed.CachedHouseValue.Summary = Localizer.DoStr("No furnished rooms on property.");
                if(delta != 0)
                    deed.CachedHouseValue.OnChanged();
                return delta;
            }
        }


        /// <summary>
        /// Looks up the penalty by current resident count through the stored function, which must
        /// have been set by SetOccupancyPenalties.
        /// </summary>
        private static float OccupancyPenalty(Deed deed) { return occupancyPenaltyByResidentsCount(deed.Residency.Residents.Count); }
        private class HouseEval
        {
            public float                             Total;
            public System.Text.StringBuilder         HouseDesc      = new();
            public System.Text.StringBuilder         HouseSummary   = new();
            public Dictionary<HousingValue.RoomCategory, float>    CategoryToSum = new();
            public List<RoomVal>                     RoomVals       = new();
            public List<string>                      FailedRooms    = new();
        }

        /// <summary>
        /// Scoring for one room: RawVal is the best category's furniture sum, Val the same after
        /// material soft-capping, and Tier the wall-weighted blend of tier data.
        /// </summary>
        private class RoomVal
        {
            public float                    Val;
            public float                    RawVal;
            public RoomStats                Stats;
            public HousingValue.RoomCategory          Category;
            public Vector3i                 Pos;
            public HousingTier              Tier;
            public System.Text.StringBuilder Desc = new();
        }

        /// <summary>
        /// Groups components by the room containing their parent and scores each room; rooms
        /// holding any industrial object get no RoomVal and end with a cached value of 0.
        /// </summary>
        private static HouseEval EvalRooms(IEnumerable<HousingComponent> housingComponents, float occupancyMult)
        {
            var eval = new HouseEval();
            var hcGrouping = housingComponents.GroupBy(x => RoomData.Obj.GetRoom(x.Parent.Position3i));
            foreach (var roomGroup in hcGrouping) // for each room
            {
                var room = roomGroup.Key;
                var oldValue = room.RoomStats.CachedValue;
                // Reset first so an industrial room is left at 0; other rooms overwrite this
                // below.
                room.RoomStats.CachedValue = 0;
                var industrialComp = roomGroup.FirstOrDefault(x => x.HousingVal.Category == HousingValue.RoomCategory.Industrial);
                
                if (industrialComp != null)
                {
                    if (roomGroup.Any(x => x.HousingVal.Category != HousingValue.RoomCategory.Industrial))
                    {
                        eval.FailedRooms.Add(Localizer.Do($"{industrialComp.Parent.UILink()} removed the room's furnishing value because it's an industrial object."));
                    }
                    if (oldValue != 0)
                        RoomData.OnRoomValueChanged.Invoke(room);
                }
                else // if not room has an industrial component
                {
                    var roomVal = new RoomVal
                    {
                        Pos   = room?.RoomStats?.EmptySpace.FirstOrDefault() ?? Vector3i.Zero,
                        Stats = room.RoomStats,
                    };
                    eval.RoomVals.Add(roomVal);

                    var disabledComps               = roomGroup.Where( x => !x.Parent.Enabled).ToArray();
                    var comps                       = roomGroup.Where( x =>  x.Parent.Enabled).ToArray();
                    var highestSum                  = 0f;
                    var maxCategory                 = HousingValue.RoomCategory.General;
                    var categoryComponentListUsed   = new List<LocString>();

                    // Each candidate category is scored on its own components plus all General
                    // ones, and the room takes whichever scores highest.
                    foreach (var category in HousingValue.HousingPointCategories) // for each room category calculate the bonus
                    {
                        var categoryComponentListTemp   = new List<LocString>();
                        var categorySum                 = 0f;
                        // Ordering by value before grouping keeps each group highest first,
                        // because GroupBy preserves element order; the most valuable item of a
                        // type gets index 0 and the fullest share.
                        var compGrouping                = comps.Where(x => x.HousingVal.Category == category || x.HousingVal.Category == HousingValue.RoomCategory.General)
                                                                .OrderByDescending(x => x.HousingVal.Val)
                                                                .GroupBy(x => x.HousingVal.TypeForRoomLimit);

                        foreach (var compType in compGrouping) // calculate all furniture values for that category woth diminishing returns by object type per room
                        {
                            var j = 0; // diminishing return index
                            foreach (var comp in compType) // for each furniture by category type
                            {
                                // The j-th copy of the same limit type is weighted by its own
                                // diminishing return percent.
                                var diminishingReturn   = MathUtil.DiminishingReturn(comp.HousingVal.DiminishingReturnPercent, j);
                                // The percentage note is added only when the weight differs from
                                // 1.
                                var returnPercent       = Math.Abs(diminishingReturn - 1.0f) > Single.Epsilon ? Text.Controls(" (" + Text.Percent(diminishingReturn) + " " + Localizer.DoStr("value") + ")") : string.Empty;
                                var price               = comp.HousingVal.Val * diminishingReturn;
                                categorySum += price;
                                categoryComponentListTemp.Add(new LocString($"  - {comp.Parent.UILink()}: {Text.Num(price)}{returnPercent}"));
                                j++;
                            }
                        }

                        // Strict comparison keeps the earlier category on a tie; if every category
                        // sums to 0, the room stays General with an empty furnishing list.
                        if (categorySum > highestSum)
                        {
                            highestSum                  = categorySum;
                            categoryComponentListUsed   = categoryComponentListTemp;
                            maxCategory                 = category;
                        }
                    }

                    // Components of a losing category are listed as ignored; General ones count in
                    // every category, so they never are.
                    var ignoredComps = comps.Where(x => x.HousingVal.Category != HousingValue.RoomCategory.General && x.HousingVal.Category != maxCategory).ToArray();

                    roomVal.Category    = maxCategory; // set category for room
                    roomVal.RawVal      = highestSum; // set the raw value for the room without any tier modifications.
                    
                    // Needs RawVal set first, as the soft cap is applied to it to produce Val.
                    CaluclateMaterialValue(roomVal, occupancyMult); // update roomVal.Val by playing material quality adjust formula.

                    roomVal.Desc.AppendLine(TooltipExtensions.FoldoutListLoc(categoryComponentListUsed, "furnishing"));
                    
                    if (ignoredComps.Length > 0)
                        roomVal.Desc.AppendLine(Text.Error($"  ({TooltipExtensions.FoldoutListLoc(ignoredComps.Select(x => x.Parent.UILink()), "furnishing")} ignored because of wrong room category.)"));
                    if (disabledComps.Length > 0)
                        roomVal.Desc.AppendLine(Text.Error($"  ({TooltipExtensions.FoldoutListLoc(disabledComps.Select(x => x.Parent.UILink()), "furnishing")} disabled, ignored.)"));

                    // Adds this room's capped value to its category's running sum.
                    eval.CategoryToSum.GetOrUpdate(roomVal.Category, x => x + roomVal.Val);
                    room.RoomStats.CachedValue = roomVal.Val;
                    if (oldValue != roomVal.Val)
                        RoomData.OnRoomValueChanged.Invoke(room);
                }
            }

            return eval; 
        }

        /// <summary>
        /// Blends tier data of the room's wall materials by their share of wall blocks, then caps
        /// RawVal into Val and appends a material explanation to the room description.
        /// </summary>
        private static void CaluclateMaterialValue(RoomVal roomVal, float occupancyMult)
        {
            // Starts from a zeroed tier so the loop below can add weighted contributions; with no
            // wall entries every cap stays 0.
            roomVal.Tier = new HousingTier();

            // Get and build the material description for the current room.
            var desc                = new StringBuilder();
            var materialDesc        = new LocStringBuilder();
            var wallMaterialTotal   = (float)roomVal.Stats.WallTierComposition.Values.Sum();
            // Interpret the wall material breakdowns and update matvalue, matsoftCap, and materialdesc variables
            foreach (var wallCompKvp in roomVal.Stats
                                                    .WallTierComposition
                                                    .OrderBy(x => x.Key)) // iterate all wall material tiers and assign housing value
            {
                var tier        = GetHousingTier(wallCompKvp.Key);
                var percentage  = wallCompKvp.Value / wallMaterialTotal;
                materialDesc.AppendLine(Localizer.Do($" - {Text.Percent(percentage)} {Text.Pos(150, BlockTier.GetTier(wallCompKvp.Key).UILink())}, soft-cap at {Text.Num(tier.SoftCap)}."));
                // Weighted averages: walls 75% tier 1 and 25% tier 3 give TierVal 0.75*1 + 0.25*3
                // = 1.5, and caps and the return percent blend the same way.
                roomVal.Tier.SoftCap                 += percentage * tier.SoftCap;
                roomVal.Tier.HardCap                 += percentage * tier.HardCap;
                roomVal.Tier.DiminishingReturnPercent += percentage * tier.DiminishingReturnPercent;
                roomVal.Tier.TierVal                 += percentage * wallCompKvp.Key;
            }

            if (roomVal.Stats.WallTierComposition.Count > 1)
                materialDesc.AppendLine(Localizer.Do($"{TextLoc.BoldLocStr("Average")} {Text.Pos(150, TextLoc.BoldLoc($"Tier {Text.Num(roomVal.Tier.TierVal)}"))}, soft-cap at {Text.Num(roomVal.Tier.SoftCap)}."));

            materialDesc.AppendLine();
            materialDesc.AppendLine(TextLoc.ItalicsLocStr("After a room's value passes its soft-cap, additional value will diminish exponentially."));

            var foldout = TextLoc.Foldout(Localizer.Do($"Tier {Text.Num(roomVal.Tier.TierVal)}").Bold(), Localizer.DoStr("Room Composition"), materialDesc.ToLocString());
            desc.AppendLine(Localizer.Do($"Material quality: {foldout}"));

            // Update the val to softCap if its higher than the max value
            // TLDR: Diminishing value applied on top of softCap if value exceeds the softcap. Can never exceed hardCap.

            // if value is less than soft cap, then we don't need to check diminishing returns / hard caps
            if (roomVal.RawVal > roomVal.Tier.SoftCap)
            {
                // subtract the softcap to prevent scaling materials up
                var newval      = roomVal.RawVal - roomVal.Tier.SoftCap;

                // scale by diminishing return determined by current material tier
                var scaleDimRet = MathUtil.DiminishingReturnExtra(roomVal.Tier.DiminishingReturnPercent, newval, roomVal.Tier.HardCap - roomVal.Tier.SoftCap);

                // update the room value with a "soft-capped" value.
                roomVal.Val     = roomVal.Tier.SoftCap + scaleDimRet;

                // Share of raw value removed by the cap, e.g. raw 20 capped to 15 gives 1 - 15/20
                // = 25%.
                var calculatedDiminishmentRate = 1 - (roomVal.Val / roomVal.RawVal);
                // The warning is skipped when the cap changed the value by less than the margin.
                if (!roomVal.RawVal.EqualWithinMargin(roomVal.Val))
                    desc.AppendLine(TextLoc.ErrorLoc($"Room value was soft-capped from {Text.Num(roomVal.RawVal)} to {Text.Num(roomVal.Val)} due to materials ({Text.Bold(Text.Percent(calculatedDiminishmentRate))} reduction)"));
            }
            else
            {
                // At or below the soft cap the furniture value passes through unchanged.
                roomVal.Val     = roomVal.RawVal;
            }

            roomVal.Desc.Append(desc.ToString());
        }

        /// <summary>
        /// Get the housing value for a material based on tier.
        /// </summary>
        private static HousingTier GetHousingTier(int tier)
        {
            // Tiers outside the table use the nearest end, so a tier above the last entry uses the
            // last one.
            return housingTiers[Mathf.Clamp(tier, 0, housingTiers.Length - 1)];
        }
         

        /// <summary>
        /// Turns the scored rooms into eval.Total, the per-category summary lines, and the world
        /// skill and occupancy adjustments; occupants is only used in the occupancy text.
        /// </summary>
        private static void EvalMultiRooms(HouseEval eval, float occupancyMult, int occupants)
        {
            // Each category's total is added here and later thrown away by the Clear below; the
            // summary lines and the house total are kept. Within a category, each further room
            // (best first) adds less to the total.
            foreach (var roomGroup in eval.RoomVals.OrderByDescending(x => x.RawVal).GroupBy(x => x.Category))
            {
                // The earlier ordering by RawVal only decides which category group comes first and
                // so the order of summary lines; the weights follow this ordering by Val.
                roomGroup
                .OrderByDescending(x => x.Val)
                .ForEachIndex((x, i) => {
                    eval.CategoryToSum.GetOrUpdate(x.Category, y => y + x.Val);
                    eval.Total += x.Val * MathUtil.DiminishingReturn(RoomCategoryDiminishingReturnPercent, i);
                });

                // The summary shows the room count and the plain sum of room values for the
                // category, before the ranking weights and multipliers.
                eval.HouseSummary.AppendLine(Text.Color(HousingValue.GetColor(roomGroup.Key), $"{Text.StyledInt(roomGroup.Count())} {StringUtils.Pluralize(roomGroup.Key.GetLocDisplayName(), roomGroup.Count())}") + ": " + Text.Bold(Text.Num(roomGroup.Sum(x => x.Val))));
            }

            eval.CategoryToSum.Clear();
            eval.RoomVals.ForEach(x => {
                eval.CategoryToSum.GetOrUpdate(x.Category, y => y + x.Val);
            });

            var skillMult = DifficultySettings.Obj.Config.DifficultyModifiers.SkillGainMultiplier;
            // Multipliers of exactly 1 are skipped, so no line appears for them.
            if (skillMult != 1f)
            {
                eval.Total *= skillMult;
                var skillLine = Localizer.Do($"World Skill Multiplier: {Text.Positive("x" + skillMult.ToString("0.#"))}");
                eval.HouseSummary.AppendLine(skillLine);
                eval.HouseDesc.AppendLine(skillLine);
            }

            if (occupancyMult != 1f)
            {
                // Applied after the skill multiplier; the order does not change the product, e.g.
                // total 10 with skill 2 and occupancy 0.75 gives 15.
                eval.Total *= occupancyMult;
                var occupancyLine = Localizer.Do($"Occupancy Penalty: {Text.StyledPercent(1 - occupancyMult)} ({Text.StyledInt(occupants)} residents)");
                eval.HouseSummary.AppendLine(occupancyLine);
                eval.HouseDesc.AppendLine(occupancyLine);
            }

            eval.HouseSummary.AppendLine();
            eval.HouseSummary.AppendLine($"{TextLoc.BoldLocStr("Total")}: {Text.StyledNum(eval.Total)}");
        }

        
    }
}
