/*
 * Civic condition that lets a constitutional rule target demographics; it only overrides
 * AppliesToType and inherits everything else from CivicCondition.
 */
using System;
using Eco.Gameplay.Civics.Demographics;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;


namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("Demographics")]
    [LocDescription("Set rules about changing Demographics.")]
    [Serialized]
    public class CivicCondition_Demographic : CivicCondition
    {
        public override Type AppliesToType => typeof(Demographic);
    }
}
