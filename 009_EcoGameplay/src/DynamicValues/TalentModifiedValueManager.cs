/*
 * Registry that links target types to the talents that modify them, used to list a user's talent
 * benefits. AddTalentBenefit appends a talent type under a target and ignores null or hidden
 * targets. GetTalentBenefits keeps the registered talents the user has, maps each one to its
 * TalentGroup item and formats that group's link and description. DescribeTalentBenefitsFor folds
 * the resulting list into a single text under the label "benefit".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Eco.Gameplay.Items;
using Eco.Gameplay.Players;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Systems.Tooltip;
using Eco.Shared.Localization;
using Eco.Shared.Utils;
namespace Eco.Gameplay.DynamicValues
{
    public static class TalentModifiedValueManager
    {
        private static readonly ConcurrentDictionary<Type, List<Type>> ObjectToTalentMap = new ConcurrentDictionary<Type, List<Type>>();
        /// <summary>
        /// An unregistered target type gives an empty sequence rather than null, and a talent whose
        /// group item is not a TalentGroup is dropped.
        /// </summary>
        public static IEnumerable<LocString> GetTalentBenefits(Type targetType, User user)           => ObjectToTalentMap.GetOrDefault(targetType)?.Where(talentType => user.Talentset.Talents.Contains(talentType))
                                                                                                                                   .SelectNonNull(talentType => Item.Get(Talent.TypeToTalent[talentType].TalentGroupType) as TalentGroup)
                                                                                                                                   .Select(talentGroup => new LocString($"{talentGroup.UILinkContent()}: {talentGroup.DisplayDescription}")) ?? Enumerable.Empty<LocString>();
        public static LocString DescribeTalentBenefitsFor(Type targetType, User user)        => GetTalentBenefits(targetType, user).FoldoutList(Localizer.DoStr("benefit"));
        /// <summary>
        /// Duplicates are not filtered here, so registering the same talent twice lists its benefit
        /// twice.
        /// </summary>
        public static void       AddTalentBenefit(Type    targetType, Type talentType) { if (targetType == null || targetType.IsHidden()) return; ObjectToTalentMap.AddToList(targetType, talentType); }
    }
}
