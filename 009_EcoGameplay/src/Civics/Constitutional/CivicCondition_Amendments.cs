/*
 * Civic condition that lets a constitutional rule target amendments; it only overrides
 * AppliesToType and inherits everything else from CivicCondition.
 */
using System;
using Eco.Shared.Localization;
using Eco.Shared.Serialization;


namespace Eco.Gameplay.Civics.Constitutional
{
    [LocDisplayName("Constitutional Amendments")]
    [LocDescription("Set rules about Constitutional Amendments.")]
    [Serialized]
    public class CivicCondition_Amendments : CivicCondition
    {
        public override Type AppliesToType => typeof(ConstitutionalAmendment);
    }
}
