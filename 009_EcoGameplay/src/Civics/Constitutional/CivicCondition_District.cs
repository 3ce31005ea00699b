/*
 * Civic condition that lets a constitutional rule target district maps; it only overrides
 * AppliesToType and inherits everything else from CivicCondition.
 */
using System;
using Eco.Gameplay.Civics.Districts;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;

namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("District Maps")]
    [LocDescription("Set rules about changing Districts.")]
    [Serialized]
    public class CivicCondition_District : CivicCondition
    {
        public override Type AppliesToType => typeof(DistrictMap);
    }
}
